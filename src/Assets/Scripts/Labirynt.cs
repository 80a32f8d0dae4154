/// <summary>
/// Cutscene ids for Labirynt, one const int each, covering 0 through 64 with no value repeated. The
/// numbers overlap those of the other scene classes, so an id picks a cutscene only together with
/// this class.
/// </summary>
public static class LabiryntCutscenes
{
	public const int violett_enter = 0;

	public const int Violett_enter_LOAD = 1;

	/// <summary>
	/// Lettered doors come in 0/1 pairs with consecutive ids from 7 to 24, for example doorC0 11
	/// and doorC1 12.
	/// </summary>
	public const int walk_door02 = 2;

	public const int walk_door04 = 3;

	public const int walk_door05 = 4;

	public const int walk_door06 = 5;

	public const int walk_door07 = 6;

	public const int walk_doorA0 = 7;

	public const int walk_doorA1 = 8;

	public const int walk_doorB0 = 9;

	public const int walk_doorB1 = 10;

	public const int walk_doorC0 = 11;

	public const int walk_doorC1 = 12;

	public const int walk_doorD0 = 13;

	public const int walk_doorD1 = 14;

	public const int walk_doorF0 = 15;

	public const int walk_doorF1 = 16;

	public const int walk_doorJ0 = 17;

	public const int walk_doorJ1 = 18;

	public const int walk_doorU0 = 19;

	public const int walk_doorU1 = 20;

	public const int walk_doorR0 = 21;

	public const int walk_doorR1 = 22;

	public const int walk_doorZ0 = 23;

	public const int walk_doorZ1 = 24;

	public const int kartka_INIT = 25;

	public const int podnies_kartke = 26;

	/// <summary>
	/// Pickup ids run as INIT/TAKE pairs from 27 to 44 in the order AIR, FLORA, WATER.
	/// </summary>
	public const int AIR_INIT_1 = 27;

	public const int AIR_TAKE_1 = 28;

	public const int AIR_INIT_2 = 29;

	public const int AIR_TAKE_2 = 30;

	public const int AIR_INIT_3 = 31;

	public const int AIR_TAKE_3 = 32;

	public const int FLORA_INIT_1 = 33;

	public const int FLORA_TAKE_1 = 34;

	public const int FLORA_INIT_2 = 35;

	public const int FLORA_TAKE_2 = 36;

	public const int FLORA_INIT_3 = 37;

	public const int FLORA_TAKE_3 = 38;

	public const int WATER_INIT_1 = 39;

	public const int WATER_TAKE_1 = 40;

	public const int WATER_INIT_2 = 41;

	public const int WATER_TAKE_2 = 42;

	public const int WATER_INIT_3 = 43;

	public const int WATER_TAKE_3 = 44;

	/// <summary>
	/// Safe n uses Click 43 + 2n and Enter one higher, so Safe 3 is Click 49 and Enter 50. Sygnet2
	/// continues the pattern at 61/62.
	/// </summary>
	public const int Safe1Enter = 46;

	public const int Safe1Click = 45;

	public const int Safe2Enter = 48;

	public const int Safe2Click = 47;

	public const int Safe3Enter = 50;

	public const int Safe3Click = 49;

	public const int Safe4Enter = 52;

	public const int Safe4Click = 51;

	public const int Safe5Enter = 54;

	public const int Safe5Click = 53;

	public const int Safe6Enter = 56;

	public const int Safe6Click = 55;

	public const int Safe7Enter = 58;

	public const int Safe7Click = 57;

	public const int Safe8Enter = 60;

	public const int Safe8Click = 59;

	public const int Sygnet2Enter = 62;

	public const int Sygnet2_Click = 61;

	/// <summary>
	/// Here Hmm is 63 and NoNo 64, unlike KuchniaCutscenes where they are 0 and 1.
	/// </summary>
	public const int Global_ViolettHmm = 63;

	public const int Global_ViolettNoNo = 64;
}
