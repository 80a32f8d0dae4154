/// <summary>
/// None is -1, so the six commands take 0 to 5, and default(ViolettInputCommand) is
/// TogglePlantGrowth, not None.
/// </summary>
public enum ViolettInputCommand
{
	None = -1,
	TogglePlantGrowth,
	ToggleShield,
	WalkUp,
	WalkDown,
	BeginCharge,
	Fire
}
