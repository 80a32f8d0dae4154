/// <summary>
/// Integer ids from 0 to 26 in declaration order: violett_enter is 0, then AIR covers 1 to 5 and
/// FLORA and WATER cover 1 to 4, with each TAKE its INIT plus one. Unlike the other scene classes
/// it has no Global_ViolettHmm or Global_ViolettNoNo. Its AIR_INIT_4 of 7 equals the one in
/// PoczatekCutscenes.
/// </summary>
public static class WieliczkaCutscenes
{
	public const int violett_enter = 0;

	public const int AIR_INIT_1 = 1;

	public const int AIR_TAKE_1 = 2;

	public const int AIR_INIT_2 = 3;

	public const int AIR_TAKE_2 = 4;

	public const int AIR_INIT_3 = 5;

	public const int AIR_TAKE_3 = 6;

	public const int AIR_INIT_4 = 7;

	public const int AIR_TAKE_4 = 8;

	public const int AIR_INIT_5 = 9;

	public const int AIR_TAKE_5 = 10;

	public const int FLORA_INIT_1 = 11;

	public const int FLORA_TAKE_1 = 12;

	public const int FLORA_INIT_2 = 13;

	public const int FLORA_TAKE_2 = 14;

	public const int FLORA_INIT_3 = 15;

	public const int FLORA_TAKE_3 = 16;

	public const int FLORA_INIT_4 = 17;

	public const int FLORA_TAKE_4 = 18;

	public const int WATER_INIT_1 = 19;

	public const int WATER_TAKE_1 = 20;

	public const int WATER_INIT_2 = 21;

	public const int WATER_TAKE_2 = 22;

	public const int WATER_INIT_3 = 23;

	public const int WATER_TAKE_3 = 24;

	public const int WATER_INIT_4 = 25;

	public const int WATER_TAKE_4 = 26;
}
