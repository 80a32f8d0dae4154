/// <summary>
/// Check flag operator.
/// </summary>
public enum CheckFlagOperator 
{
	/// <summary>
	/// Equals is 0 and is the default of an unset field.
	/// </summary>
	Equals,
	NotEquals,
	Less,
	LessOrEqual,
	Greater,
	GreaterOrEqual
}
