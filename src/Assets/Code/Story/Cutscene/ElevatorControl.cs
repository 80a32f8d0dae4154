/// <summary>
/// States of the elevator.
/// </summary>
public enum ElevatorState
{
	/// <summary>
	/// Up is 0 and is the default of an unset field.
	/// </summary>
	Up,
	GoingDown,
	GoingUp,
	Down 
}
