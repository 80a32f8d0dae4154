// Wyspa's weather, which is also the melody Diva sings (value of the variable "Pogoda").
// WeatherChanger names the weathers, DivaNPC the melodies.
public enum WyspaPogoda
{
	/// <summary>
	/// These values index WeatherChanger's arrays and are stored as "Pogoda". Keep them 0 to 4.
	/// </summary>
	Deszczowa = 0,
	Burzowa = 1,
	Promien = 2,
	Pochmurna = 3,
	Sloneczna = 4,

	RAIN = Deszczowa,
	WIND = Burzowa,
	SNOW = Promien,
	DARK = Pochmurna,
	SUMMER = Sloneczna
}
