/// <summary>
/// Holds cutscene ids for Kuchnia as compile-time int constants, named by object and action such as
/// Init, Klik, Take, Open and Close. Declaration order does not follow value order. Each value from
/// 0 through 167 is used exactly once, so a new id should take an unused number such as 168.
/// Because these are const, code in other assemblies copies the numbers at compile time, so
/// renumbering means rebuilding that code too. Several objects follow an arithmetic spacing, noted
/// at their first member.
/// </summary>
public static class KuchniaCutscenes
{
	/// <summary>
	/// Here NoNo takes 1 and Hmm 0. LabiryntCutscenes, LazienkaCutscenes and OgrodCutscenes give
	/// these same names other values, so an id is only meaningful together with its scene class.
	/// </summary>
	public const int Global_ViolettNoNo = 1;

	public const int Global_ViolettHmm = 0;

	public const int KuchniaSamowarUse = 2;

	/// <summary>
	/// Init ids sit apart from their Klik ids (NozInit 35, NozKlik 3), so one cannot be derived
	/// from the other.
	/// </summary>
	public const int NozInit = 35;

	public const int NozKlik = 3;

	public const int KlinInit = 37;

	public const int KlinKlik = 4;

	public const int Kurek_Init_Closed = 42;

	public const int Kurek_Init_Opened = 43;

	public const int Kurek_Open = 6;

	public const int Kurek_Close = 7;

	public const int Kurek_Stuck = 5;

	public const int KloszInit = 48;

	public const int KloszKlikClosed = 8;

	public const int KloszOpen = 9;

	public const int JagodyInit = 49;

	public const int JagodyKlik = 10;

	public const int TruskawkaInit = 54;

	public const int TruskawkaKlik = 11;

	public const int KredkiInit = 55;

	public const int KredkiSzarpanie = 12;

	public const int KredkiDown = 13;

	public const int Sygnet_Init = 56;

	public const int Sygnet_Take = 15;

	public const int Sygnet_UP = 14;

	public const int Wiszace_1_Init = 36;

	/// <summary>
	/// Only the first hanging item has an Init id. Klik for item n is 15 + n, so item 4 is 19.
	/// </summary>
	public const int Wiszace_1_Klik = 16;

	public const int Wiszace_2_Klik = 17;

	public const int Wiszace_3_Klik = 18;

	public const int Wiszace_4_Klik = 19;

	public const int Wiszace_5_Klik = 20;

	public const int Wiszace_6_Klik = 21;

	public const int RotateToRope = 22;

	public const int RopeBounce = 23;

	public const int KartkaInit = 57;

	public const int Kartka_Klik = 24;

	public const int KuchniaDziuraInit = 34;

	public const int KuchniaDziuraKlik = 25;

	public const int KuchniaKlapaInit = 33;

	public const int KuchniaKlapaKlik = 26;

	/// <summary>
	/// Lever n uses Init 50 + n and Klik 26 + n; lever 2 gives 52 and 28.
	/// </summary>
	public const int Wajcha_1_Init = 51;

	public const int KuchniaWajcha_1_Klik = 27;

	public const int Wajcha_2_Init = 52;

	public const int KuchniaWajcha_2_Klik = 28;

	public const int Wajcha_3_Init = 53;

	public const int KuchniaWajcha_3_Klik = 29;

	public const int KuchniaExitPodlogaInit = 30;

	public const int Exit_Budowa = 70;

	public const int KuchniaExitDziuraInit = 31;

	public const int Exit_Rury = 71;

	public const int SchodyKuchniaInit = 32;

	/// <summary>
	/// Switch n uses Init 37 + n, KlikOFF 102 + 2(n − 1) and KlikON one higher. Switch 3 gives 40,
	/// 106 and 107.
	/// </summary>
	public const int Wlacznik_1_Init = 38;

	public const int Wlacznik_1_KlikOFF = 102;

	public const int Wlacznik_1_KlikON = 103;

	public const int Wlacznik_2_Init = 39;

	public const int Wlacznik_2_KlikOFF = 104;

	public const int Wlacznik_2_KlikON = 105;

	public const int Wlacznik_3_Init = 40;

	public const int Wlacznik_3_KlikOFF = 106;

	public const int Wlacznik_3_KlikON = 107;

	public const int Wlacznik_4_Init = 41;

	public const int Wlacznik_4_KlikOFF = 108;

	public const int Wlacznik_4_KlikON = 109;

	/// <summary>
	/// For both Strumien (44/45) and Woda (46/47) the ON id is the lower one, although OFF is
	/// declared first.
	/// </summary>
	public const int Strumien_OFF = 45;

	public const int Strumien_ON = 44;

	public const int Woda_OFF = 47;

	public const int Woda_ON = 46;

	public const int KluczInit = 50;

	public const int violett_loading = 59;

	public const int violett_enter_2 = 58;

	public const int Violett_enter_7 = 60;

