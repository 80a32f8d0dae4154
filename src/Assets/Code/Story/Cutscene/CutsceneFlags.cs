using System;

/// <summary>
/// Cutscene flags.
/// </summary>
[Flags]
public enum CutsceneFlags
{
	Default = 0,
	Blocker = 1,
	AllowFastForward = 2,
	FastForwardMarker = 4,
	CanBreak = 8,
	ElseCutscene = 16,

	// Element identification
	GroupCutscene = 4096,
	RootCutscene  = 8192,
	AmbientCutscene  = 16384,
}
