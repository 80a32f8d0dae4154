/// <summary>
/// Declares the idle-state values that IIdleBehaviour.idleState reports, plus path ids 0–5 in two
/// groups of three.
/// </summary>
public enum NPCIdleState
{
	Disabled,
	Idle,
	TransitionToIdle,
	NoIdle,
	TransitionToNoIdle
}

public static class NPCPath
{
	public const int Mol1_chowaSie = 0;

	public const int Mol2_chowaSie = 1;

	public const int Mol3_chowaSie = 2;

	public const int Mol1_naObiad = 3;

	public const int Mol2_naObiad = 4;

	public const int Mol3_naObiad = 5;
}