	public const int Violett_enter_17 = 61;

	public const int Violett_enter_18 = 62;

	public const int Violett_enter_13 = 64;

	public const int Violett_Enter_Default = 63;

	public const int Violett_Schody_OnEnter = 65;

	public const int Violett_SchodyCien = 66;

	public const int Exit_Zegar = 67;

	public const int Exit_Labirynt = 68;

	public const int ExitToWieza = 69;

	public const int DodajSygnety = 73;

	public const int Szuflady_Play = 110;

	public const int KameraZoomOut = 131;

	public const int DodajNaszyjniki = 74;

	public const int NaladujNaszyjniki = 75;

	public const int ChceJagodyQuest = 72;

	/// <summary>
	/// Pickup ids run as consecutive INIT/TAKE pairs from 76 to 99: AIR 1–3, FLORA 1–5, then WATER
	/// 1–4. FLORA_4_UP and FLORA_5_UP sit outside that run at 100 and 101.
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

	public const int FLORA_4_UP = 100;

	public const int FLORA_INIT_5 = 90;

	public const int FLORA_TAKE_5 = 91;

	public const int FLORA_5_UP = 101;

	public const int WATER_INIT_1 = 92;

	public const int WATER_TAKE_1 = 93;

	public const int WATER_INIT_2 = 94;

	public const int WATER_TAKE_2 = 95;

	public const int WATER_INIT_3 = 96;

	public const int WATER_TAKE_3 = 97;

	public const int WATER_INIT_4 = 98;

	public const int WATER_TAKE_4 = 99;

	/// <summary>
	/// Drawer n uses Open 111 + 2(n − 1) with Close one higher, and OpenHmm 132 + 2(n − 1) with
	/// CloseHmm one higher. Drawer 4 gives 117, 118, 138 and 139.
	/// </summary>
	public const int Szuflada_1_OpenHmm = 132;

	public const int Szuflada_1_CloseHmm = 133;

	public const int Szuflada_1_Open = 111;

	public const int Szuflada_1_Close = 112;

	public const int Szuflada_2_OpenHmm = 134;

	public const int Szuflada_2_CloseHmm = 135;

	public const int Szuflada_2_Open = 113;

	public const int Szuflada_2_Close = 114;

	public const int Szuflada_3_OpenHmm = 136;

	public const int Szuflada_3_CloseHmm = 137;

	public const int Szuflada_3_Open = 115;

	public const int Szuflada_3_Close = 116;

	public const int Szuflada_4_OpenHmm = 138;

	public const int Szuflada_4_CloseHmm = 139;

	public const int Szuflada_4_Open = 117;

	public const int Szuflada_4_Close = 118;

	public const int Szuflada_5_OpenHmm = 140;

	public const int Szuflada_5_CloseHmm = 141;

	public const int Szuflada_5_Open = 119;

	public const int Szuflada_5_Close = 120;

	public const int Szuflada_6_OpenHmm = 142;

	public const int Szuflada_6_CloseHmm = 143;

	public const int Szuflada_6_Open = 121;

	public const int Szuflada_6_Close = 122;

	public const int Szuflada_7_OpenHmm = 144;

	public const int Szuflada_7_CloseHmm = 145;

	public const int Szuflada_7_Open = 123;

	public const int Szuflada_7_Close = 124;

	public const int Szuflada_8_OpenHmm = 146;

	public const int Szuflada_8_CloseHmm = 147;

	public const int Szuflada_8_Open = 125;

	public const int Szuflada_8_Close = 126;

	public const int Szuflada_9_OpenHmm = 148;

	public const int Szuflada_9_CloseHmm = 149;

	public const int Szuflada_9_Open = 127;

	public const int Szuflada_9_Close = 128;

	public const int Szuflada_10_OpenHmm = 150;

	public const int Szuflada_10_CloseHmm = 151;

	public const int Szuflada_10_Open = 129;

	public const int Szuflada_10_Close = 130;

	public const int Gasienic_Init = 152;

	public const int GasienicaTalk_FirstTalk = 153;

	public const int GasienicaTalk_Naszyjniki = 154;

	public const int GasienicaTalk_jagody = 155;

	public const int GasienicaNieGada = 156;

	public const int GasienicaSygnet = 157;

	public const int KuchniaSzuflada_Init = 158;

	public const int KuchniaSzuflada_Klik = 159;

	public const int KuchniaGuzik_Init = 160;

	public const int KuchniaGuzik_Klik = 161;

	public const int KuchniaDzbanek_Init = 162;

	public const int KuchniaDzbanek_Klik = 163;

	/// <summary>
	/// These four fill 164–167, the top of the class's range.
	/// </summary>
	public const int Kurek_2_Start = 164;

	public const int Kurek_2_End = 165;

	public const int Kurek_2_Rotate1 = 166;

	public const int Kurek_2_Rotate2 = 167;
}
