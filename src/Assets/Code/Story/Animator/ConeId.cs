/// <summary>
/// Cone id.
/// </summary>
public enum ConeId
{
	/// <summary>
	/// LEFT is 0 and RIGHT is 1.
	/// </summary>
	LEFT,
	RIGHT
}
