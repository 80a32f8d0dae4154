/// <summary>
/// Adventure item input hint type.
/// </summary>
public enum AdvenutreItemInputHintType
{
	/// <summary>
	/// None is 0, so it is the value of an unset field.
	/// </summary>
	None,
	Drag,
	Swipe
}
