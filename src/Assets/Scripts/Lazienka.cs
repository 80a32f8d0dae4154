/// <summary>
/// Cutscene ids for Lazienka as const ints, covering 0 through 71 with no value repeated and listed
/// in an order unrelated to their values. The same names carry other values in the other scene
/// classes.
/// </summary>
public static class LazienkaCutscenes
{
	public const int violett_enter = 0;

	public const int Power_Slot_1_Init = 1;

	public const int Power_Slot_1_Click = 2;

	public const int Power_Slot_2_Init = 3;

	public const int Power_Slot_2_Click = 4;

	/// <summary>
	/// Tratwa_n_INIT equals n + 2 for n from 3 to 5.
	/// </summary>
	public const int Tratwa_3_INIT = 5;

	public const int Tratwa_4_INIT = 6;

	public const int Tratwa_5_INIT = 7;

	/// <summary>
	/// Run and plain ids keep no fixed relation. Zapalka's Run id is one above its plain id, while
	/// both Klamerka Run ids are one below theirs.
	/// </summary>
	public const int Zapalka_Pull_Run = 16;

	public const int Zapalka_Pull = 15;

	public const int Tratwa_Init = 8;

	public const int Tratwa_Init_2 = 9;

	public const int Szczotka_Init_Lay = 23;

	public const int Szczotka_Init_Taken = 22;

	public const int Szczotka_Ruszanie = 10;

	public const int Szczotka_Pick = 24;

	public const int Hak_Init = 11;

	public const int Hak_Ruszanie = 12;

	public const int Hak_Ruszanie_Swipe = 13;

	public const int Violett_Default = 17;

	public const int Violett_Telekineza = 14;

	public const int Global_ViolettHmm = 70;

	public const int Global_ViolettNoNo = 71;

	public const int Klamerka_kot_Init = 34;

	public const int Klamerka_kot_Move = 19;

	public const int Klamerka_kot_Move_Run = 18;

	public const int Klamerka_mysz_Move = 21;

	public const int Klamerka_mysz_Move_Run = 20;

	public const int Kartka_Init = 25;

	public const int Kartka_Pick = 26;

	public const int Kurek_Use_BareHands = 27;

	public const int Szczotka_Use2 = 32;

	public const int Szczotka_Use = 31;

	/// <summary>
	/// Umywalka_Init_k equals 28 + k, declared from k = 2 down to 0.
	/// </summary>
	public const int Umywalka_Init_2 = 30;

	public const int Umywalka_Init_1 = 29;

	public const int Umywalka_Init_0 = 28;

	public const int Flet_Init = 33;

	public const int Flet_Pick = 36;

	public const int Sznur_ptaszek_fight = 35;

	public const int Gwizdek_Init = 37;

	public const int Gwizdek_Pick = 38;

	public const int Flet_Use = 39;

	public const int Przendza_Pick = 41;

	public const int Przendza_Repair_Vanished = 40;

	/// <summary>
	/// Tratwa_INIT (42) and Tratwa_Init (8) differ only in letter case. C# treats them as separate
	/// members, so the casing alone picks the id.
	/// </summary>
	public const int Tratwa_INIT = 42;

	public const int Swim_Soap = 44;

	public const int Build_Raft = 43;

	public const int SoapCoast_Enter = 47;

	public const int MainCoast_Enter = 46;

	public const int Swim_Back = 45;

	public const int Ladder_Go_down = 48;

	public const int exit1_now = 49;

	public const int mirror_movie = 50;

	public const int AMULET_INIT = 51;

	/// <summary>
	/// Pickup ids fill 52–69 as INIT/TAKE pairs, ordered AIR, WATER, FLORA, which differs from the
	/// order in KuchniaCutscenes.
	/// </summary>
	public const int AIR_INIT_1 = 52;

	public const int AIR_TAKE_1 = 53;

	public const int AIR_INIT_2 = 54;

	public const int AIR_TAKE_2 = 55;

	public const int AIR_INIT_3 = 56;

	public const int AIR_TAKE_3 = 57;

	public const int WATER_INIT_1 = 58;

	public const int WATER_TAKE_1 = 59;

	public const int WATER_INIT_2 = 60;

	public const int WATER_TAKE_2 = 61;

	public const int WATER_INIT_3 = 62;

	public const int WATER_TAKE_3 = 63;

	public const int FLORA_INIT_1 = 64;

	public const int FLORA_TAKE_1 = 65;

	public const int FLORA_INIT_2 = 66;

	public const int FLORA_TAKE_2 = 67;

	public const int FLORA_INIT_3 = 68;

	public const int FLORA_TAKE_3 = 69;
}
