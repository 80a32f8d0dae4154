/// <summary>
/// Animation clip ids for several characters, told apart only by name prefix (Violett, Pajak, Mol,
/// Krab, Slimak) and Default. Values repeat across prefixes: 1 is Default, Mol_Fly, Krab_idle and
/// Slimak_idle at once, and 100–103 are both Violett_Budowa clips and Pajak clips. A number
/// therefore names a clip only for a known character. Because these are const int rather than enum
/// members, the compiler accepts the duplicates and will not stop one character's id being passed
/// where another's is expected.
/// </summary>
public static class NPCClip
{
	public const int Default = 1;

	public const int Violett_Yupi = 2;

	public const int Violett_ForceCharge = 3;

	public const int Violett_Run = 4;

	/// <summary>
	/// Violett ids are grouped in bands by name prefix, such as Biblioteka 11–14, Wyspa 83–88,
	/// Bawialnia 110–113 and Stalagnat 130–137. Unused numbers remain between the bands.
	/// </summary>
	public const int Violett_Biblioteka_DoskokDoDrabiny = 11;

	public const int Violett_Biblioteka_Chowanego = 12;

	public const int Violett_Biblioteka_WchodzenieNaKlocek = 13;

	public const int Violett_Biblioteka_WchodzenieNaKlocekReverse = 14;

	public const int Violett_Wieliczka_JumpScary = 16;

	public const int Violett_Ciaganie_Za_Sznurki = 20;

	/// <summary>
	/// Lazienka clips fill 21–25 and 27, with the ladder clips Po_Drabine at 26 and 28 between
	/// them.
	/// </summary>
	public const int Violett_Lazienka_KurekKranOpen = 21;

	public const int Violett_Lazienka_Granie_Flet = 22;

	public const int Violett_Lazienka_Wioslowanie = 23;

	public const int Violett_Lazienka_OdpedzanieRekina = 24;

	public const int Violett_Lazienka_Szarpanie = 25;

	public const int Violett_Po_Drabine_Do_Gory = 26;

	public const int Violett_Lazienka_Skok = 27;

	public const int Violett_Po_Drabine_Na_Dol = 28;

	public const int Violett_Walk_Loop = 29;

	public const int Violett_Uklon = 30;

	public const int Violett_Termity_WciaganieDrabiny = 31;

	public const int Violett_Rasputin_OtwieraKlodke = 32;

	public const int Violett_Rasputin_ZabierzMedal = 33;

	public const int Violett_Rasputin_WajchaOn = 34;

	public const int Violett_Rasputin_WajchaOff = 35;

	public const int Violett_DrabinaSpada = 36;

	public const int Violett_Czajnik_LyzkaPoke = 40;

	public const int Violett_Czajnik_LyzkaPunch1 = 41;

	public const int Violett_Czajnik_LyzkaPunch2 = 42;

	public const int Violett_Czajnik_LyzkaPunch3 = 43;

	public const int Violett_Czajnik_KorekPull = 44;

	public const int Violett_Czajnik_KorekPush = 45;

	public const int Violett_RollBack = 46;

	public const int Violett_RollBackStand = 47;

	/// <summary>
	/// These Czajnik stair loops are 48 and 49, separate from Violett_SchodyWchodzenie 65 and
	/// Violett_SchodySchodzenie 66.
	/// </summary>
	public const int Violett_Czajnik_SchodyWchodzenie_Loop = 48;

	public const int Violett_Czajnik_SchodySchodzenie_Loop = 49;

	public const int Violett_Pick = 50;

	public const int Violett_PickDown = 51;

	public const int Violett_PickUp = 52;

	public const int Violett_Nope1 = 53;

	public const int Violett_Nope2 = 54;

	public const int Violett_Speak1 = 55;

	public const int Violett_Speak2 = 56;

	public const int Violett_Speak3 = 57;

	public const int Violett_Speak4 = 58;

	public const int Violett_Hmm = 59;

	/// <summary>
	/// ForceMove2 is 60 and ForceMove1 is 61, so the digit in the name does not follow the value.
	/// </summary>
	public const int Violett_ForceMove2 = 60;

	public const int Violett_ForceMove1 = 61;

	public const int Violett_ChwastRosnie = 62;

	public const int Violett_ForceJumpStart = 63;

	public const int Violett_ForceJumpLand = 64;

	public const int Violett_SchodyWchodzenie = 65;

	public const int Violett_SchodySchodzenie = 66;

