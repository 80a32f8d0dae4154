/// <summary>
/// Three states; NotInitialized is 0, so an unset field of this type reads as NotInitialized.
/// </summary>
public enum PlatformStatus
{
	NotInitialized,
	Initalized,
	NotAvailable
}
