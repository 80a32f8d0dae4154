/*
 * Two bit-flag sets gating hero reaction cutscenes and hints; each member takes one bit, so
 * members combine with |.
 */
using System;

[Flags]
public enum HeroGlobalCutsceneFlags
{
	None = 0,
	AllowViolettHmmCutscene = 1,
	AllowViolettUseWithHmmCutscene = 2,
	AllowViolettNoNoCutscene = 4
}

[Flags]
public enum HintCutsceneFlags
{
	None = 0,
	CursorInfo = 1,
	AllowInputHint = 2,
	AllowUseHint = 4,
	AllowHelpHint = 8
}
