/// <summary>
/// Named integer ids: 96 constants covering each value from 0 to 95 exactly once, and several Init
/// ids sit far above their click ids. A const's value is fixed into the code that uses it when that
/// code is built, so a renumbered id takes effect only where callers are rebuilt.
/// </summary>
public static class StalagnatCutscenes
{
	public const int Global_ViolettHmm = 0;

	public const int Global_ViolettNoNo = 1;

	/// <summary>
	/// StalagnatGuzik_Init, StalagnatBestInit, StalagnatWrotaInit, StalagnatZaluzjeInit and
	/// StalagnatPodklad_Init hold 54 to 58, and the two Kartka Inits hold 60 and 61. For example,
	/// this Init is 54 while its Click is 2.
	/// </summary>
	public const int StalagnatGuzik_Init = 54;

	public const int StalagnatGuzik_Click = 2;

	public const int StalagnatBestInit = 55;

	public const int StalagnatBestKlik = 3;

	public const int StalagnatBestTake = 6;

	/// <summary>
	/// The flight ids are declared Lewo, Ladowanie, Prawo but numbered 8, 9, 7.
	/// </summary>
	public const int ViolettLotLewo = 8;

	public const int Violett_Ladowanie = 9;

	public const int ViolettLotPrawo = 7;

	public const int StalagnatNieMozeLeciec = 4;

	public const int StalagnatNieMozeLeciecDojscie = 5;

	public const int Aktywuj_Oltarz = 27;

	public const int Violett_DodajMenazke = 28;

	public const int ViolettHasAirPower = 29;

	public const int Oltarz_Klik = 10;

	public const int Oltarz_Take = 11;

	public const int StalagnatKartka_1_Init = 60;

	public const int StalagnatKartka_1_Click = 12;

	public const int StalagnatKartka_2_Init = 61;

	public const int StalagnatKartka_2_Click = 13;

	public const int StalagnatReset_Click = 14;

	public const int UkladankaExitClick = 15;

	public const int Violett_Enter_Slimak = 16;

	public const int Violett_Enter_Termity = 17;

	public const int Violett_Enter_Loading = 19;

	public const int Violett_Enter_Default = 18;

	public const int Violett_StartRotate = 22;

	public const int Violett_LookAtUkladanka = 23;

	public const int Violett_StopPlay = 24;

	public const int Violett_Ukladanka_NoNo = 25;

	public const int Violett_Ukladanka_Finish = 26;

	public const int Violett_Exit_Termity = 20;

	public const int Violett_Exit_Slamaki = 21;

	public const int StalagnatWrotaInit = 56;

	/// <summary>
	/// Wrota_Init is 30 while StalagnatWrotaInit above is 56; they are separate ids.
	/// </summary>
	public const int Wrota_Init = 30;

	public const int StalagnatWrota_Click = 69;

	public const int StalagnatZaluzjeInit = 57;

	public const int Zaluzje_Init = 31;

	/// <summary>
	/// Szczebel_N_Init is 32 + N and Szczebel_N_Take is 37 + N for N from 0 to 4, e.g. Szczebel_2
	/// gives 34 and 39.
	/// </summary>
	public const int Szczebel_0_Init = 32;

	public const int Szczebel_0_Take = 37;

	public const int Szczebel_1_Init = 33;

	public const int Szczebel_1_Take = 38;

	public const int Szczebel_2_Init = 34;

	public const int Szczebel_2_Take = 39;

	public const int Szczebel_3_Init = 35;

	public const int Szczebel_3_Take = 40;

	public const int Szczebel_4_Init = 36;

	public const int Szczebel_4_Take = 41;

	public const int StalagnatWajchaInit = 42;

	public const int StalagnatWajchaKlik = 43;

	/// <summary>
	/// Both Stroj Inits, 44 and 45, come before both Kliks, 46 and 47.
	/// </summary>
	public const int Stroj_1_Init = 44;

	public const int Stroj_1_Klik = 46;

	public const int Stroj_2_Init = 45;

	public const int Stroj_2_Klik = 47;

	public const int Ubior_1_Klik = 48;

	public const int Ubior_2_Klik = 49;

	public const int Ubior_3_Klik = 50;

	public const int Zolw_Init = 51;

	public const int Zolw_Klik = 52;

	public const int Zolw_OnUse = 53;

	public const int StalagnatPodklad_Init = 58;

	public const int StalagnatPodklad_Click = 59;

	/// <summary>
	/// Drabina ids span 62 to 68: Use at 62 below Click at 63, the Drabina_0 pair at 64/65,
	/// StalagnatDrabina_1_Click at 66 and the Drabina_1 pair at 67/68.
	/// </summary>
	public const int StalagnatDrabina_Click = 63;

	public const int StalagnatDrabina_Use = 62;

	public const int Drabina_0_SetOnTop = 64;

	public const int Drabina_0_SetOnBottom = 65;

	public const int StalagnatDrabina_1_Click = 66;

	public const int Drabina_1_SetOnTop = 67;

	public const int Drabina_1_SetOnBottom = 68;

	public const int StalagnatZawleczkaInit = 70;

	public const int StalagnatZawleczkaKlik = 71;

	public const int SzufladaInit = 72;

	public const int StalagnatSzufladaKlik = 73;

	public const int StalagnatGargulecInit = 74;

	public const int StalagnatGargulecKlik = 75;

	/// <summary>
	/// Every TAKE is its INIT plus one from 76 to 95. AIR and WATER cover 1 to 3 and FLORA covers 1
	/// to 4, so there is no AIR_INIT_4 here.
	/// </summary>
	public const int AIR_INIT_1 = 76;

	public const int AIR_TAKE_1 = 77;

	public const int AIR_INIT_2 = 78;

	public const int AIR_TAKE_2 = 79;

	public const int AIR_INIT_3 = 80;

	public const int AIR_TAKE_3 = 81;

	public const int FLORA_INIT_1 = 82;

	public const int FLORA_TAKE_1 = 83;

	public const int FLORA_INIT_2 = 84;

	public const int FLORA_TAKE_2 = 85;

	public const int FLORA_INIT_3 = 86;

	public const int FLORA_TAKE_3 = 87;

	public const int FLORA_INIT_4 = 88;

	public const int FLORA_TAKE_4 = 89;

	public const int WATER_INIT_1 = 90;

	public const int WATER_TAKE_1 = 91;

	public const int WATER_INIT_2 = 92;

	public const int WATER_TAKE_2 = 93;

	public const int WATER_INIT_3 = 94;

	public const int WATER_TAKE_3 = 95;
}
