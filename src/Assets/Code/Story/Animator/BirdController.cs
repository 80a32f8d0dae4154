/// <summary>
/// States of the control.
/// </summary>
public enum CuckooState
{
	/// <summary>
	/// AT_CLOCK is 0 and is the default of an unset field.
	/// </summary>
	AT_CLOCK,
	AT_BRANCH,
	AT_NEST,
	AT_FOOTBRIDGE,
	FLIES,
	AT_VIOLETT
}
