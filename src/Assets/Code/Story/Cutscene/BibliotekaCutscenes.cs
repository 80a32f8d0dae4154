/// <summary>
/// Biblioteka cutscenes.
/// </summary>
public static class BibliotekaCutscenes
{
	/// <summary>
	/// Cutscene ids for this scene use each value from 0 to 99 exactly once, declared out of order;
	/// the next free id is 100.
	/// </summary>
	public const int Global_ViolettNoNo = 1;
	public const int Global_ViolettHmm = 0;
	/// <summary>
	/// Many objects pair an Init id in the 29 to 45 range with a lower action id, such as
	/// PlacZabawInit 30 with PlacZabawKlik 2.
	/// </summary>
	public const int PlacZabawInit = 30;
	public const int PlacZabawKlik = 2;
	public const int ZakladkaInit = 29;
	public const int SymboleTalk = 3;
	public const int ActivateZakladka = 4;

	public const int Gwizdek_Init = 32;
	public const int Gwizdek_Pick = 5;

	/// <summary>
	/// Candy ids are offset rather than adjacent: Init_Cukierek_n is 32 + n and Pick_Cukierek_n is
	/// 7 + n, so candy 3 uses 35 and 10, and only candy 3 has a Fall id.
	/// </summary>
	public const int Init_Cukierek_3 = 35;
	public const int Pick_Cukierek_3 = 10;
	public const int Fall_Cukierek_3 = 6;
	public const int Violett_RunAway = 7;

	public const int Violett_SymboleNoNo = 48;
	public const int Violett_SymboleKlik = 49;
	public const int Violett_SymboleZoomOut = 50;

	public const int Init_Cukierek_1 = 33;
	public const int Pick_Cukierek_1 = 8;

	public const int Init_Cukierek_2 = 34;
	public const int Pick_Cukierek_2 = 9;

	/// <summary>
	/// Walk_Mama_Gora is 96, next to the other Walk_ ids 93 to 95 and 99 declared at the end.
	/// </summary>
	public const int Walk_Mama_Gora = 96;

	public const int Furtka_Use = 11;

	public const int Most_Lodowy_Init = 36;
	public const int Most_Lodowy_Show = 12;

	public const int Most_Teczowy_Init = 37;
	public const int Most_Teczowy_Show = 13;

	public const int Naszyjnik_Init = 38;
	public const int Naszyjnik_Pick = 14;

	public const int Nakladka_Init = 39;
	public const int Nakladka_Klik1 = 15;
	public const int Nakladka_Klik2 = 16;
	public const int Nakladka_Klik3 = 17;

	public const int KluczKlik = 18;

	public const int Kartka_Init = 40;
	public const int Kartka_Klik = 19;

	public const int KsiegaDolna_FlipRight = 20;
	public const int KsiegaDolna_FlipLeft = 21;
	public const int KsiegaPrawa_FlipRight = 22;
	public const int KsiegaPrawa_FlipLeft = 23;
	public const int KsiegaGorna_FlipRight = 24;
	public const int KsiegaGorna_FlipLeft = 25;

	public const int Szuflada_1_Init = 41;
	public const int Szuflada_1_Klik = 26;
	public const int Szuflada_2_Init = 42;
	public const int Szuflada_2_Klik = 27;
	public const int Szuflada_3_Init = 43;
	public const int Szuflada_3_Klik = 28;

	public const int FurtkaInit = 31;
	
	public const int violett_enter = 44;
	public const int violett_enter_Load = 45;

	public const int Area_Enter_Exit = 46;

	public const int SceneExit_Klik = 47;
	
	public const int JedzenieInit = 51;
	public const int Talk_Cukierek3 = 52;


	/// <summary>
	/// Each Mol_n block follows fixed offsets: Mol_nOnUse is 54 + n, Mol_n_Pac is 57 + n and
	/// Mol_n_TakeBox is 60 + n, so Mol_2 uses 56, 59 and 62.
	/// </summary>
	public const int Mol_3OnUse = 57;
	public const int Mol_3_TakeBox = 63;


	public const int Mol_3_Pac = 60;


	public const int Talk_Cukierek2 = 53;


	public const int Mol_2OnUse = 56;
	public const int Mol_2_TakeBox = 62;


	public const int Mol_2_Pac = 59;


	public const int Talk_Cukierek1 = 54;


	public const int Mol_1OnUse = 55;
	public const int Mol_1_TakeBox = 61;


	public const int Mol_1_Pac = 58;


	public const int MamaMol_Init = 64;
	public const int MamaMol_Talk_zupa = 65;
	public const int MamaMol_GiveKey = 66;
	public const int MamaMol_OnUse = 67;
	public const int MoleJedza = 68;
	
	/// <summary>
	/// The daily AIR pairs run backwards, from AIR_INIT_3 at 69 to AIR_INIT_1 at 73, and in every
	/// daily pair TAKE is INIT plus one.
	/// </summary>
	public const int AIR_INIT_3 = 69;
	public const int AIR_TAKE_3 = 70;
	
	public const int AIR_INIT_2 = 71;
	public const int AIR_TAKE_2 = 72;
	
	public const int AIR_INIT_1 = 73;
	public const int AIR_TAKE_1 = 74;
	
	public const int FLORA_INIT_1 = 75;
	public const int FLORA_TAKE_1 = 76;
	
	public const int FLORA_INIT_2 = 77;
	public const int FLORA_TAKE_2 = 78;
	
	public const int FLORA_INIT_3 = 79;
	public const int FLORA_TAKE_3 = 80;
	
	public const int FLORA_INIT_4 = 81;
	public const int FLORA_TAKE_4 = 82;
	
	/// <summary>
	/// WATER has five daily pairs, 83 to 92, one more than FLORA.
	/// </summary>
	public const int WATER_INIT_1 = 83;
	public const int WATER_TAKE_1 = 84;
	
	public const int WATER_INIT_2 = 85;
	public const int WATER_TAKE_2 = 86;
	
	public const int WATER_INIT_3 = 87;
	public const int WATER_TAKE_3 = 88;
	
	public const int WATER_INIT_4 = 89;
	public const int WATER_TAKE_4 = 90;
	
	public const int WATER_INIT_5 = 91;
	public const int WATER_TAKE_5 = 92;
	
	public const int Walk_Mama_Plac = 93;
	public const int Walk_Mama_Plac_2 = 94;
	public const int Walk_Plac_Mama = 95;
	public const int KlockiClick = 97;
	public const int DrabinaClick = 98;
	public const int Walk_Gora_Mama = 99;
}
