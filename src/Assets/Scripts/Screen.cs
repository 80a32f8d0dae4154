/// <summary>
/// Two movie quality levels, Low = 0 and High = 1, as returned by IPlatform.MovieQuality.
/// </summary>
public enum MovieQuality
{
	Low,
	High
}
