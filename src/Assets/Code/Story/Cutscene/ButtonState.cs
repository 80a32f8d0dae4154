/// <summary>
/// Button style.
/// </summary>
public enum ButtonState
{
	/// <summary>
	/// Enabled is 0 and is the default of an unset field.
	/// </summary>
	Enabled,
	EnabledWithGlow,
	Disabled,
	Normal,
	NormalWithoutScale
}
