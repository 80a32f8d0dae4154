/// <summary>
/// Czajnik cutscenes.
/// </summary>
public static class CzajnikCutscenes
{
	/// <summary>
	/// Cutscene ids for this scene use each value from 0 to 58 exactly once; the next free id is
	/// 59.
	/// </summary>
	public const int Global_ViolettNoNo = 1;
	public const int Global_ViolettHmm = 0;
	public const int violett_enter = 2;

	public const int Cut_Blocker = 3;
	
	public const int Zaparzacz_Init = 17;
	public const int Zaparzacz_Click = 4;
	public const int Zaparzacz_AnimForce = 5;
	public const int Zaparzacz_AnimForceFail = 6;

	public const int Cut_Helper_Count = 7;
	public const int Cut_Helper = 8;

	/// <summary>
	/// Hiding places are numbered 1, 2 and 4, and Schowek_1 has Init 9 but Click 12, with the
	/// whistle ids 10 and 11 between them.
	/// </summary>
	public const int Schowek_1_Init = 9;
	public const int Schowek_1_Click = 12;
	public const int Gwizdek_Init = 10;
	public const int Gwizdek_Pick = 11;
	public const int Schowek_2_Init = 13;
	public const int Schowek_2_Click = 14;
	public const int Schowek_4_Init = 15;
	public const int Schowek_4_Click = 16;
	
	/// <summary>
	/// Korek_Init (18) is grouped with two later actions, Wyjmij_Korek 37 and Wsadz_Korek 39.
	/// </summary>
	public const int Korek_Init = 18;
	public const int Wyjmij_Korek = 37;
	public const int Kropla_Init = 19;
	public const int Kropla_swipe = 23;
	
	public const int Oko_Init = 20;
	/// <summary>
	/// The fly has two Init ids, 21 and 22, and three touch ids, 24 to 26.
	/// </summary>
	public const int Mucha_Init_Bootle = 21;
	public const int Mucha_Init_FlyAround = 22;
	public const int Mucha_touch_free = 26;
	public const int Mucha_touch_lep_Last = 24;
	public const int Mucha_touch_lep_Less = 25;

	public const int Lyzka_Run_To_Use = 27;
	public const int Lyzka_Use = 28;
	public const int Lyzka_StopUse = 29;
	public const int Lyzka_StopUse2 = 30;
	public const int Lyzka_Poke = 31;

	public const int Stairs_GoUp = 32;

	public const int Deska_init = 33;
	public const int Deska_Move = 34;

	public const int Kartka_init = 35;
	public const int Kartka_Pick = 36;

	public const int Resetuj_Zmienne_Tymczasowe = 38;
	
	public const int Wsadz_Korek = 39;

	//Daily
	public const int AIR_INIT_1 = 40;
	/// <summary>
	/// Daily ids fill 40 to 57: AIR, then WATER, then FLORA, three pairs each, with TAKE one above
	/// INIT.
	/// </summary>
	public const int AIR_TAKE_1 = 41;
	
	public const int AIR_INIT_2 = 42;
	public const int AIR_TAKE_2 = 43;
	
	public const int AIR_INIT_3 = 44;
	public const int AIR_TAKE_3 = 45;
	
	public const int WATER_INIT_1 = 46;
	public const int WATER_TAKE_1 = 47;
	
	public const int WATER_INIT_2 = 48;
	public const int WATER_TAKE_2 = 49;
	
	public const int WATER_INIT_3 = 50;
	public const int WATER_TAKE_3 = 51;
	
	public const int FLORA_INIT_1 = 52;
	public const int FLORA_TAKE_1 = 53;
	
	public const int FLORA_INIT_2 = 54;
	public const int FLORA_TAKE_2 = 55;
	
	public const int FLORA_INIT_3 = 56;
	public const int FLORA_TAKE_3 = 57;
	
	/// <summary>
	/// Lycha_Auto_Swing, 58, is the highest id in use.
	/// </summary>
	public const int Lycha_Auto_Swing = 58;
}
