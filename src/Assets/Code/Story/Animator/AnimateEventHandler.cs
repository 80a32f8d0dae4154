/// <summary>
/// Animate event handler.
/// </summary>
public delegate void AnimateEventHandler(int id);

/// <summary>
/// Animate invoke handler.
/// </summary>
public delegate void AnimateInvokeHandler(int id, object param);
