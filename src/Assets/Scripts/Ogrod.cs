/// <summary>
/// Cutscene ids for Ogrod as const ints. Values 0 through 63 each occur once, though declaration
/// order jumps: Violett_do_statku_i_odplywa is 9 but declared fourth. The same names appear in
/// other scene classes with other values, so these ids are only meaningful alongside
/// OgrodCutscenes.
/// </summary>
public static class OgrodCutscenes
{
	public const int WCHODZI_Z_TREEHOUSE_INIT = 0;

	public const int WCHODZI_Z_VOLCANO_INIT = 1;

	public const int WCHODZI_Z_ISLAND_INIT = 2;

	public const int Violett_do_statku_i_odplywa = 9;

	public const int Wysepka_srodek_ogrod_ON_ENTER = 3;

	/// <summary>
	/// The ON_CLIK suffixes do not follow the values: _0 is 5, _1 is 6 and _2 is 4.
	/// </summary>
	public const int Wysepka_srodek_ogrod_ON_CLIK_0 = 5;

	public const int Wysepka_srodek_ogrod_ON_CLIK_1 = 6;

	public const int Wysepka_srodek_ogrod_ON_CLIK_2 = 4;

	public const int Global_ViolettHmm = 58;

	public const int Global_ViolettNoNo = 59;

	public const int Perly_Repair_Vanished = 7;

	public const int Perly_Repair_Vanished_2 = 48;

	public const int KonikPolny_ogrod_TAKE = 10;

	public const int KonikPolny_ogrod_TALK = 11;

	public const int KonikPolny_ogrod_USE = 8;

	public const int Krasnals_INIT = 12;

	public const int Krasnal_Open = 13;

	public const int Mostek_INIT = 14;

	public const int Mostek_Opened = 15;

	public const int Mostek_PassLeft = 16;

	public const int Mostek_PassRight = 17;

	public const int Perla_INIT = 18;

	public const int Perla_Click = 19;

	public const int Perla_TAKE = 20;

	public const int Schowek_1_Init = 21;

	public const int Schowek_1_Click = 22;

	/// <summary>
	/// Four pickups each of AIR, FLORA and WATER, as INIT/TAKE pairs filling 23–46.
	/// </summary>
	public const int AIR_INIT_1 = 23;

	public const int AIR_TAKE_1 = 24;

	public const int AIR_INIT_2 = 25;

	public const int AIR_TAKE_2 = 26;

	public const int AIR_INIT_3 = 27;

	public const int AIR_TAKE_3 = 28;

	public const int AIR_INIT_4 = 29;

	public const int AIR_TAKE_4 = 30;

	public const int FLORA_INIT_1 = 31;

	public const int FLORA_TAKE_1 = 32;

	public const int FLORA_INIT_2 = 33;

	public const int FLORA_TAKE_2 = 34;

	public const int FLORA_INIT_3 = 35;

	public const int FLORA_TAKE_3 = 36;

	public const int FLORA_INIT_4 = 37;

	public const int FLORA_TAKE_4 = 38;

	public const int WATER_INIT_1 = 39;

	public const int WATER_TAKE_1 = 40;

	public const int WATER_INIT_2 = 41;

	public const int WATER_TAKE_2 = 42;

	public const int WATER_INIT_3 = 43;

	public const int WATER_TAKE_3 = 44;

	public const int WATER_INIT_4 = 45;

	public const int WATER_TAKE_4 = 46;

	public const int ZabaMonster_ogrod_INIT = 47;

	/// <summary>
	/// TALK (50) is higher than TAKE (49) here, whereas for KonikPolny TAKE 10 comes before TALK
	/// 11.
	/// </summary>
	public const int ZabaMonster_ogrod_TALK = 50;

	public const int ZabaMonster_ogrod_TAKE = 49;

	public const int Wyjscie_ogrod_do_krasnali_TAKE = 51;

	public const int Wyjscie_ogrod_do_rasputin_TAKE = 52;

	public const int Kartka_ogrod_INIT_0 = 53;

	public const int Kartka_ogrod_TAKE_1 = 54;

	/// <summary>
	/// These four take 60–63, just above the Global pair at 58/59.
	/// </summary>
	public const int Ustaw_HasAirPower_na_Yes = 60;

	public const int Dodaj_do_inv_perla_1 = 61;

	public const int Dodaj_do_inv_robaka = 62;

	public const int Dodaj_do_inv_KluczZwykly = 63;

	/// <summary>
	/// The Wedka ids 55–57 sit between Kartka at 54 and the Global ids 58 and 59.
	/// </summary>
	public const int Wedka_INIT = 55;

	public const int Wedka_TAKE = 56;

	public const int Wedka_TAKE_Utility = 57;
}
