/// <summary>
/// Cutscene custom finished event handler.
/// </summary>
public delegate void CutsceneCustomFinishedEventHandler(Cutscene cut, int customEvent);

/// <summary>
/// Cutscene finished event handler.
/// </summary>
public delegate void CutsceneFinishedEventHandler(Cutscene cut);
