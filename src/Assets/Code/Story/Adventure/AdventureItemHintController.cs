/// <summary>
/// Adventure item hint icon.
/// </summary>
public enum AdventureItemHintIcon
{
	/// <summary>
	/// Ignore sits below None. The icons after None take 1 through 10.
	/// </summary>
	Ignore	 = -1,
	None 	= 0,
	
	Arrow,
	Hand,
	Walk,
	Talk,
	Exit,
	Grab,
	Swim,
	Fireball,
	Shield,
	Plant,
	
	
}

/// <summary>
/// Adventure item hint type.
/// </summary>
public enum AdventureItemHintType
{
	Input,
	Use,
	Help
}
