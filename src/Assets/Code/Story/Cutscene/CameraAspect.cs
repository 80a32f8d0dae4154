/// <summary>
/// Camera aspect.
/// </summary>
public enum CameraAspect
{
	ASPECT_16_9,
	ASPECT_16_96,
	ASPECT_16_10,
	ASPECT_4_3,
	ASPECT_3_2,
	/// <summary>
	/// ASPECT_UNKNOWN is last, with value 5, so an unset field reads ASPECT_16_9.
	/// </summary>
	ASPECT_UNKNOWN
}
