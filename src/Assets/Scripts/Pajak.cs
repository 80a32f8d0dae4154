/// <summary>
/// Callback signatures for animation end by name, and for spider attack start and end.
/// </summary>
public delegate void OnAnimationEnded(string name);

public delegate void OnAttackEnd();

public delegate void OnAttackStart(int spiderId);
