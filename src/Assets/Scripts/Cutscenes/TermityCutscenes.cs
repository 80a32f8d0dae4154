/// <summary>
/// Named integer ids: 99 constants with distinct values from 0 to 99, with declaration order
/// differing from numeric order in several groups. A const's value is fixed into the code that uses
/// it when that code is built, so a renumbered id takes effect only where callers are rebuilt.
/// </summary>
public static class TermityCutscenes
{
	public const int Global_ViolettNoNo = 1;

	public const int Global_ViolettHmm = 0;

	/// <summary>
	/// KartkaInit, ChwastInit and OdwaznikInit hold 10, 11 and 12, above the click ids 2 to 6
	/// declared with them.
	/// </summary>
	public const int KartkaInit = 10;

	public const int KartkaKlik = 2;

	public const int ChwastInit = 11;

	public const int ChwastKlikON = 3;

	public const int ChwastKlikOFF = 4;

	public const int OdwaznikInit = 12;

	public const int OdwaznikKlik = 5;

	public const int TermityOdwaznik_2_Klik = 6;

	public const int FasolaKlik = 7;

	public const int GrochKlik = 8;

	public const int TermityKopiecClick = 9;

	public const int WieszakKapelusz_Init = 13;

	public const int WieszakStroj_Init = 14;

	public const int WieszakNormalny_Init = 15;

	/// <summary>
	/// The four enter ids are 16, 17, 19 and 18 in declaration order.
	/// </summary>
	public const int Violett_enter = 16;

	public const int violett_enter_7 = 17;

	public const int violett_enter_loading = 19;

	public const int Violett_enter_Default = 18;

	public const int Violett_Area_1 = 21;

	public const int Violett_AreaExit = 22;

	public const int Violett_MinigameEnter = 20;

	public const int Violett_exit_Budowa = 23;

	public const int Violett_exit_Stalagnat = 24;

	public const int Violett_DoGory = 25;

	public const int Violett_NaDol = 26;

	public const int Violett_DodajUbranie = 27;

	public const int ViolettHasFloraPower = 28;

	public const int Violett_MinigameGlejtNeeded_TermitGuard = 29;

	public const int Termity_GiveGlejt = 30;

	/// <summary>
	/// This is numbered 32, one above Termit_BlokujeWyjscie, which is declared next at 31.
	/// </summary>
	public const int Termit_OdblokowujeDroge = 32;

	public const int Termit_BlokujeWyjscie = 31;

	public const int TronClick = 33;

	public const int KrolClick = 34;

	public const int KrolOnUse = 35;

	public const int KrolowaClick = 36;

	public const int KrolowaOnUse = 37;

	public const int TermitStraznikGoraOnUse = 39;
	
	/// <summary>
	/// Every TAKE is its INIT plus one from 40 to 63, and each of AIR, FLORA and WATER covers 1 to
	/// 4.
	/// </summary>
	public const int AIR_INIT_1 = 40;
	
	public const int AIR_TAKE_1 = 41;
	
	public const int AIR_INIT_2 = 42;
	
	public const int AIR_TAKE_2 = 43;
	
	public const int AIR_INIT_3 = 44;
	
	public const int AIR_TAKE_3 = 45;
	
	public const int AIR_INIT_4 = 46;
	
	public const int AIR_TAKE_4 = 47;
	
	public const int FLORA_INIT_1 = 48;
	
	public const int FLORA_TAKE_1 = 49;
	
	public const int FLORA_INIT_2 = 50;
	
	public const int FLORA_TAKE_2 = 51;
	
	public const int FLORA_INIT_3 = 52;
	
	public const int FLORA_TAKE_3 = 53;
	
	public const int FLORA_INIT_4 = 54;
	
	public const int FLORA_TAKE_4 = 55;
	
	public const int WATER_INIT_1 = 56;
	
	public const int WATER_TAKE_1 = 57;
	
	public const int WATER_INIT_2 = 58;
	
	public const int WATER_TAKE_2 = 59;
	
	public const int WATER_INIT_3 = 60;
	
	public const int WATER_TAKE_3 = 61;
	
	public const int WATER_INIT_4 = 62;
	
	public const int WATER_TAKE_4 = 63;

	/// <summary>
	/// Drabina ids run from 64 to 76 in declaration order. Only ladder 2 has Click and Use, and
	/// ladders 4 and 5 add GoUp/GoDown ids.
	/// </summary>
	public const int Drabina_1_Init = 64;

	public const int Drabina_2_Init = 65;

	public const int Drabina_2_Click = 66;

	public const int Drabina_2_Use = 67;

	public const int Drabina_3_Init = 68;

	public const int Drabina_4_Init = 69;

	public const int Drabina_4_GoDown_1 = 70;

	public const int Drabina_4_GoUp_0 = 71;

	public const int Drabina_5_Init = 72;

	public const int Drabina_5_GoDown_2 = 73;

	public const int Drabina_5_GoDown_1 = 74;

	public const int Drabina_5_GoUp_0 = 75;

	public const int Drabina_5_GoUp_1 = 76;

	/// <summary>
	/// Flower_N_Init is 82 + N and Flower_N_Rozkwit is 77 + N for N from 0 to 4, e.g. Flower_3
	/// gives 85 and 80, so every Rozkwit id precedes every Init id.
	/// </summary>
	public const int Flower_0_Init = 82;
	
	public const int Flower_0_Rozkwit = 77;

	public const int Flower_1_Init = 83;
	
	public const int Flower_1_Rozkwit = 78;

	public const int Flower_2_Init = 84;
	
	public const int Flower_2_Rozkwit = 79;

	public const int Flower_3_Init = 85;
	
	public const int Flower_3_Rozkwit = 80;

	public const int Flower_4_Init = 86;
	
	public const int Flower_4_Rozkwit = 81;

	public const int PrzebieralniaKlik = 87;

	/// <summary>
	/// This is declared before ViolettSieUbiera but numbered 89, one above its 88.
	/// </summary>
	public const int ViolettSieRozbiera = 89;

	public const int ViolettSieUbiera = 88;

	/// <summary>
	/// The last five Init/Klik pairs run from 90 to 99, with each Klik one above its Init.
	/// </summary>
	public const int KamienInit = 90;

	public const int KamienKlik = 91;

	public const int RobakInit = 92;

	public const int TermityRobakKlik = 93;

	public const int TermityWorekInit = 94;

	public const int TermityWorekKlik = 95;

	public const int TermityEblematInit = 96;

	public const int TermityEblematKlik = 97;

	public const int TermitySzufladaInit = 98;

	public const int TermitySzufladaKlik = 99;
}