	/// <summary>
	/// Each Reverse clip is its forward id plus one: ForceFlip 67/68, ForceSwtich 69/70, and
	/// WchodzenieNaKlocek 13/14.
	/// </summary>
	public const int Violett_ForceFlip = 67;

	public const int Violett_ForceFlipReverse = 68;

	public const int Violett_ForceSwtich = 69;

	public const int Violett_ForceSwtichReverse = 70;

	public const int Violett_ChwytanieLiny_Prawo = 71;

	public const int Violett_ChwytanieLiny_Lewo = 72;

	public const int Violett_DrabinaPoziomo = 73;

	public const int Violett_180 = 74;

	public const int Violett_Zegar_LapanieRobaka = 81;

	public const int Violett_Zegar_WskazanieDeski = 82;

	public const int Violett_Wyspa_SkokZLodki = 83;

	public const int Violett_Wyspa_SkokDoLodki = 84;

	public const int Violett_Wyspa_Lodka_Wioslowanie = 85;

	public const int Violett_Wyspa_Lodka_Idle = 86;

	public const int Violett_Wyspa_Statek_Idle1 = 87;

	public const int Violett_Wyspa_Statek_Idle2 = 88;

	public const int Violett_Kuchnia_Szarpanie = 90;

	public const int Violett_Kuchnia_Pukanie = 91;

	public const int Violett_Ogrod_OtwieranieKrasnala = 92;

	public const int Violett_Ogrod_OdkrecanieKrasnala = 93;

	public const int Violett_Ogrod_Wedka = 94;

	public const int Violett_Budowa_Wajcha_Lewo = 100;

	public const int Violett_Budowa_Wajcha_Prawo = 101;

	public const int Violett_Budowa_Pilka = 102;

	public const int Violett_Budowa_Siatka = 103;

	/// <summary>
	/// TestAnimation is 99, below the Budowa ids declared before it. No other member uses 99.
	/// </summary>
	public const int Violett_TestAnimation = 99;

	public const int Pajak_Walk = 100;

	public const int Pajak_Zjazd = 101;

	public const int Pajak_Death = 102;

	public const int Pajak_ZjazdDeath = 103;

	public const int Violett_Bawialnia_Train_Idle = 110;

	public const int Violett_Bawialnia_Train_Jump = 111;

	public const int Violett_Bawialnia_Train_Jump_Off = 112;

	public const int Violett_Bawialnia_Train_Jump_Gwizdek = 113;

	public const int Violett_Wulkan_Drabina_Up_Loop = 120;

	public const int Violett_Wulkan_Drabina_Down_Loop = 121;

	public const int Violett_Armata_Pull_Shot = 122;

	public const int Violett_Stalagnat_PodajeZupe = 130;

	public const int Violett_Stalagnat_Lot = 131;

	public const int Violett_Stalagnat_LotEnd = 132;

	public const int Violett_Stalagnat_ZupaIdle = 133;

	public const int Violett_Stalagnat_Przycisk = 134;

	public const int Violett_Stalagnat_Wajcha = 135;

	public const int Violett_Stalagnat_LadderOn = 136;

	public const int Violett_Stalagnat_LadderOff = 137;

	/// <summary>
	/// Use, Pukanie and Wskazywanie take the top band 150–152. Kuchnia_Pukanie at 91 is a separate
	/// id.
	/// </summary>
	public const int Violett_Use = 150;

	public const int Violett_Pukanie = 151;

	public const int Violett_Wskazywanie = 152;

	/// <summary>
	/// Mol clips run 1–9 without gaps, Krab 1–4 and Slimak 1–7. All of them overlap low Violett ids
	/// such as Yupi at 2.
	/// </summary>
	public const int Mol_Fly = 1;

	public const int Mol_TakeBox = 2;

	public const int Mol_FlyWithBox = 3;

	public const int Mol_PutBox = 4;

	public const int Mol_Runing = 5;

	public const int Mol_sitting = 6;

	public const int Mol_Eating = 7;

	public const int Mol_Wychylenie = 8;

	public const int Mol_Hide = 9;

	public const int Krab_idle = 1;

	public const int Krab_walk = 2;

	public const int Krab_na_wedce = 3;

	public const int Krab_speak = 4;

	public const int Slimak_idle = 1;

	public const int Slimak_walk = 2;

	public const int Slimak_speak = 3;

	public const int Slimak_odganianie = 4;

	public const int Slimak_podaje = 5;

	public const int Slimak_lowi = 6;

	public const int Slimak_wyciaga = 7;
}
