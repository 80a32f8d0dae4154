/// <summary>
/// Attached to state.
/// </summary>
public enum AttachedToState
{
	Idle,
	Rowing,
	GoesOut,
	GoesIn,
	/// <summary>
	/// None is last, with value 4, so the default of an unset field is Idle, not None.
	/// </summary>
	None
}

/// <summary>
/// Attached to type.
/// </summary>
public enum AttachedToType
{
	Elevator,
	SmallBoat,
	GrasshopperBoat,
	ForceJumpBridge,
	SmallboatJumpAirBridge
}
