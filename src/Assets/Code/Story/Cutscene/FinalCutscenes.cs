/// <summary>
/// Final cutscenes.
/// </summary>
public static class FinalCutscenes
{
	public const int violett_enter = 0;
	public const int endgame = 1;
	/// <summary>
	/// The shared Global_ names take 2 and 3 here, after the scene's own ids.
	/// </summary>
	public const int Global_ViolettHmm = 2;
	public const int Global_ViolettNoNo = 3;
}
