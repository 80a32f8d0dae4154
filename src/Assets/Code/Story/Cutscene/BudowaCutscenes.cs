/// <summary>
/// Budowa cutscenes.
/// </summary>
public static class BudowaCutscenes
{
	/// <summary>
	/// Cutscene ids for this scene use each value from 0 to 95 exactly once, declared out of order;
	/// the next free id is 96.
	/// </summary>
	public const int Global_ViolettHmm = 0;
	public const int Global_ViolettNoNo = 1;
	
	public const int KibicInit = 2;
	public const int Kibic_Talk = 3;
	public const int Kibic_Use = 4;
	
	public const int Magazynier_Talk = 5;
	public const int Magazynier_BeczkaGive = 6;
	
	public const int Sluzbista_Talk = 7;
	public const int Sluzbista_Use = 8;
	
	public const int ViolettOnEnterScene = 12;
	public const int Violett_DrabinaTop = 16;
	public const int Violett_ExitElevator = 74;
	
	/// <summary>
	/// Dressing and undressing are grouped with Rynny operation ids five higher: 9 with 14, and 10
	/// with 15.
	/// </summary>
	public const int ViolettUbieraSie = 9;
	public const int Violett_RynnyOperacjaOn = 14;
	
	public const int ViolettRozbieraSie = 10;
	public const int Violett_RynnyOperacjaOff = 15;
	
	public const int ViolettRobiNoNo = 70;

	public const int Przebieralnia_Init = 94;
	
	public const int PrzebieralniaKlik = 11;
	public const int BudowaWieliczka_Exit = 13;

	public const int RuryFinished = 17;
	public const int PalikiUp = 32;
	
	public const int PilkaInit= 80;
	public const int PilkaKlik = 18;
	
	public const int PedalInit = 81;
	public const int BudowaPedal_1_Take = 19;
	
	public const int KamizelkaInit = 87;
	public const int Kamizelka_Take = 20;
	
	public const int KartkaInit = 90;
	public const int BudowaBest_Take = 21;
	
	/// <summary>
	/// Odwaznik_Take (23) is grouped with Odwaznik_2_Init (85), while Odwaznik_1 has its own Take
	/// id, 22.
	/// </summary>
	public const int Odwaznik_1_Init = 83;
	public const int Odwaznik_1_Take = 22;
	
	public const int Odwaznik_2_Init = 85;
	public const int Odwaznik_Take = 23;
	
	public const int KapeluszInit = 89;
	public const int Kapelusz_Take = 24;
	
	public const int BudowaKlucz_Init = 86;
	public const int BudowaKlucz_Take = 25;
	
	public const int KaskInit = 88;
	public const int Kask_Take = 26;
	
	public const int Rynna_2_Init = 93;
	public const int BudowaRynna_2_Klik = 27;

	public const int Deski_Init = 84;
	public const int BudowaDeski_Klik = 28;
	
	public const int BudowaSlimak_Klik = 29;
	
	public const int Zamek_Klik = 30;
	public const int Zamek_Use = 31;
	/// <summary>
	/// The bike's OnUse id, 33, is below its OnClick id, 34, the reverse of Zamek's Klik 30 and Use
	/// 31.
	/// </summary>
	public const int BudowaRower_OnClick = 34;
	public const int BudowaRower_OnUse = 33;
	
	public const int Pedal_2Init = 82;
	public const int Pedal_2Klik = 35;
	
	//Daily
	public const int AIR_INIT_1 = 36;
	/// <summary>
	/// Daily ids fill 36 to 59 in pairs with TAKE one above INIT: AIR_INIT_n is 34 + 2n, so
	/// AIR_INIT_4 is 42, and FLORA_INIT_n is 44 + 2n.
	/// </summary>
	public const int AIR_TAKE_1 = 37;
	
	public const int AIR_INIT_2 = 38;
	public const int AIR_TAKE_2 = 39;
	
	public const int AIR_INIT_3 = 40;
	public const int AIR_TAKE_3 = 41;
	
	public const int AIR_INIT_4 = 42;
	public const int AIR_TAKE_4 = 43;
	
	public const int AIR_INIT_5 = 44;
	public const int AIR_TAKE_5 = 45;
	
	public const int FLORA_INIT_1 = 46;
	public const int FLORA_TAKE_1 = 47;
	
	public const int FLORA_INIT_2 = 48;
	public const int FLORA_TAKE_2 = 49;
	
	public const int FLORA_INIT_3 = 50;
	public const int FLORA_TAKE_3 = 51;
	
	public const int FLORA_INIT_4 = 52;
	public const int FLORA_TAKE_4 = 53;
	
	public const int FLORA_INIT_5 = 54;
	public const int FLORA_TAKE_5 = 55;
	
	public const int WATER_INIT_1 = 56;
	public const int WATER_TAKE_1 = 57;
	
	public const int WATER_INIT_2 = 58;
	public const int WATER_TAKE_2 = 59;
	
	/// <summary>
	/// Tap handle ids are 60 + n for KranUchwyt_n_Use, so handle 7 is 67 and the ten handles cover
	/// 60 to 69 without a gap.
	/// </summary>
	public const int KranUchwyt_0_Use = 60;
	public const int KranUchwyt_1_Use = 61;
	public const int KranUchwyt_2_Use = 62;
	public const int KranUchwyt_3_Use = 63;
	public const int KranUchwyt_4_Use = 64;
	public const int KranUchwyt_5_Use = 65;
	public const int KranUchwyt_6_Use = 66;
	public const int KranUchwyt_7_Use = 67;
	public const int KranUchwyt_8_Use = 68;
	public const int KranUchwyt_9_Use = 69;
	
	public const int ViolettNaWinde = 71;
	public const int ViolettNiePaczy = 72;

	public const int BudowaBeczka_Init = 91;
	public const int BeczkaKlik = 73;
	
	public const int BudowaSzuflada_Lewo_Init = 75;
	public const int BudowaSzuflada_Lewo_Click = 76;
	
	public const int BudowaSzuflada_Prawo_Init = 77;
	public const int BudowaSzuflada_Prawo_Click = 78;
	
	/// <summary>
	/// FurtkaInit is 79 and has no action id in this class.
	/// </summary>
	public const int FurtkaInit = 79;

	/// <summary>
	/// Rynna_1_Init (92) has no Klik id here, unlike Rynna_2 with Init 93 and Klik 27.
	/// </summary>
	public const int Rynna_1_Init = 92;
	public const int BudowaPaliki_Init = 95;


}
