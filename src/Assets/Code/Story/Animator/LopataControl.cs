/// <summary>
/// States of the control.
/// </summary>
public enum AntType
{
	/// <summary>
	/// WORKING_ANT is 0 and is the default of an unset field.
	/// </summary>
	WORKING_ANT, 
	LOCKING_ANT
}
