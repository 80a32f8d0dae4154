/// <summary>
/// Cloud orientation.
/// </summary>
public enum CloudOrientation
{
	/// <summary>
	/// TopLeft is 0 and is the default of an unset field.
	/// </summary>
	TopLeft,
	TopRight,
	BottonLeft,
	BottonRight
}
