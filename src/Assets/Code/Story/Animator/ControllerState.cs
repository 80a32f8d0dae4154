/// <summary>
/// Controller state.
/// </summary>
public enum ControllerState
{
	Walkmesh = 1,
	ForceJump = 2,
	Elevator = 3,
	Boat = 4,
	SmallboatJumpBridge = 5,
	/// <summary>
	/// This shares 5 with SmallboatJumpBridge, so the two are the same value. No member is 0, so an
	/// unset field matches no name.
	/// </summary>
	GrasshopperBoatJumpBridge = 5
}
