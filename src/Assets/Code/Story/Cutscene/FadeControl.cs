/// <summary>
/// Fade finished event handler.
/// </summary>
public delegate void FadeFinishedEventHandler(FadeType fadeType);

/// <summary>
/// Fade type.
/// </summary>
public enum FadeType
{
	/// <summary>
	/// FadeIn is 0 and is the default of an unset field. None is 2.
	/// </summary>
	FadeIn  = 0,
	FadeOut = 1,
	None    = 2
}
