/// <summary>
/// Boat type.
/// </summary>
public enum BoatType
{
	/// <summary>
	/// Grasshopper is 0 and is the default of an unset field.
	/// </summary>
	Grasshopper,
	Small
}
