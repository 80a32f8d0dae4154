using UnityEngine;

// AdventureVariables contains IDs of all timeless or global variables that will never change for Adventure module. 
// I recommend you use this to make your scripts more maintainable
public class AdventureVariables 
{
	#region Room: BAWIALNIA (Bawialnia)
	  
	// time-locked (local)
	public const int Palnik_Active = 30242;
	/// <summary>
	/// Every entry in this class is a compile-time const, so C# copies the number into each place
	/// that uses it. After an entry is renumbered, every assembly that reads it must be rebuilt
	/// before it sees the new value.
	/// </summary>
	public const int Coal_Fuel = 30243; // takes how much coal fuel has been input to switches that are working on coal
	public const int Water_Fuel = 30244; // takes how much water fuel has been input to switches that are working on water
	public const int SemaforLight = 30245; // Shows which light of semaphor is on: 1 - red, 2 - yellow, 3 - green
	/// <summary>
	/// This and Ksiega_Swipe are ordinary variable IDs in the same Bawialnia run as the fuel
	/// counters: 30242 to 30253, one apart, with no gaps.
	/// </summary>
	public const int ViolettOnTrain = 30246; // true if Violett is on train, false otherwise
	public const int Ksiega_Swipe = 30247; // true, when swipe on the book (since we have 3 of them) happens
	public const int Lizaki_Count = 30248; // how many green lizacks was input to Lollipop machine
	public const int BawialniaTempVariable_01 = 30249; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int BawialniaTempVariable_02 = 30250; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int BawialniaTempVariable_03 = 30251; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int BawialniaTempVariable_04 = 30252; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	/// <summary>
	/// This is the last Bawialnia variable. The run is 30242 to 30253, and Zegar's run starts at
	/// 30254. A new Bawialnia variable therefore cannot take the next number without clashing with
	/// Korek2Stan.
	/// </summary>
	public const int BawialniaTempVariable_05 = 30253; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time

	// Locations (global)
	public const int Bawialnia_Bawialnia = 1400; // location ID: Bawialnia
	/// <summary>
	/// Bawialnia locations start at the room's own ID, 1400, and count up by one. So Palnik_k is
	/// 1400 + k for k from 1 to 4 (1401 to 1404).
	/// </summary>
	public const int Palnik_1_Bawialnia = 1401; // location ID: Palnik_1
	public const int Palnik_2_Bawialnia = 1402; // location ID: Palnik_2
	public const int Palnik_3_Bawialnia = 1403; // location ID: Palnik_3
	public const int Palnik_4_Bawialnia = 1404; // location ID: Palnik_4
	public const int Ksiega_Bawialnia = 1405; // location ID: Ksiega
	public const int Podest_1_Bawialnia = 1406; // location ID: Podest_1
	public const int Zapadka_Blokada_Bawialnia = 1407; // location ID: Zapadka_Blokada
	public const int Kuchenka_Bawialnia = 1408; // location ID: Kuchenka
	public const int Pistolet_Bawialnia = 1409; // location ID: Pistolet
	public const int Exit_Bawialnia_Bawialnia = 1410; // location ID: Exit_Bawialnia
	/// <summary>
	/// Oko_k is 1410 + k for k from 1 to 3, giving 1411 to 1413.
	/// </summary>
	public const int Oko_1_Bawialnia = 1411; // location ID: Oko_1
	public const int Oko_2_Bawialnia = 1412; // location ID: Oko_2
	public const int Oko_3_Bawialnia = 1413; // location ID: Oko_3
	public const int Lokomotywa_Bawialnia = 1414; // location ID: Lokomotywa
	public const int Drabinka_Bawialnia = 1415; // location ID: Drabinka
	public const int Semafor_Bawialnia = 1416; // location ID: Semafor
	public const int Amulet_Flora_Bawialnia = 1417; // location ID: Amulet_Flora
	public const int JagodyBawialnia_Bawialnia = 1418; // location ID: JagodyBawialnia
	/// <summary>
	/// Skrytka_k is 1418 + k for k from 1 to 3, giving 1419 to 1421.
	/// </summary>
	public const int Skrytka_1_Bawialnia = 1419; // location ID: Skrytka_1
	public const int Skrytka_2_Bawialnia = 1420; // location ID: Skrytka_2
	public const int Skrytka_3_Bawialnia = 1421; // location ID: Skrytka_3
	/// <summary>
	/// Element slots come in three consecutive groups of three: AIR 1422 to 1424, FLORA 1425 to
	/// 1427, WATER 1428 to 1430. BAWI_X_k is the group's first ID plus k minus 1.
	/// </summary>
	public const int BAWI_AIR_1_Bawialnia = 1422; // location ID: BAWI_AIR_1
	public const int BAWI_AIR_2_Bawialnia = 1423; // location ID: BAWI_AIR_2
	public const int BAWI_AIR_3_Bawialnia = 1424; // location ID: BAWI_AIR_3
	public const int BAWI_FLORA_1_Bawialnia = 1425; // location ID: BAWI_FLORA_1
	public const int BAWI_FLORA_2_Bawialnia = 1426; // location ID: BAWI_FLORA_2
	public const int BAWI_FLORA_3_Bawialnia = 1427; // location ID: BAWI_FLORA_3
	public const int BAWI_WATER_1_Bawialnia = 1428; // location ID: BAWI_WATER_1
	public const int BAWI_WATER_2_Bawialnia = 1429; // location ID: BAWI_WATER_2
	public const int BAWI_WATER_3_Bawialnia = 1430; // location ID: BAWI_WATER_3
	/// <summary>
	/// The spare items in this room are only _02 to _05 (1432 to 1435). 1431, just before them,
	/// belongs to MiniGame, not to a spare.
	/// </summary>
	public const int MiniGame_Bawialnia = 1431; // location ID: MiniGame
	public const int BawialniaTempItem_02_Bawialnia = 1432; // location ID: BawialniaTempItem_02
	public const int BawialniaTempItem_03_Bawialnia = 1433; // location ID: BawialniaTempItem_03
	public const int BawialniaTempItem_04_Bawialnia = 1434; // location ID: BawialniaTempItem_04
	/// <summary>
	/// This is the last Bawialnia location. The block runs 1400 to 1435 inside the 200-wide band
	/// that ends before Zegar_Zegar at 1600.
	/// </summary>
	public const int BawialniaTempItem_05_Bawialnia = 1435; // location ID: BawialniaTempItem_05

	#endregion

	#region Room: BIBLIOTEKA (Biblioteka)
	  
	// time-locked (local)
	public const int TeczaActive = 30208; // tells whether the Tecza (Rainbow Bridge) is already made, so that Mama should go to it
	public const int MostLodowyActive = 30209; // tells whether the ice bridge can be achieved by taking a Klucz (Key) which was released by removing gwozdz (nail)
	public const int ZakladkaActive = 30210; // tells whether Zakladka magical flow chain is activated (after Kredki so 1-Green, 2-Pink, 3-Blue, in the end the key appears)
	public const int Etap = 30211;
	public const int Violett_Pozycja = 30212;
	public const int MamyKlucz = 30213;
	public const int IleMoliJe = 30214;
	public const int DrabinaDostepna = 30215;
	/// <summary>
	/// Mol_kHappy is 30215 + k for k from 1 to 3. The matching locations Mol_k_Biblioteka are 1202
	/// + k (1203 to 1205), so the variable and the location for one Mol differ by 29013.
	/// </summary>
	public const int Mol_1Happy = 30216;
	public const int Mol_2Happy = 30217;
	public const int Mol_3Happy = 30218;
	public const int Area_1 = 30219;
	public const int DrabinaKlik = 30220;
	public const int Area_2 = 30221;
	public const int MamyNaszyjnik = 30222;
	public const int Symbole = 30223; // tells whether the symbols above books are to be displayed (button pressed) or hidden (button released)
	public const int Chowanego = 30224;
	public const int BibliotekaRandom = 30225;
	public const int IleKlockow = 30226; // tells how many constructor pieces is in Violett's apron in total
	public const int IleCukierkow = 30227; // tells how many cukierkow is in Violett's apron in total
	public const int SymboleGramy = 30228; // tells whether the background music for symboels is playing
	public const int BibliotekaNaKlockach = 30229; // true if Violett is on Danish lamp
	public const int BibliotekaNaDrabinie = 30230; // tells whether Violett is on ladder
	/// <summary>
	/// The five spare Biblioteka variables are 30231 to 30235. They sit between the named locals
	/// and the three book pairs below.
	/// </summary>
	public const int BibliotekaTempVariable_01 = 30231; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int BibliotekaTempVariable_02 = 30232; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int BibliotekaTempVariable_03 = 30233; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int BibliotekaTempVariable_04 = 30234; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int BibliotekaTempVariable_05 = 30235; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	
	// time-locked (global)
	public const int KsiegaDolna_SwipeDirection = 30236; // shows if Violett is to make a swipe of the lower book down or right ... or not
	public const int KsiegaDolna_PageId = 30237; // shows which Page ID should be displayed in Page location activator
	public const int KsiegaPrawa_SwipeDirection = 30238; // shows if Violett is to make a swipe of the right book down or right ... or not
	public const int KsiegaPrawa_PageId = 30239; // shows which Page ID should be displayed in Page location activator
	public const int KsiegaGorna_SwipeDirection = 30240; // shows if Violett is to make a swipe of the upper book down or right ... or not
	/// <summary>
	/// This is the last Biblioteka variable. The run is 30208 to 30241, and Bawialnia's run begins
	/// at 30242 with Palnik_Active.
	/// </summary>
	public const int KsiegaGorna_PageId = 30241; // shows which Page ID should be displayed in Page location activator
	
	// Locations (global)
	public const int Biblioteka_Biblioteka = 1200; // location ID: Biblioteka
	public const int Zakladka_Biblioteka = 1201; // location ID: Zakladka
	public const int MamaMol_Biblioteka = 1202; // location ID: MamaMol
	/// <summary>
	/// Mol_k_Biblioteka is 1202 + k. The Mol locations directly follow MamaMol at 1202.
	/// </summary>
	public const int Mol_1_Biblioteka = 1203; // location ID: Mol_1
	public const int Mol_2_Biblioteka = 1204; // location ID: Mol_2
	public const int Mol_3_Biblioteka = 1205; // location ID: Mol_3
	public const int Furtka_Biblioteka = 1206; // location ID: Furtka
	public const int Drabina_Biblioteka = 1207; // location ID: Drabina
	public const int Jedzenie_Biblioteka = 1208; // location ID: Jedzenie
	public const int Gwizdek_Lizak_3_Biblioteka = 1209; // location ID: Gwizdek_Lizak_3
	/// <summary>
	/// The three book locations follow the same Dolna, Prawa, Gorna order as the variable pairs at
	/// 30236 to 30241.
	/// </summary>
	public const int KsiegaDolna_Biblioteka = 1210; // location ID: KsiegaDolna
	public const int KsiegaPrawa_Biblioteka = 1211; // location ID: KsiegaPrawa
	public const int KsiegaGorna_Biblioteka = 1212; // location ID: KsiegaGorna
	public const int Mama_Plac_Biblioteka = 1213; // location ID: Mama_Plac
	public const int Plac_Mama_Biblioteka = 1214; // location ID: Plac_Mama
	public const int Mama_Gora_Biblioteka = 1215; // location ID: Mama_Gora
	public const int Gora_Mama_Biblioteka = 1216; // location ID: Gora_Mama
	/// <summary>
	/// Element slots: AIR has 3 (1217 to 1219), FLORA has 4 (1220 to 1223), WATER has 5 (1224 to
	/// 1228). The counts differ per room, so a slot count cannot be taken from another room.
	/// </summary>
	public const int BIBLIO_AIR_1_Biblioteka = 1217; // location ID: BIBLIO_AIR_1
	public const int BIBLIO_AIR_2_Biblioteka = 1218; // location ID: BIBLIO_AIR_2
	public const int BIBLIO_AIR_3_Biblioteka = 1219; // location ID: BIBLIO_AIR_3
	public const int BIBLIO_FLORA_1_Biblioteka = 1220; // location ID: BIBLIO_FLORA_1
	public const int BIBLIO_FLORA_2_Biblioteka = 1221; // location ID: BIBLIO_FLORA_2
	public const int BIBLIO_FLORA_3_Biblioteka = 1222; // location ID: BIBLIO_FLORA_3
	public const int BIBLIO_FLORA_4_Biblioteka = 1223; // location ID: BIBLIO_FLORA_4
	public const int BIBLIO_WATER_1_Biblioteka = 1224; // location ID: BIBLIO_WATER_1
	public const int BIBLIO_WATER_2_Biblioteka = 1225; // location ID: BIBLIO_WATER_2
	public const int BIBLIO_WATER_3_Biblioteka = 1226; // location ID: BIBLIO_WATER_3
	public const int BIBLIO_WATER_4_Biblioteka = 1227; // location ID: BIBLIO_WATER_4
	public const int BIBLIO_WATER_5_Biblioteka = 1228; // location ID: BIBLIO_WATER_5
	/// <summary>
	/// Cukierek_k is 1228 + k for k from 1 to 3. Plain Cukierek_Biblioteka is a separate ID at
	/// 1232, and CukierekLewituje is 1249.
	/// </summary>
	public const int Cukierek_1_Biblioteka = 1229; // location ID: Cukierek_1
	public const int Cukierek_2_Biblioteka = 1230; // location ID: Cukierek_2
	public const int Cukierek_3_Biblioteka = 1231; // location ID: Cukierek_3
	public const int Cukierek_Biblioteka = 1232; // location ID: Cukierek
	public const int Klucz_Biblioteka = 1233; // location ID: Klucz
	public const int MostLodowy_Biblioteka = 1234; // location ID: MostLodowy
	public const int MostTeczowy_Biblioteka = 1235; // location ID: MostTeczowy
	/// <summary>
	/// Naszyjnik_1 at 1236 is the only numbered Naszyjnik location. MamyNaszyjnik at 30222 is a
	/// variable, not a location.
	/// </summary>
	public const int Naszyjnik_1_Biblioteka = 1236; // location ID: Naszyjnik_1
	public const int Scena_Exit_Biblioteka = 1237; // location ID: Scena_Exit
	public const int NakladkaPioro_Biblioteka = 1238; // location ID: NakladkaPioro
	/// <summary>
	/// Kostka_Red, Kostka_Green and Kostka_Blue are consecutive, in that order, at 1239 to 1241.
	/// </summary>
	public const int Kostka_Red_Biblioteka = 1239; // location ID: Kostka_Red
	public const int Kostka_Green_Biblioteka = 1240; // location ID: Kostka_Green
	public const int Kostka_Blue_Biblioteka = 1241; // location ID: Kostka_Blue
	public const int KluczNaGwozdziu_Biblioteka = 1242; // location ID: KluczNaGwozdziu
	public const int BiblioBest_Biblioteka = 1243; // location ID: BiblioBest
	public const int ViolettKlocki_Biblioteka = 1244; // location ID: ViolettKlocki
	/// <summary>
	/// BiblioSzuflada_k is 1244 + k for k from 1 to 3, giving 1245 to 1247.
	/// </summary>
	public const int BiblioSzuflada_1_Biblioteka = 1245; // location ID: BiblioSzuflada_1
	public const int BiblioSzuflada_2_Biblioteka = 1246; // location ID: BiblioSzuflada_2
	public const int BiblioSzuflada_3_Biblioteka = 1247; // location ID: BiblioSzuflada_3
	public const int PlacZabaw_Biblioteka = 1248; // location ID: PlacZabaw
	public const int CukierekLewituje_Biblioteka = 1249; // location ID: CukierekLewituje
	public const int BibliotekaTempItem_01_Biblioteka = 1250; // location ID: BibliotekaTempItem_01
	public const int BibliotekaTempItem_02_Biblioteka = 1251; // location ID: BibliotekaTempItem_02
	public const int BibliotekaTempItem_03_Biblioteka = 1252; // location ID: BibliotekaTempItem_03
	public const int BibliotekaTempItem_04_Biblioteka = 1253; // location ID: BibliotekaTempItem_04
	/// <summary>
	/// This is the last Biblioteka location. The block runs 1200 to 1254, and Bawialnia's block
	/// starts at 1400.
	/// </summary>
	public const int BibliotekaTempItem_05_Biblioteka = 1254; // location ID: BibliotekaTempItem_05
	  
	#endregion

	#region Room: BUDOWA (Budowa)
	  
	// time-locked (local)
	public const int BudowaRandom = 30345;
	/// <summary>
	/// Budowa's variables run 30345 to 30357, after Wieliczka (ending 30344) and before Termity
	/// (starting 30358).
	/// </summary>
	public const int ViolettNaRowerze = 30346;
	public const int BudowaWindaDostepna = 30347;
	public const int BudowaNaWindzie = 30348;
	public const int BudowaDrabinaEnter = 30349; // shows if drabina is down at the moment or not
	public const int BudowaOklaski = 30350; // if it's time to make people clap when one finishes the puzzle
	public const int BudowaWindaAktywna = 30351; // if winda is ready to be used
	/// <summary>
	/// This counter goes up and down, so it is a count rather than a flag. Its value is not limited
	/// to 0 or 1.
	/// </summary>
	public const int PilkaOdbita = 30352; // value increases for each ball in the air, decreases when it stops being in the air (occured to one of big balls of fountain)
	public const int BudowaTempVariable_01 = 30353; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int BudowaTempVariable_02 = 30354; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int BudowaTempVariable_03 = 30355; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int BudowaTempVariable_04 = 30356; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	/// <summary>
	/// This is the last Budowa variable. Termity's first variable, Bajoro_0, is 30358, directly
	/// after it.
	/// </summary>
	public const int BudowaTempVariable_05 = 30357; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time

	// Locations (global)
	public const int Budowa_Budowa = 2800; // location ID: Budowa
	public const int Sluzbista_Budowa = 2801; // location ID: Sluzbista
	public const int Kamizelka_Budowa = 2802; // location ID: Kamizelka
	public const int Kask_Budowa = 2803; // location ID: Kask
	public const int Magazynier_Budowa = 2804; // location ID: Magazynier
	public const int Kibic_Budowa = 2805; // location ID: Kibic
	/// <summary>
	/// BudowaPedal_1 is 2806, but BudowaPedal_2 is 2841. The two pedals are not consecutive, so the
	/// second cannot be found by adding 1 to the first.
	/// </summary>
	public const int BudowaPedal_1_Budowa = 2806; // location ID: BudowaPedal_1
	public const int BudowaPilka_Budowa = 2807; // location ID: BudowaPilka
	public const int BudowaKlucz_Budowa = 2808; // location ID: BudowaKlucz
	/// <summary>
	/// BudowaKorek_1 and BudowaKorek_2 are 2809 and 2810. BudowaKorki at 2844 is a separate
	/// location.
	/// </summary>
	public const int BudowaKorek_1_Budowa = 2809; // location ID: BudowaKorek_1
	public const int BudowaKorek_2_Budowa = 2810; // location ID: BudowaKorek_2
	/// <summary>
	/// Odwaznik_k_Budowa is 2810 + k for k from 1 to 3. The dragged copies Odwaznik_k_dragowany are
	/// 2845 + k (2846 to 2848), so each dragged copy is its original plus 35.
	/// </summary>
	public const int Odwaznik_1_Budowa = 2811; // location ID: Odwaznik_1
	public const int Odwaznik_2_Budowa = 2812; // location ID: Odwaznik_2
	public const int Odwaznik_3_Budowa = 2813; // location ID: Odwaznik_3
	public const int BudowaCzapka_Budowa = 2814; // location ID: BudowaCzapka
	/// <summary>
	/// BudowaRynna_1 and BudowaRynna_2 are consecutive at 2815 and 2816.
	/// </summary>
	public const int BudowaRynna_1_Budowa = 2815; // location ID: BudowaRynna_1
	public const int BudowaRynna_2_Budowa = 2816; // location ID: BudowaRynna_2
	public const int BudowaBeczka_Budowa = 2817; // location ID: BudowaBeczka
	/// <summary>
	/// KranUchwyt_k is 2818 + k for k from 0 to 9. The ten handles fill 2818 to 2827 without a gap,
	/// and BudowaUchwyty at 2845 stands apart from them.
	/// </summary>
	public const int KranUchwyt_0_Budowa = 2818; // location ID: KranUchwyt_0
	public const int KranUchwyt_1_Budowa = 2819; // location ID: KranUchwyt_1
	public const int KranUchwyt_2_Budowa = 2820; // location ID: KranUchwyt_2
	public const int KranUchwyt_3_Budowa = 2821; // location ID: KranUchwyt_3
	public const int KranUchwyt_4_Budowa = 2822; // location ID: KranUchwyt_4
	public const int KranUchwyt_5_Budowa = 2823; // location ID: KranUchwyt_5
	public const int KranUchwyt_6_Budowa = 2824; // location ID: KranUchwyt_6
	public const int KranUchwyt_7_Budowa = 2825; // location ID: KranUchwyt_7
	public const int KranUchwyt_8_Budowa = 2826; // location ID: KranUchwyt_8
	public const int KranUchwyt_9_Budowa = 2827; // location ID: KranUchwyt_9
	/// <summary>
	/// Element slots: AIR has 5 (2828 to 2832), FLORA has 5 (2833 to 2837), WATER has only 2 (2838
	/// to 2839).
	/// </summary>
	public const int BUDOWA_AIR_1_Budowa = 2828; // location ID: BUDOWA_AIR_1
	public const int BUDOWA_AIR_2_Budowa = 2829; // location ID: BUDOWA_AIR_2
	public const int BUDOWA_AIR_3_Budowa = 2830; // location ID: BUDOWA_AIR_3
	public const int BUDOWA_AIR_4_Budowa = 2831; // location ID: BUDOWA_AIR_4
	public const int BUDOWA_AIR_5_Budowa = 2832; // location ID: BUDOWA_AIR_5
	public const int BUDOWA_FLORA_1_Budowa = 2833; // location ID: BUDOWA_FLORA_1
	public const int BUDOWA_FLORA_2_Budowa = 2834; // location ID: BUDOWA_FLORA_2
	public const int BUDOWA_FLORA_3_Budowa = 2835; // location ID: BUDOWA_FLORA_3
	public const int BUDOWA_FLORA_4_Budowa = 2836; // location ID: BUDOWA_FLORA_4
	public const int BUDOWA_FLORA_5_Budowa = 2837; // location ID: BUDOWA_FLORA_5
	public const int BUDOWA_WATER_1_Budowa = 2838; // location ID: BUDOWA_WATER_1
	public const int BUDOWA_WATER_2_Budowa = 2839; // location ID: BUDOWA_WATER_2
	public const int BudowaFurtka_Budowa = 2840; // location ID: BudowaFurtka
	public const int BudowaPedal_2_Budowa = 2841; // location ID: BudowaPedal_2
	public const int BudowaZamek_Budowa = 2842; // location ID: BudowaZamek
	public const int Kapelusz_Budowa = 2843; // location ID: Kapelusz
	public const int BudowaKorki_Budowa = 2844; // location ID: BudowaKorki
	public const int BudowaUchwyty_Budowa = 2845; // location ID: BudowaUchwyty
	/// <summary>
	/// The three dragged weights follow BudowaUchwyty (2845) at 2846 to 2848.
	/// </summary>
	public const int Odwaznik_1_dragowany_Budowa = 2846; // location ID: Odwaznik_1_dragowany
	public const int Odwaznik_2_dragowany_Budowa = 2847; // location ID: Odwaznik_2_dragowany
	public const int Odwaznik_3_dragowany_Budowa = 2848; // location ID: Odwaznik_3_dragowany
	public const int BudowaWieliczka_Budowa = 2849; // location ID: BudowaWieliczka
	public const int BudowaTermity_Budowa = 2850; // location ID: BudowaTermity
	public const int BudowaSlimak_Budowa = 2851; // location ID: BudowaSlimak
	public const int BudowaDeski_Budowa = 2852; // location ID: BudowaDeski
	public const int Przebieralnia_Budowa = 2853; // location ID: Przebieralnia
	public const int BudowaWinda_Budowa = 2854; // location ID: BudowaWinda
	/// <summary>
	/// The ladder's bottom and top are consecutive at 2855 and 2856. BudowaDrabinaEnter at 30349 is
	/// the variable, not one of these locations.
	/// </summary>
	public const int BudowaDrabina_Bottom_Budowa = 2855; // location ID: BudowaDrabina_Bottom
	public const int BudowaDrabina_Top_Budowa = 2856; // location ID: BudowaDrabina_Top
	public const int BudowaPaliki_Budowa = 2857; // location ID: BudowaPaliki
	public const int BudowaBest_Budowa = 2858; // location ID: BudowaBest
	public const int BudowaRower_Budowa = 2859; // location ID: BudowaRower
	public const int BudowaWodospad_Budowa = 2860; // location ID: BudowaWodospad
	/// <summary>
	/// The two drawers are Lewo at 2861 and Prawo at 2862, in that order.
	/// </summary>
	public const int BudowaSzuflada_Lewo_Budowa = 2861; // location ID: BudowaSzuflada_Lewo
	public const int BudowaSzuflada_Prawo_Budowa = 2862; // location ID: BudowaSzuflada_Prawo
	public const int BudowaTempItem_01_Budowa = 2863; // location ID: BudowaTempItem_01
	public const int BudowaTempItem_02_Budowa = 2864; // location ID: BudowaTempItem_02
	public const int BudowaTempItem_03_Budowa = 2865; // location ID: BudowaTempItem_03
	public const int BudowaTempItem_04_Budowa = 2866; // location ID: BudowaTempItem_04
	/// <summary>
	/// This is the last Budowa location. The block runs 2800 to 2867, and Termity's block starts at
	/// 3000.
	/// </summary>
	public const int BudowaTempItem_05_Budowa = 2867; // location ID: BudowaTempItem_05

	#endregion

	#region Room: CZAJNIK (Czajnik)
	  
	// time-locked (local)
	public const int Swing = 30148; // if the ship teapot should be swinging
	/// <summary>
	/// Czajnik's variables run 30148 to 30159, directly after Poczatek's last (30147).
	/// </summary>
	public const int Korek_Pull = 30149; // if korek should be pulled to joint with water teapot
	public const int Fly_In_Bootle = 30150; // if Fly should be advised to enter bootle
	public const int Zaparzacz_Holding = 30151; // true, when the grass tea is taken, but not to the "herbata" location. And mala gazka is in hand of Violett.
	public const int Kropla_Flor = 30152;
	public const int Kropla_Swipe = 30153; // true, when the first kropla has been taken so the Gift appears at that location
	/// <summary>
	/// This is Czajnik's own ID. Wulkan uses a different ID, Cut_Blocker_Wulkan at 30293, so the
	/// two rooms never share this flag.
	/// </summary>
	public const int Cut_Blocker = 30154; // true, when Hand (which may have more than 1 cut function) has been cut off
	public const int mucha_blocker = 30155; // when true, the mucha should stay in its place. When false, one can fly the fly when swiping fingers.
	/// <summary>
	/// Czajnik has no spare variables named _01 or _02. helper_counter at 30156 comes right before
	/// CzajnikTempVariable_03.
	/// </summary>
	public const int helper_counter = 30156; // used to set "korek" into glass
	public const int CzajnikTempVariable_03 = 30157; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int CzajnikTempVariable_04 = 30158; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	/// <summary>
	/// This is the last Czajnik variable. Labirynt's first, KartkaMozna, is 30160.
	/// </summary>
	public const int CzajnikTempVariable_05 = 30159; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time

	// Locations (global)
	public const int Czajnik_Czajnik = 400; // location ID: Czajnik
	public const int Lyzka_Czajnik = 401; // location ID: Lyzka
	public const int Korek_Czajnik = 402; // location ID: Korek
	public const int Mucha_Czajnik = 403; // location ID: Mucha
	public const int Zaparzacz_Czajnik = 404; // location ID: Zaparzacz
	public const int Butelka_Czajnik = 405; // location ID: Butelka
	public const int Stairs_Czajnik_Czajnik = 406; // location ID: Stairs_Czajnik
	public const int Kropla_Czajnik = 407; // location ID: Kropla
	public const int Deska_Podloga_Czajnik = 408; // location ID: Deska_Podloga
	public const int Kartka_Czajnik_Czajnik = 409; // location ID: Kartka_Czajnik
	public const int Oko_Czajnik = 410; // location ID: Oko
	/// <summary>
	/// Schowek_k is 410 + k for k from 1 to 4, giving 411 to 414.
	/// </summary>
	public const int Schowek_1_Czajnik = 411; // location ID: Schowek_1
	public const int Schowek_2_Czajnik = 412; // location ID: Schowek_2
	public const int Schowek_3_Czajnik = 413; // location ID: Schowek_3
	public const int Schowek_4_Czajnik = 414; // location ID: Schowek_4
	/// <summary>
	/// Butelka_Szyjka (415) and ButelkaAuto (427) are separate IDs from Butelka itself at 405.
	/// </summary>
	public const int Butelka_Szyjka_Czajnik = 415; // location ID: Butelka_Szyjka
	public const int Gwizdek_Lizak_2_Czajnik = 416; // location ID: Gwizdek_Lizak_2
	public const int Czaj_Lep_Czajnik = 417; // location ID: Czaj_Lep
	/// <summary>
	/// Element slots are three of each, consecutive: AIR 418 to 420, FLORA 421 to 423, WATER 424 to
	/// 426.
	/// </summary>
	public const int CZAJ_AIR_1_Czajnik = 418; // location ID: CZAJ_AIR_1
	public const int CZAJ_AIR_2_Czajnik = 419; // location ID: CZAJ_AIR_2
	public const int CZAJ_AIR_3_Czajnik = 420; // location ID: CZAJ_AIR_3
	public const int CZAJ_FLORA_1_Czajnik = 421; // location ID: CZAJ_FLORA_1
	public const int CZAJ_FLORA_2_Czajnik = 422; // location ID: CZAJ_FLORA_2
	public const int CZAJ_FLORA_3_Czajnik = 423; // location ID: CZAJ_FLORA_3
	public const int CZAJ_WATER_1_Czajnik = 424; // location ID: CZAJ_WATER_1
	public const int CZAJ_WATER_2_Czajnik = 425; // location ID: CZAJ_WATER_2
	public const int CZAJ_WATER_3_Czajnik = 426; // location ID: CZAJ_WATER_3
	public const int ButelkaAuto_Czajnik = 427; // location ID: ButelkaAuto
	/// <summary>
	/// The spare items here are only _02 to _05 (428 to 431). 427, just before them, is
	/// ButelkaAuto.
	/// </summary>
	public const int CzajnikTempItem_02_Czajnik = 428; // location ID: CzajnikTempItem_02
	public const int CzajnikTempItem_03_Czajnik = 429; // location ID: CzajnikTempItem_03
	public const int CzajnikTempItem_04_Czajnik = 430; // location ID: CzajnikTempItem_04
	/// <summary>
	/// This is the last Czajnik location. The block runs 400 to 431, and Labirynt's block starts at
	/// 600.
	/// </summary>
	public const int CzajnikTempItem_05_Czajnik = 431; // location ID: CzajnikTempItem_05

	#endregion

	#region Room: FINAL (Final)
	  
	// time-locked (local)
	public const int FinalTempVariable_01 = 30431; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	/// <summary>
	/// Final has only spare variables: 30431 to 30435.
	/// </summary>
	public const int FinalTempVariable_02 = 30432; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int FinalTempVariable_03 = 30433; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int FinalTempVariable_04 = 30434; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	/// <summary>
	/// This is the highest variable ID in this class. Every room's run lies below it, in the same
	/// room order as the location blocks.
	/// </summary>
	public const int FinalTempVariable_05 = 30435; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time

	// Locations (global)
	public const int Final_Final = 4000; // location ID: Final
	/// <summary>
	/// Final has only spare items, at 4001 to 4005, after the room's own ID at 4000.
	/// </summary>
	public const int FinalTempItem_01_Final = 4001; // location ID: FinalTempItem_01
	public const int FinalTempItem_02_Final = 4002; // location ID: FinalTempItem_02
	public const int FinalTempItem_03_Final = 4003; // location ID: FinalTempItem_03
	public const int FinalTempItem_04_Final = 4004; // location ID: FinalTempItem_04
	/// <summary>
	/// This is the highest location ID in this class. No location reaches the variable range, which
	/// starts at 30000, so a number's size alone says which kind of ID it is.
	/// </summary>
	public const int FinalTempItem_05_Final = 4005; // location ID: FinalTempItem_05

	#endregion

	#region Room: GLOBALS (Globals)
	  
	// time-locked (local)
	public const int CurrentLocation = 30000; // represents location which you're currently at
	/// <summary>
	/// Globals take the lowest variable IDs, 30000 to 30131. Every room's variables start above
	/// them.
	/// </summary>
	public const int PreviousLocation = 30001; // represents location from which you just came
	public const int CurrentHero = 30002; // represents hero currently played
	public const int ActiveWalkMesh = 30003;
	/// <summary>
	/// The three element triples in Globals keep one order, Flora, Water, Air: power 30004 to
	/// 30006, HasXPower 30008 to 30010, HasXMedalion 30011 to 30013. The global ball locations
	/// FloraBall, WaterBall and AirBall at 1 to 3 follow the same order.
	/// </summary>
	public const int FloraPower = 30004; // represents how much power of this element Shrek has at the moment
	public const int WaterPower = 30005; // represents how much power of this element Shrek has at the moment
	public const int AirPower = 30006; // represents how much power of this element Shrek has at the moment
	public const int HasMedialion = 30007; // if Shrek got "Medialion" (or wears one) in Adventure module
	public const int HasFloraPower = 30008; // if Shrek got Flora Power in Adventure module
	public const int HasWaterPower = 30009; // if Shrek got Water Power in Adventure module
	public const int HasAirPower = 30010; // if Shrek got Air Power in Adventure module
	/// <summary>
	/// Each medallion flag is its HasXPower flag plus 3. For example, HasFloraPower is 30008 and
	/// HasFloraMedalion is 30011.
	/// </summary>
	public const int HasFloraMedalion = 30011;
	public const int HasWaterMedalion = 30012;
	public const int HasAirMedalion = 30013;
	/// <summary>
	/// Inside this class the bare name Random means this constant and hides UnityEngine.Random,
	/// which the file imports. Code elsewhere reaches it as AdventureVariables.Random.
	/// </summary>
	public const int Random = 30014; // Used for random choice in scripts
	public const int EnterState = 30015;
	public const int SoundVolume = 30016; // The volume of Sounds 
	public const int MusicVolume = 30017; // The volume of Music 
	public const int AlwaysRun = 30018;
	/// <summary>
	/// This is the global Area at 30019. Area_1 (30219), Area_2 (30221), Rasputin_Area_1 and
	/// TermityArea_1 are separate per-room IDs.
	/// </summary>
	public const int Area = 30019;
	public const int InventoryItem = 30020;
	public const int ViolettLook = 30021;
	public const int ile_zbitych = 30022;
	public const int location_level = 30023;
	public const int temporary = 30024;
	public const int ViolettLayer = 30025;
	/// <summary>
	/// This entry carries a Budowa name but is a global variable at 30026, outside Budowa's own run
	/// of 30345 to 30357.
	/// </summary>
	public const int Modnisia_Budowa = 30026; // Budowa modnisia position: 0 - turbo clash, 1 - top, 2 - bot
	/// <summary>
	/// The four Kuty completion states are consecutive at 30027 to 30030 and share the 0 to 3 scale
	/// given on each line.
	/// </summary>
	public const int Kuty_Szuflady = 30027; // Szuflady adventure completion state: 0 - orangeish stone, 1 - should start tutorial, 2 - okay to swipe you can get lollipop, 3 - finished
	public const int Kuty_RuryTermity = 30028; // Rury adventure completion state: 0 - orangeish stone, 1 - should start tutorial, 2 - okay to swipe you can get lollipop, 3 - finished
	public const int Kuty_RuryBudowa = 30029; // Budowa adventure completion state: 0 - orangeish stone, 1 - should start tutorial, 2 - okay to swipe you can get lollipop, 3 - finished
	public const int Kuty_Ukladanka = 30030; // Stalagnat adventure completion state: 0 - orangeish stone, 1 - should start tutorial, 2 - okay to swipe you can get lollipop, 3 - finished
	public const int Modnisia = 30031; // shows if you got it to adventure or not 0 - NO COIN, 1 - COIN IN HAND, 2 - SHOW COIN
	public const int IsPowerTutorial = 30032;
	/// <summary>
	/// The three general hint entries, 30033 to 30035, sit directly before the per-room hint
	/// entries.
	/// </summary>
	public const int Bonus_Hints_Given = 30033;
	public const int Hints_To_Use = 30034;
	public const int Hints_Level = 30035;
	/// <summary>
	/// Per-room hint entries run from here to Final_Hints, 30036 to 30054: nineteen IDs. Wieliczka
	/// has none, and Wieza (30052) comes before Rury (30053). This is unlike the location blocks,
	/// where Rury (3600) precedes Wieza (3800). A hint ID therefore cannot be worked out from a
	/// room's position in the location order.
	/// </summary>
	public const int Poczatek_Hints = 30036;
	public const int Czajnik_Hints = 30037;
	public const int Labirynt_Hints = 30038;
	public const int Kuchnia_Hints = 30039;
	public const int Lazienka_Hints = 30040;
	public const int Biblioteka_Hints = 30041;
	public const int Bawialnia_Hints = 30042;
	public const int Zegar_Hints = 30043;
	public const int Rasputin_Hints = 30044;
	public const int Ogrod_Hints = 30045;
	public const int Wulkan_Hints = 30046;
	public const int Wyspa_Hints = 30047;
	public const int Budowa_Hints = 30048;
	public const int Termity_Hints = 30049;
	public const int Slimaki_Hints = 30050;
	public const int Stalagnat_Hints = 30051;
	public const int Wieza_Hints = 30052;
	public const int Rury_Hints = 30053;
	public const int Final_Hints = 30054;
	/// <summary>
	/// The spare globals start at 23, and TempVariableN is 30032 + N. For example, TempVariable23
	/// is 30055 and TempVariable99 is 30131.
	/// </summary>
	public const int TempVariable23 = 30055;
	public const int TempVariable24 = 30056;
	public const int TempVariable25 = 30057;
	public const int TempVariable26 = 30058;
	public const int TempVariable27 = 30059;
	public const int TempVariable28 = 30060;
	public const int TempVariable29 = 30061;
	public const int TempVariable30 = 30062;
	public const int TempVariable31 = 30063;
	public const int TempVariable32 = 30064;
	public const int TempVariable33 = 30065;
	public const int TempVariable34 = 30066;
	public const int TempVariable35 = 30067;
	public const int TempVariable36 = 30068;
	public const int TempVariable37 = 30069;
	public const int TempVariable38 = 30070;
	public const int TempVariable39 = 30071;
	public const int TempVariable40 = 30072;
	public const int TempVariable41 = 30073;
	public const int TempVariable42 = 30074;
	public const int TempVariable43 = 30075;
	public const int TempVariable44 = 30076;
	public const int TempVariable45 = 30077;
	public const int TempVariable46 = 30078;
	public const int TempVariable47 = 30079;
	public const int TempVariable48 = 30080;
	public const int TempVariable49 = 30081;
	public const int TempVariable50 = 30082;
	public const int TempVariable51 = 30083;
	public const int TempVariable52 = 30084;
	public const int TempVariable53 = 30085;
	public const int TempVariable54 = 30086;
	public const int TempVariable55 = 30087;
	public const int TempVariable56 = 30088;
	public const int TempVariable57 = 30089;
	public const int TempVariable58 = 30090;
	public const int TempVariable59 = 30091;
	public const int TempVariable60 = 30092;
	public const int TempVariable61 = 30093;
	public const int TempVariable62 = 30094;
	public const int TempVariable63 = 30095;
	public const int TempVariable64 = 30096;
	public const int TempVariable65 = 30097;
	public const int TempVariable66 = 30098;
	public const int TempVariable67 = 30099;
	public const int TempVariable68 = 30100;
	public const int TempVariable69 = 30101;
	public const int TempVariable70 = 30102;
	public const int TempVariable71 = 30103;
	public const int TempVariable72 = 30104;
	public const int TempVariable73 = 30105;
	public const int TempVariable74 = 30106;
	public const int TempVariable75 = 30107;
	public const int TempVariable76 = 30108;
	public const int TempVariable77 = 30109;
	public const int TempVariable78 = 30110;
	public const int TempVariable79 = 30111;
	public const int TempVariable80 = 30112;
	public const int TempVariable81 = 30113;
	public const int TempVariable82 = 30114;
	public const int TempVariable83 = 30115;
	public const int TempVariable84 = 30116;
	public const int TempVariable85 = 30117;
	public const int TempVariable86 = 30118;
	public const int TempVariable87 = 30119;
	public const int TempVariable88 = 30120;
	public const int TempVariable89 = 30121;
	public const int TempVariable90 = 30122;
	public const int TempVariable91 = 30123;
	public const int TempVariable92 = 30124;
	public const int TempVariable93 = 30125;
	public const int TempVariable94 = 30126;
	public const int TempVariable95 = 30127;
	public const int TempVariable96 = 30128;
	public const int TempVariable97 = 30129;
	public const int TempVariable98 = 30130;
	/// <summary>
	/// This is the last global variable before the Violett variables. 30131 is TempVariable99.
	/// </summary>
	public const int TempVariable99 = 30131;
	
	// Violetts always have ID 0
	public const int Violett_Globals = 0; // location ID: Violett
	/// <summary>
	/// These three are variable IDs, not locations, even though they sit among the location IDs.
	/// They take 30132 to 30134, right after TempVariable99 (30131) and right before Poczatek_State
	/// (30135).
	/// </summary>
	public const int Violett_czy_chodzi = 30132;
	public const int Violett_czy_lazi = 30133;
	public const int Violett_gdzie_lazi = 30134;

	// Locations (global)
	public const int FloraBall_Globals = 1; // location ID: FloraBall
	public const int WaterBall_Globals = 2; // location ID: WaterBall
	public const int AirBall_Globals = 3; // location ID: AirBall
	/// <summary>
	/// For TempItem01 to TempItem50, the value is the number in the name plus 3. For example,
	/// TempItem01 is 4 and TempItem50 is 53.
	/// </summary>
	public const int TempItem01_Globals = 4; // location ID: TempItem01
	public const int TempItem02_Globals = 5; // location ID: TempItem02
	public const int TempItem03_Globals = 6; // location ID: TempItem03
	public const int TempItem04_Globals = 7; // location ID: TempItem04
	public const int TempItem05_Globals = 8; // location ID: TempItem05
	public const int TempItem06_Globals = 9; // location ID: TempItem06
	public const int TempItem07_Globals = 10; // location ID: TempItem07
	public const int TempItem08_Globals = 11; // location ID: TempItem08
	public const int TempItem09_Globals = 12; // location ID: TempItem09
	public const int TempItem10_Globals = 13; // location ID: TempItem10
	public const int TempItem11_Globals = 14; // location ID: TempItem11
	public const int TempItem12_Globals = 15; // location ID: TempItem12
	public const int TempItem13_Globals = 16; // location ID: TempItem13
	public const int TempItem14_Globals = 17; // location ID: TempItem14
	public const int TempItem15_Globals = 18; // location ID: TempItem15
	public const int TempItem16_Globals = 19; // location ID: TempItem16
	public const int TempItem17_Globals = 20; // location ID: TempItem17
	public const int TempItem18_Globals = 21; // location ID: TempItem18
	public const int TempItem19_Globals = 22; // location ID: TempItem19
	public const int TempItem20_Globals = 23; // location ID: TempItem20
	public const int TempItem21_Globals = 24; // location ID: TempItem21
	public const int TempItem22_Globals = 25; // location ID: TempItem22
	public const int TempItem23_Globals = 26; // location ID: TempItem23
	public const int TempItem24_Globals = 27; // location ID: TempItem24
	public const int TempItem25_Globals = 28; // location ID: TempItem25
	public const int TempItem26_Globals = 29; // location ID: TempItem26
	public const int TempItem27_Globals = 30; // location ID: TempItem27
	public const int TempItem28_Globals = 31; // location ID: TempItem28
	public const int TempItem29_Globals = 32; // location ID: TempItem29
	public const int TempItem30_Globals = 33; // location ID: TempItem30
	public const int TempItem31_Globals = 34; // location ID: TempItem31
	public const int TempItem32_Globals = 35; // location ID: TempItem32
	public const int TempItem33_Globals = 36; // location ID: TempItem33
	public const int TempItem34_Globals = 37; // location ID: TempItem34
	public const int TempItem35_Globals = 38; // location ID: TempItem35
	public const int TempItem36_Globals = 39; // location ID: TempItem36
	public const int TempItem37_Globals = 40; // location ID: TempItem37
	public const int TempItem38_Globals = 41; // location ID: TempItem38
	public const int TempItem39_Globals = 42; // location ID: TempItem39
	public const int TempItem40_Globals = 43; // location ID: TempItem40
	public const int TempItem41_Globals = 44; // location ID: TempItem41
	public const int TempItem42_Globals = 45; // location ID: TempItem42
	public const int TempItem43_Globals = 46; // location ID: TempItem43
	public const int TempItem44_Globals = 47; // location ID: TempItem44
	public const int TempItem45_Globals = 48; // location ID: TempItem45
	public const int TempItem46_Globals = 49; // location ID: TempItem46
	public const int TempItem47_Globals = 50; // location ID: TempItem47
	public const int TempItem48_Globals = 51; // location ID: TempItem48
	public const int TempItem49_Globals = 52; // location ID: TempItem49
	public const int TempItem50_Globals = 53; // location ID: TempItem50
	/// <summary>
	/// The names jump from 50 to 61, but the values do not. TempItem61 is 54, right after
	/// TempItem50's 53. From here on, TempItemNN is NN − 7; for example, TempItem99 is 92.
	/// </summary>
	public const int TempItem61_Globals = 54; // location ID: TempItem61
	public const int TempItem62_Globals = 55; // location ID: TempItem62
	public const int TempItem63_Globals = 56; // location ID: TempItem63
	public const int TempItem64_Globals = 57; // location ID: TempItem64
	public const int TempItem65_Globals = 58; // location ID: TempItem65
	public const int TempItem66_Globals = 59; // location ID: TempItem66
	public const int TempItem67_Globals = 60; // location ID: TempItem67
	public const int TempItem68_Globals = 61; // location ID: TempItem68
	public const int TempItem69_Globals = 62; // location ID: TempItem69
	public const int TempItem70_Globals = 63; // location ID: TempItem70
	public const int TempItem71_Globals = 64; // location ID: TempItem71
	public const int TempItem72_Globals = 65; // location ID: TempItem72
	public const int TempItem73_Globals = 66; // location ID: TempItem73
	public const int TempItem74_Globals = 67; // location ID: TempItem74
	public const int TempItem75_Globals = 68; // location ID: TempItem75
	public const int TempItem76_Globals = 69; // location ID: TempItem76
	public const int TempItem77_Globals = 70; // location ID: TempItem77
	public const int TempItem78_Globals = 71; // location ID: TempItem78
	public const int TempItem79_Globals = 72; // location ID: TempItem79
	public const int TempItem80_Globals = 73; // location ID: TempItem80
	public const int TempItem81_Globals = 74; // location ID: TempItem81
	public const int TempItem82_Globals = 75; // location ID: TempItem82
	public const int TempItem83_Globals = 76; // location ID: TempItem83
	public const int TempItem84_Globals = 77; // location ID: TempItem84
	public const int TempItem85_Globals = 78; // location ID: TempItem85
	public const int TempItem86_Globals = 79; // location ID: TempItem86
	public const int TempItem87_Globals = 80; // location ID: TempItem87
	public const int TempItem88_Globals = 81; // location ID: TempItem88
	public const int TempItem89_Globals = 82; // location ID: TempItem89
	public const int TempItem90_Globals = 83; // location ID: TempItem90
	public const int TempItem91_Globals = 84; // location ID: TempItem91
	public const int TempItem92_Globals = 85; // location ID: TempItem92
	public const int TempItem93_Globals = 86; // location ID: TempItem93
	public const int TempItem94_Globals = 87; // location ID: TempItem94
	public const int TempItem95_Globals = 88; // location ID: TempItem95
	public const int TempItem96_Globals = 89; // location ID: TempItem96
	public const int TempItem97_Globals = 90; // location ID: TempItem97
	public const int TempItem98_Globals = 91; // location ID: TempItem98
	/// <summary>
	/// This is the last global location at 92. The next location ID in this class is
	/// Poczatek_Poczatek at 200.
	/// </summary>
	public const int TempItem99_Globals = 92; // location ID: TempItem99

	#endregion

	#region Room: KUCHNIA (Kuchnia)
	  
	// time-locked (local)
	public const int Ile_Wylacznikow = 30166;
	/// <summary>
	/// Kuchnia's variables run 30166 to 30201, directly after Labirynt's last (30165). This is the
	/// longest room run.
	/// </summary>
	public const int SzufladaSwipe = 30167;
	/// <summary>
	/// LinaCutOff (30169) and Lina_IsCutOff (30201) are two different IDs. Writing one does not
	/// change the other.
	/// </summary>
	public const int NozSwipe = 30168; // 0: not cut off, 1: cut off, 2: just has been cut off
	public const int LinaCutOff = 30169; // shows if the rope was cut off (from being not cut off)
	public const int KlinWyciagniety = 30170;
	public const int KlinSwipe = 30171;
	public const int KurekOtwarty = 30172; // if the tap is opened (left hand)
	public const int WentylatorOtwarty = 30173; // if the fan is in the window (fan hand)
	public const int GasienicTalk = 30174;
	public const int SygnetTaken = 30175;
	public const int IleSzuflad = 30176;
	public const int KuchniaRandom = 30177;
	public const int PajakLina = 30178;
	public const int IleSygnetow = 30179;
	public const int GasienicaFirst = 30180; // true, when thr first gift is taken, and indicate to take the second one.
	public const int SchodyDirection = 30181;
	public const int KuchniaViolettPozycja = 30182;
	public const int GasienicaSiedzi = 30183;
	public const int SzufladyGrane = 30184;
	public const int CzosnekIle = 30185;
	public const int KuchniaSchodyDirection = 30186;
	public const int KuchniaShadowQueue = 30187;
	/// <summary>
	/// Przybory_k is 30187 + k for k from 1 to 7, giving 30188 to 30194.
	/// </summary>
	public const int Przybory_1 = 30188;
	public const int Przybory_2 = 30189;
	public const int Przybory_3 = 30190;
	public const int Przybory_4 = 30191;
	public const int Przybory_5 = 30192;
	public const int Przybory_6 = 30193;
	public const int Przybory_7 = 30194;
	public const int KuchniaKurekKrecenie = 30195;
	public const int ChceSygnety = 30196;
	public const int KurekPosition = 30197; // 0: default, 1: dragged left, 2: used with hand
	public const int Kurek_2_poz1 = 30198; // 0: closed, 1: open
	public const int Kurek_2_poz2 = 30199; // 0: closed, 1: open
	/// <summary>
	/// This is the only spare Kuchnia variable, at 30200. The slots 30195 to 30199 before it all
	/// carry names.
	/// </summary>
	public const int KuchniaTempVariable_05 = 30200; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time

	// Locations (global)
	public const int Kuchnia_Kuchnia = 800; // location ID: Kuchnia
	public const int Gasienic_Kuchnia = 801; // location ID: Gasienic
	public const int Zatyczka_Kuchnia = 802; // location ID: Zatyczka
	public const int Kurek_Kuchnia = 803; // location ID: Kurek
	public const int KuchniaNoz_Kuchnia = 804; // location ID: KuchniaNoz
	public const int Wentylator_Kuchnia = 805; // location ID: Wentylator
	/// <summary>
	/// Wlacznik_k is 805 + k for k from 1 to 4, giving 806 to 809.
	/// </summary>
	public const int Wlacznik_1_Kuchnia = 806; // location ID: Wlacznik_1
	public const int Wlacznik_2_Kuchnia = 807; // location ID: Wlacznik_2
	public const int Wlacznik_3_Kuchnia = 808; // location ID: Wlacznik_3
	public const int Wlacznik_4_Kuchnia = 809; // location ID: Wlacznik_4
	public const int Kapec_Kuchnia = 810; // location ID: Kapec
	/// <summary>
	/// Zawor_1 and Zawor_2 are consecutive at 811 and 812.
	/// </summary>
	public const int Zawor_1_Kuchnia = 811; // location ID: Zawor_1
	public const int Zawor_2_Kuchnia = 812; // location ID: Zawor_2
	public const int Wyjscie_Ogrod_Kuchnia = 813; // location ID: Wyjscie_Ogrod
	public const int Wyjscie_Podziemia_Kuchnia = 814; // location ID: Wyjscie_Podziemia
	/// <summary>
	/// Szuflada_k is 814 + k for k from 1 to 10, giving 815 to 824. KuchniaSzuflada at 873 is a
	/// separate ID.
	/// </summary>
	public const int Szuflada_1_Kuchnia = 815; // location ID: Szuflada_1
	public const int Szuflada_2_Kuchnia = 816; // location ID: Szuflada_2
	public const int Szuflada_3_Kuchnia = 817; // location ID: Szuflada_3
	public const int Szuflada_4_Kuchnia = 818; // location ID: Szuflada_4
	public const int Szuflada_5_Kuchnia = 819; // location ID: Szuflada_5
	public const int Szuflada_6_Kuchnia = 820; // location ID: Szuflada_6
	public const int Szuflada_7_Kuchnia = 821; // location ID: Szuflada_7
	public const int Szuflada_8_Kuchnia = 822; // location ID: Szuflada_8
	public const int Szuflada_9_Kuchnia = 823; // location ID: Szuflada_9
	public const int Szuflada_10_Kuchnia = 824; // location ID: Szuflada_10
	public const int Lina_Kuchnia = 825; // location ID: Lina
	/// <summary>
	/// Although this entry is listed among the Kuchnia locations, its value continues the variable
	/// run. 30200 is KuchniaTempVariable_05, and 30202 begins Lazienka's variables, so this ID
	/// belongs to the variable range, not to the 800 block.
	/// </summary>
	public const int Lina_IsCutOff = 30201;
	public const int SchodyKuchnia_Kuchnia = 826; // location ID: SchodyKuchnia
	public const int KuchniaKlin_Kuchnia = 827; // location ID: KuchniaKlin
	public const int Truskawka_Kuchnia = 828; // location ID: Truskawka
	public const int Kredki_Kuchnia = 829; // location ID: Kredki
	public const int DrzewoKuchnia_Kuchnia = 830; // location ID: DrzewoKuchnia
	/// <summary>
	/// Element slots: AIR has 3 (831 to 833), FLORA has 5 (834 to 838), WATER has 4 (839 to 842).
	/// </summary>
	public const int KUCHNIA_AIR_1_Kuchnia = 831; // location ID: KUCHNIA_AIR_1
	public const int KUCHNIA_AIR_2_Kuchnia = 832; // location ID: KUCHNIA_AIR_2
	public const int KUCHNIA_AIR_3_Kuchnia = 833; // location ID: KUCHNIA_AIR_3
	public const int KUCHNIA_FLORA_1_Kuchnia = 834; // location ID: KUCHNIA_FLORA_1
	public const int KUCHNIA_FLORA_2_Kuchnia = 835; // location ID: KUCHNIA_FLORA_2
	public const int KUCHNIA_FLORA_3_Kuchnia = 836; // location ID: KUCHNIA_FLORA_3
	public const int KUCHNIA_FLORA_4_Kuchnia = 837; // location ID: KUCHNIA_FLORA_4
	public const int KUCHNIA_FLORA_5_Kuchnia = 838; // location ID: KUCHNIA_FLORA_5
	public const int KUCHNIA_WATER_1_Kuchnia = 839; // location ID: KUCHNIA_WATER_1
	public const int KUCHNIA_WATER_2_Kuchnia = 840; // location ID: KUCHNIA_WATER_2
	public const int KUCHNIA_WATER_3_Kuchnia = 841; // location ID: KUCHNIA_WATER_3
	public const int KUCHNIA_WATER_4_Kuchnia = 842; // location ID: KUCHNIA_WATER_4
	public const int FurtkaDrzewo_Kuchnia = 843; // location ID: FurtkaDrzewo
	public const int KuchniaSygnet_Kuchnia = 844; // location ID: KuchniaSygnet
	public const int KuchniaBest_Kuchnia = 845; // location ID: KuchniaBest
	public const int KuchniaStrumien_Kuchnia = 846; // location ID: KuchniaStrumien
	/// <summary>
	/// Kurek_2 is 847, separate from Kurek at 803. Its open/closed variables Kurek_2_poz1 and
	/// Kurek_2_poz2 are 30198 and 30199.
	/// </summary>
	public const int Kurek_2_Kuchnia = 847; // location ID: Kurek_2
	public const int Klosz_Kuchnia = 848; // location ID: Klosz
	public const int KuchniaJagody_Kuchnia = 849; // location ID: KuchniaJagody
	public const int KuchniaKlucz_Kuchnia = 850; // location ID: KuchniaKlucz
	/// <summary>
	/// Wiszace_k is 850 + k for k from 1 to 6, giving 851 to 856.
	/// </summary>
	public const int Wiszace_1_Kuchnia = 851; // location ID: Wiszace_1
	public const int Wiszace_2_Kuchnia = 852; // location ID: Wiszace_2
	public const int Wiszace_3_Kuchnia = 853; // location ID: Wiszace_3
	public const int Wiszace_4_Kuchnia = 854; // location ID: Wiszace_4
	public const int Wiszace_5_Kuchnia = 855; // location ID: Wiszace_5
	public const int Wiszace_6_Kuchnia = 856; // location ID: Wiszace_6
	public const int KuchniaWoda_Kuchnia = 857; // location ID: KuchniaWoda
	public const int Pajak_Kuchnia = 858; // location ID: Pajak
	public const int Kuchnia_Zegar_Kuchnia = 859; // location ID: Kuchnia_Zegar
	public const int Kuchnia_Labirynt_Kuchnia = 860; // location ID: Kuchnia_Labirynt
	/// <summary>
	/// KuchniaWajcha_k is 860 + k for k from 1 to 3, giving 861 to 863.
	/// </summary>
	public const int KuchniaWajcha_1_Kuchnia = 861; // location ID: KuchniaWajcha_1
	public const int KuchniaWajcha_2_Kuchnia = 862; // location ID: KuchniaWajcha_2
	public const int KuchniaWajcha_3_Kuchnia = 863; // location ID: KuchniaWajcha_3
	public const int KuchniaDrabina_Kuchnia = 864; // location ID: KuchniaDrabina
	public const int KuchniaOknoTarget_Kuchnia = 865; // location ID: KuchniaOknoTarget
	public const int KuchniaSamowar_Kuchnia = 866; // location ID: KuchniaSamowar
	public const int KuchniaKlapa_Kuchnia = 867; // location ID: KuchniaKlapa
	public const int KuchniaDziura_Kuchnia = 868; // location ID: KuchniaDziura
	public const int KuchniaExitPodloga_Kuchnia = 869; // location ID: KuchniaExitPodloga
	public const int KuchniaExitDziura_Kuchnia = 870; // location ID: KuchniaExitDziura
	public const int KuchniaGuzik_Kuchnia = 871; // location ID: KuchniaGuzik
	public const int KuchniaDzbanek_Kuchnia = 872; // location ID: KuchniaDzbanek
	public const int KuchniaSzuflada_Kuchnia = 873; // location ID: KuchniaSzuflada
	public const int KuchniaTempItem_01_Kuchnia = 874; // location ID: KuchniaTempItem_01
	public const int KuchniaTempItem_02_Kuchnia = 875; // location ID: KuchniaTempItem_02
	public const int KuchniaTempItem_03_Kuchnia = 876; // location ID: KuchniaTempItem_03
	public const int KuchniaTempItem_04_Kuchnia = 877; // location ID: KuchniaTempItem_04
	/// <summary>
	/// This is the last Kuchnia location. The block runs 800 to 878, and Lazienka's block starts at
	/// 1000.
	/// </summary>
	public const int KuchniaTempItem_05_Kuchnia = 878; // location ID: KuchniaTempItem_05

	#endregion

	#region Room: LABIRYNT (Labirynt)
	  
	// time-locked (local)
	public const int KartkaMozna = 30160;
	/// <summary>
	/// Labirynt has one named variable, KartkaMozna at 30160, followed by five spares at 30161 to
	/// 30165.
	/// </summary>
	public const int LabiryntTempVariable_01 = 30161; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int LabiryntTempVariable_02 = 30162; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int LabiryntTempVariable_03 = 30163; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int LabiryntTempVariable_04 = 30164; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	/// <summary>
	/// This is the last Labirynt variable. Kuchnia's first, Ile_Wylacznikow, is 30166.
	/// </summary>
	public const int LabiryntTempVariable_05 = 30165; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time

	// Locations (global)
	public const int Labirynt_Labirynt = 600; // location ID: Labirynt
	/// <summary>
	/// The lettered doors come in pairs, X0 then X1, in the letter order A, B, C, D, F, U, R, Z, J.
	/// Each X0 is odd and its X1 is X0 + 1: DoorA0 is 601 and DoorA1 is 602, up to DoorJ0 at 617
	/// and DoorJ1 at 618.
	/// </summary>
	public const int DoorA0_Labirynt = 601; // location ID: DoorA0
	public const int DoorA1_Labirynt = 602; // location ID: DoorA1
	public const int DoorB0_Labirynt = 603; // location ID: DoorB0
	public const int DoorB1_Labirynt = 604; // location ID: DoorB1
	public const int DoorC0_Labirynt = 605; // location ID: DoorC0
	public const int DoorC1_Labirynt = 606; // location ID: DoorC1
	public const int DoorD0_Labirynt = 607; // location ID: DoorD0
	public const int DoorD1_Labirynt = 608; // location ID: DoorD1
	public const int DoorF0_Labirynt = 609; // location ID: DoorF0
	public const int DoorF1_Labirynt = 610; // location ID: DoorF1
	public const int DoorU0_Labirynt = 611; // location ID: DoorU0
	public const int DoorU1_Labirynt = 612; // location ID: DoorU1
	public const int DoorR0_Labirynt = 613; // location ID: DoorR0
	public const int DoorR1_Labirynt = 614; // location ID: DoorR1
	public const int DoorZ0_Labirynt = 615; // location ID: DoorZ0
	public const int DoorZ1_Labirynt = 616; // location ID: DoorZ1
	public const int DoorJ0_Labirynt = 617; // location ID: DoorJ0
	public const int DoorJ1_Labirynt = 618; // location ID: DoorJ1
	/// <summary>
	/// The numbered doors are consecutive at 619 to 623, but their names skip 03. Door04 is 620,
	/// not 621, so the number in the name is not a fixed offset.
	/// </summary>
	public const int Door02_Labirynt = 619; // location ID: Door02
	public const int Door04_Labirynt = 620; // location ID: Door04
	public const int Door05_Labirynt = 621; // location ID: Door05
	public const int Door06_Labirynt = 622; // location ID: Door06
	public const int Door07_Labirynt = 623; // location ID: Door07
	/// <summary>
	/// Element slots are three of each: AIR 624 to 626, FLORA 627 to 629, WATER 630 to 632.
	/// </summary>
	public const int LABIRYNT_AIR_1_Labirynt = 624; // location ID: LABIRYNT_AIR_1
	public const int LABIRYNT_AIR_2_Labirynt = 625; // location ID: LABIRYNT_AIR_2
	public const int LABIRYNT_AIR_3_Labirynt = 626; // location ID: LABIRYNT_AIR_3
	public const int LABIRYNT_FLORA_1_Labirynt = 627; // location ID: LABIRYNT_FLORA_1
	public const int LABIRYNT_FLORA_2_Labirynt = 628; // location ID: LABIRYNT_FLORA_2
	public const int LABIRYNT_FLORA_3_Labirynt = 629; // location ID: LABIRYNT_FLORA_3
	public const int LABIRYNT_WATER_1_Labirynt = 630; // location ID: LABIRYNT_WATER_1
	public const int LABIRYNT_WATER_2_Labirynt = 631; // location ID: LABIRYNT_WATER_2
	public const int LABIRYNT_WATER_3_Labirynt = 632; // location ID: LABIRYNT_WATER_3
	/// <summary>
	/// Safe_k is 632 + k for k from 1 to 8, giving 633 to 640.
	/// </summary>
	public const int Safe1_Labirynt = 633; // location ID: Safe1
	public const int Safe2_Labirynt = 634; // location ID: Safe2
	public const int Safe3_Labirynt = 635; // location ID: Safe3
	public const int Safe4_Labirynt = 636; // location ID: Safe4
	public const int Safe5_Labirynt = 637; // location ID: Safe5
	public const int Safe6_Labirynt = 638; // location ID: Safe6
	public const int Safe7_Labirynt = 639; // location ID: Safe7
	public const int Safe8_Labirynt = 640; // location ID: Safe8
	public const int KartkaLabirynt_Labirynt = 641; // location ID: KartkaLabirynt
	public const int Sygnet2_Labirynt = 642; // location ID: Sygnet2
	public const int LabiryntTempItem_01_Labirynt = 643; // location ID: LabiryntTempItem_01
	public const int LabiryntTempItem_02_Labirynt = 644; // location ID: LabiryntTempItem_02
	public const int LabiryntTempItem_03_Labirynt = 645; // location ID: LabiryntTempItem_03
	public const int LabiryntTempItem_04_Labirynt = 646; // location ID: LabiryntTempItem_04
	/// <summary>
	/// This is the last Labirynt location. The block runs 600 to 647, and Kuchnia's block starts at
	/// 800.
	/// </summary>
	public const int LabiryntTempItem_05_Labirynt = 647; // location ID: LabiryntTempItem_05

	#endregion

	#region Room: LAZIENKA (Lazienka)
	  
	// time-locked (local)
	public const int Kurs_Tratwy = 30202; // how the "tratwa" floats: 0 - Violett wants to get to the lollipop but is too heavy to move it, 1 - floats towards the dragon, 2 - floats towards Violett
	/// <summary>
	/// Lazienka's five spare variables are 30203 to 30207, after its one named variable Kurs_Tratwy
	/// at 30202.
	/// </summary>
	public const int LazienkaTempVariable_01 = 30203; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int LazienkaTempVariable_02 = 30204; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int LazienkaTempVariable_03 = 30205; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int LazienkaTempVariable_04 = 30206; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	/// <summary>
	/// This is the last Lazienka variable. Biblioteka's first, TeczaActive, is 30208.
	/// </summary>
	public const int LazienkaTempVariable_05 = 30207; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time

	// Locations (global)
	public const int Lazienka_Lazienka = 1000; // location ID: Lazienka
	public const int Rekin_Lazienka = 1001; // location ID: Rekin
	public const int exit1_Lazienka = 1002; // location ID: exit1
	public const int exit2_Lazienka = 1003; // location ID: exit2
	public const int Hak_Lazienka = 1004; // location ID: Hak
	public const int Szczotka_Lazienka = 1005; // location ID: Szczotka
	public const int KurekKran_Lazienka = 1006; // location ID: KurekKran
	public const int Umywalka_Lazienka = 1007; // location ID: Umywalka
	public const int Flet_Lazienka = 1008; // location ID: Flet
	/// <summary>
	/// Sznur_kosz, Sznur_kot and Sznur_mysz are consecutive at 1009 to 1011. Sznur_ptaszek is 1020,
	/// not 1012, because Przendza takes 1012.
	/// </summary>
	public const int Sznur_kosz_Lazienka = 1009; // location ID: Sznur_kosz
	public const int Sznur_kot_Lazienka = 1010; // location ID: Sznur_kot
	public const int Sznur_mysz_Lazienka = 1011; // location ID: Sznur_mysz
	public const int Przendza_Lazienka = 1012; // location ID: Przendza
	public const int Tratwa_Lazienka = 1013; // location ID: Tratwa
	public const int Szczotka_hand_Lazienka = 1014; // location ID: Szczotka_hand
	public const int Tratwa_Builder_Lazienka = 1015; // location ID: Tratwa_Builder
	public const int Kartka_laz_Lazienka = 1016; // location ID: Kartka_laz
	public const int Drabina_Mydlo_Lazienka = 1017; // location ID: Drabina_Mydlo
	public const int AMULET_WATER_Lazienka = 1018; // location ID: AMULET_WATER
	public const int Nutka_Lazienka = 1019; // location ID: Nutka
	public const int Sznur_ptaszek_Lazienka = 1020; // location ID: Sznur_ptaszek
	/// <summary>
	/// The two power slots are consecutive at 1021 and 1022.
	/// </summary>
	public const int Power_Slot_1_Lazienka = 1021; // location ID: Power_Slot_1
	public const int Power_Slot_2_Lazienka = 1022; // location ID: Power_Slot_2
	public const int Swim_Sequence_Lazienka = 1023; // location ID: Swim_Sequence
	public const int Gwizdek_Lizak_1_Lazienka = 1024; // location ID: Gwizdek_Lizak_1
	/// <summary>
	/// Element slots are three of each: AIR 1025 to 1027, FLORA 1028 to 1030, WATER 1031 to 1033.
	/// </summary>
	public const int LAZI_AIR_1_Lazienka = 1025; // location ID: LAZI_AIR_1
	public const int LAZI_AIR_2_Lazienka = 1026; // location ID: LAZI_AIR_2
	public const int LAZI_AIR_3_Lazienka = 1027; // location ID: LAZI_AIR_3
	public const int LAZI_FLORA_1_Lazienka = 1028; // location ID: LAZI_FLORA_1
	public const int LAZI_FLORA_2_Lazienka = 1029; // location ID: LAZI_FLORA_2
	public const int LAZI_FLORA_3_Lazienka = 1030; // location ID: LAZI_FLORA_3
	public const int LAZI_WATER_1_Lazienka = 1031; // location ID: LAZI_WATER_1
	public const int LAZI_WATER_2_Lazienka = 1032; // location ID: LAZI_WATER_2
	public const int LAZI_WATER_3_Lazienka = 1033; // location ID: LAZI_WATER_3
	public const int LazienkaTempItem_01_Lazienka = 1034; // location ID: LazienkaTempItem_01
	public const int LazienkaTempItem_02_Lazienka = 1035; // location ID: LazienkaTempItem_02
	public const int LazienkaTempItem_03_Lazienka = 1036; // location ID: LazienkaTempItem_03
	public const int LazienkaTempItem_04_Lazienka = 1037; // location ID: LazienkaTempItem_04
	/// <summary>
	/// This is the last Lazienka location. The block runs 1000 to 1038, and Biblioteka's block
	/// starts at 1200.
	/// </summary>
	public const int LazienkaTempItem_05_Lazienka = 1038; // location ID: LazienkaTempItem_05
	  
	#endregion

	#region Room: OGROD (Ogrod)
	  
	// time-locked (local)
	public const int Ile_perel_w_inv = 30284;
	/// <summary>
	/// Ogrod's two named variables are 30284 and 30285, followed by five spares at 30286 to 30290.
	/// </summary>
	public const int Ile_perel_dalismy = 30285;
	public const int OgrodTempVariable_01 = 30286; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int OgrodTempVariable_02 = 30287; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int OgrodTempVariable_03 = 30288; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int OgrodTempVariable_04 = 30289; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	/// <summary>
	/// This is the last Ogrod variable. Wulkan's first, Armata_Loaded, is 30291.
	/// </summary>
	public const int OgrodTempVariable_05 = 30290; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time

	// Locations (global)
	public const int Ogrod_Ogrod = 2000; // location ID: Ogrod
	/// <summary>
	/// Most Ogrod location names end in _ogrod before the room suffix, for example
	/// Wedka_ogrod_Ogrod at 2001. The constant name keeps both parts as they stand.
	/// </summary>
	public const int Wedka_ogrod_Ogrod = 2001; // location ID: Wedka_ogrod
	public const int Mostek_ogrod_Ogrod = 2002; // location ID: Mostek_ogrod
	public const int Klucz_ogrod_Ogrod = 2003; // location ID: Klucz_ogrod
	public const int Krasnal_ogrod_Ogrod = 2004; // location ID: Krasnal_ogrod
	public const int Perla_ogrod_Ogrod = 2005; // location ID: Perla_ogrod
	/// <summary>
	/// The two exits are consecutive at 2006 and 2007.
	/// </summary>
	public const int Wyjscie_ogrod_do_krasnali_Ogrod = 2006; // location ID: Wyjscie_ogrod_do_krasnali
	public const int Wyjscie_ogrod_do_rasputin_Ogrod = 2007; // location ID: Wyjscie_ogrod_do_rasputin
	public const int ZabaMonster_ogrod_Ogrod = 2008; // location ID: ZabaMonster_ogrod
	public const int Statek_ogrod_Ogrod = 2009; // location ID: Statek_ogrod
	public const int KonikPolny_ogrod_Ogrod = 2010; // location ID: KonikPolny_ogrod
	public const int Kartka_ogrod_Ogrod = 2011; // location ID: Kartka_ogrod
	/// <summary>
	/// The three Wysepka locations are consecutive at 2012 to 2014.
	/// </summary>
	public const int Wysepka_lisc_ogrod_Ogrod = 2012; // location ID: Wysepka_lisc_ogrod
	public const int Wysepka_srodek_ogrod_Ogrod = 2013; // location ID: Wysepka_srodek_ogrod
	public const int Wysepka_srodek_maly_ogrod_Ogrod = 2014; // location ID: Wysepka_srodek_maly_ogrod
	/// <summary>
	/// Element slots are four of each: AIR 2015 to 2018, FLORA 2019 to 2022, WATER 2023 to 2026.
	/// </summary>
	public const int OGROD_AIR_1_Ogrod = 2015; // location ID: OGROD_AIR_1
	public const int OGROD_AIR_2_Ogrod = 2016; // location ID: OGROD_AIR_2
	public const int OGROD_AIR_3_Ogrod = 2017; // location ID: OGROD_AIR_3
	public const int OGROD_AIR_4_Ogrod = 2018; // location ID: OGROD_AIR_4
	public const int OGROD_FLORA_1_Ogrod = 2019; // location ID: OGROD_FLORA_1
	public const int OGROD_FLORA_2_Ogrod = 2020; // location ID: OGROD_FLORA_2
	public const int OGROD_FLORA_3_Ogrod = 2021; // location ID: OGROD_FLORA_3
	public const int OGROD_FLORA_4_Ogrod = 2022; // location ID: OGROD_FLORA_4
	public const int OGROD_WATER_1_Ogrod = 2023; // location ID: OGROD_WATER_1
	public const int OGROD_WATER_2_Ogrod = 2024; // location ID: OGROD_WATER_2
	public const int OGROD_WATER_3_Ogrod = 2025; // location ID: OGROD_WATER_3
	public const int OGROD_WATER_4_Ogrod = 2026; // location ID: OGROD_WATER_4
	public const int Schowek_Ogrod_1_Ogrod = 2027; // location ID: Schowek_Ogrod_1
	/// <summary>
	/// The spare items here are only _02 to _05 (2028 to 2031). 2027, just before them, is
	/// Schowek_Ogrod_1.
	/// </summary>
	public const int OgrodTempItem_02_Ogrod = 2028; // location ID: OgrodTempItem_02
	public const int OgrodTempItem_03_Ogrod = 2029; // location ID: OgrodTempItem_03
	public const int OgrodTempItem_04_Ogrod = 2030; // location ID: OgrodTempItem_04
	/// <summary>
	/// This is the last Ogrod location. The block runs 2000 to 2031, and Wulkan's block starts at
	/// 2200.
	/// </summary>
	public const int OgrodTempItem_05_Ogrod = 2031; // location ID: OgrodTempItem_05

	#endregion

	#region Room: POCZATEK (Poczatek)
	  
	// time-locked (local)
	public const int Poczatek_State = 30135;
	/// <summary>
	/// Poczatek's variables run 30135 to 30147. It is the first room run after the Violett globals
	/// end at 30134.
	/// </summary>
	public const int Telekineza = 30136;
	public const int SpinaczPos = 30137;
	public const int Burned = 30138; // shows whether the paper has burned enough so that Fairy may "escape"
	public const int CageSwipe = 30139; // shows whether the swipe has happened and Violett has actually taken done with cage
	public const int IntroWatched = 30140; // shows whether Intro cutscene has already been seen (shortcat cutscene has been used) - for "Intro" hint
	public const int FirstPowerBall = 30141; // shows whether First Flora Power Ball has been gained
	/// <summary>
	/// SpinaczPos (30137) and SpinaczSwipe (30142) are separate IDs, and they are not adjacent.
	/// </summary>
	public const int SpinaczSwipe = 30142;
	public const int PoczatekTempVariable_01 = 30143; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int PoczatekTempVariable_02 = 30144; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int PoczatekTempVariable_03 = 30145; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int PoczatekTempVariable_04 = 30146; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	/// <summary>
	/// This is the last Poczatek variable. Czajnik's first, Swing, is 30148.
	/// </summary>
	public const int PoczatekTempVariable_05 = 30147; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time

	// Locations (global)
	public const int Poczatek_Poczatek = 200; // location ID: Poczatek
	/// <summary>
	/// PoczatekManager takes 201, right after the room's own ID.
	/// </summary>
	public const int PoczatekManager_Poczatek = 201; // location ID: PoczatekManager
	public const int Kartka_Best_1_Poczatek = 202; // location ID: Kartka_Best_1
	public const int Spinacz_Poczatek = 203; // location ID: Spinacz
	/// <summary>
	/// Element slots: AIR has 5 (204 to 208), FLORA has 4 (209 to 212), WATER has 5 (213 to 217).
	/// </summary>
	public const int POCZATEK_AIR_1_Poczatek = 204; // location ID: POCZATEK_AIR_1
	public const int POCZATEK_AIR_2_Poczatek = 205; // location ID: POCZATEK_AIR_2
	public const int POCZATEK_AIR_3_Poczatek = 206; // location ID: POCZATEK_AIR_3
	public const int POCZATEK_AIR_4_Poczatek = 207; // location ID: POCZATEK_AIR_4
	public const int POCZATEK_AIR_5_Poczatek = 208; // location ID: POCZATEK_AIR_5
	public const int POCZATEK_FLORA_1_Poczatek = 209; // location ID: POCZATEK_FLORA_1
	public const int POCZATEK_FLORA_2_Poczatek = 210; // location ID: POCZATEK_FLORA_2
	public const int POCZATEK_FLORA_3_Poczatek = 211; // location ID: POCZATEK_FLORA_3
	public const int POCZATEK_FLORA_4_Poczatek = 212; // location ID: POCZATEK_FLORA_4
	public const int POCZATEK_WATER_1_Poczatek = 213; // location ID: POCZATEK_WATER_1
	public const int POCZATEK_WATER_2_Poczatek = 214; // location ID: POCZATEK_WATER_2
	public const int POCZATEK_WATER_3_Poczatek = 215; // location ID: POCZATEK_WATER_3
	public const int POCZATEK_WATER_4_Poczatek = 216; // location ID: POCZATEK_WATER_4
	public const int POCZATEK_WATER_5_Poczatek = 217; // location ID: POCZATEK_WATER_5
	/// <summary>
	/// ViolettKlatka (218) and FairyKlatka (219) are consecutive.
	/// </summary>
	public const int ViolettKlatka_Poczatek = 218; // location ID: ViolettKlatka
	public const int FairyKlatka_Poczatek = 219; // location ID: FairyKlatka
	public const int Pstryczek_Poczatek = 220; // location ID: Pstryczek
	public const int PajeczycaZoom_Poczatek = 221; // location ID: PajeczycaZoom
	public const int Guzik_Poczatek = 222; // location ID: Guzik
	public const int Oszczynka_Poczatek = 223; // location ID: Oszczynka
	/// <summary>
	/// PajeczycaZoom (221) and Pajeczyca (224) are separate locations.
	/// </summary>
	public const int Pajeczyca_Poczatek = 224; // location ID: Pajeczyca
	public const int PoczatekPower_Poczatek = 225; // location ID: PoczatekPower
	public const int PoczatekTempItem_01_Poczatek = 226; // location ID: PoczatekTempItem_01
	public const int PoczatekTempItem_02_Poczatek = 227; // location ID: PoczatekTempItem_02
	public const int PoczatekTempItem_03_Poczatek = 228; // location ID: PoczatekTempItem_03
	public const int PoczatekTempItem_04_Poczatek = 229; // location ID: PoczatekTempItem_04
	/// <summary>
	/// This is the last Poczatek location. At 200 to 230, it is the lowest room block, directly
	/// above the global locations that end at 92.
	/// </summary>
	public const int PoczatekTempItem_05_Poczatek = 230; // location ID: PoczatekTempItem_05
	  
	#endregion

	#region Room: RASPUTIN (Rasputin)
	  
	// time-locked (local)
	public const int ActivePortal = 30273;
	/// <summary>
	/// Rasputin's variables run 30273 to 30283, directly after Zegar's last (30272).
	/// </summary>
	public const int IleKladek = 30274;
	public const int Rasputin_Area_1 = 30275;
	public const int RasputinRandom = 30276;
	public const int HerbataStan = 30277;
	public const int ViolettNaMostku = 30278;
	public const int RasputinTempVariable_01 = 30279; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int RasputinTempVariable_02 = 30280; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int RasputinTempVariable_03 = 30281; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int RasputinTempVariable_04 = 30282; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	/// <summary>
	/// This is the last Rasputin variable. Ogrod's first, Ile_perel_w_inv, is 30284.
	/// </summary>
	public const int RasputinTempVariable_05 = 30283; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time

	// Locations (global)
	public const int Rasputin_Rasputin = 1800; // location ID: Rasputin
	/// <summary>
	/// Element slots: AIR has 4 (1801 to 1804), FLORA has 5 (1805 to 1809), WATER has 5 (1810 to
	/// 1814).
	/// </summary>
	public const int RASPUTIN_AIR_1_Rasputin = 1801; // location ID: RASPUTIN_AIR_1
	public const int RASPUTIN_AIR_2_Rasputin = 1802; // location ID: RASPUTIN_AIR_2
	public const int RASPUTIN_AIR_3_Rasputin = 1803; // location ID: RASPUTIN_AIR_3
	public const int RASPUTIN_AIR_4_Rasputin = 1804; // location ID: RASPUTIN_AIR_4
	public const int RASPUTIN_FLORA_1_Rasputin = 1805; // location ID: RASPUTIN_FLORA_1
	public const int RASPUTIN_FLORA_2_Rasputin = 1806; // location ID: RASPUTIN_FLORA_2
	public const int RASPUTIN_FLORA_3_Rasputin = 1807; // location ID: RASPUTIN_FLORA_3
	public const int RASPUTIN_FLORA_4_Rasputin = 1808; // location ID: RASPUTIN_FLORA_4
	public const int RASPUTIN_FLORA_5_Rasputin = 1809; // location ID: RASPUTIN_FLORA_5
	public const int RASPUTIN_WATER_1_Rasputin = 1810; // location ID: RASPUTIN_WATER_1
	public const int RASPUTIN_WATER_2_Rasputin = 1811; // location ID: RASPUTIN_WATER_2
	public const int RASPUTIN_WATER_3_Rasputin = 1812; // location ID: RASPUTIN_WATER_3
	public const int RASPUTIN_WATER_4_Rasputin = 1813; // location ID: RASPUTIN_WATER_4
	public const int RASPUTIN_WATER_5_Rasputin = 1814; // location ID: RASPUTIN_WATER_5
	/// <summary>
	/// The lettered portals come in pairs, _1 then _2, in the order X, U, H, L, O, Z, Y, covering
	/// 1815 to 1828. Each _1 is odd and its _2 is _1 + 1. R and Q have only _1 (1829 and 1830), and
	/// Portal_G_1 stands apart at 1858.
	/// </summary>
	public const int Portal_X_1_Rasputin = 1815; // location ID: Portal_X_1
	public const int Portal_X_2_Rasputin = 1816; // location ID: Portal_X_2
	public const int Portal_U_1_Rasputin = 1817; // location ID: Portal_U_1
	public const int Portal_U_2_Rasputin = 1818; // location ID: Portal_U_2
	public const int Portal_H_1_Rasputin = 1819; // location ID: Portal_H_1
	public const int Portal_H_2_Rasputin = 1820; // location ID: Portal_H_2
	public const int Portal_L_1_Rasputin = 1821; // location ID: Portal_L_1
	public const int Portal_L_2_Rasputin = 1822; // location ID: Portal_L_2
	public const int Portal_O_1_Rasputin = 1823; // location ID: Portal_O_1
	public const int Portal_O_2_Rasputin = 1824; // location ID: Portal_O_2
	public const int Portal_Z_1_Rasputin = 1825; // location ID: Portal_Z_1
	public const int Portal_Z_2_Rasputin = 1826; // location ID: Portal_Z_2
	public const int Portal_Y_1_Rasputin = 1827; // location ID: Portal_Y_1
	public const int Portal_Y_2_Rasputin = 1828; // location ID: Portal_Y_2
	public const int Portal_R_1_Rasputin = 1829; // location ID: Portal_R_1
	public const int Portal_Q_1_Rasputin = 1830; // location ID: Portal_Q_1
	/// <summary>
	/// RasputinPortale (1831) is a separate location from the individual portals above it.
	/// </summary>
	public const int RasputinPortale_Rasputin = 1831; // location ID: RasputinPortale
	public const int RasputinWajcha_Rasputin = 1832; // location ID: RasputinWajcha
	public const int RasputinMedal_Rasputin = 1833; // location ID: RasputinMedal
	/// <summary>
	/// Balony_k is 1833 + k for k from 1 to 3, giving 1834 to 1836.
	/// </summary>
	public const int Balony_1_Rasputin = 1834; // location ID: Balony_1
	public const int Balony_2_Rasputin = 1835; // location ID: Balony_2
	public const int Balony_3_Rasputin = 1836; // location ID: Balony_3
	/// <summary>
	/// The Klucz entries (1837 to 1840) and the Klodka entries (1841 to 1843) are listed in
	/// different colour orders: Rozowy comes first among the Klucz entries, Niebieska first among
	/// the Klodka entries. A Klucz's offset from 1837 does not give a Klodka's offset from 1841.
	/// KluczZwykly has no Klodka counterpart.
	/// </summary>
	public const int KluczRozowy_Rasputin = 1837; // location ID: KluczRozowy
	public const int KluczNiebieski_Rasputin = 1838; // location ID: KluczNiebieski
	public const int KluczZwykly_Rasputin = 1839; // location ID: KluczZwykly
	public const int KluczZielony_Rasputin = 1840; // location ID: KluczZielony
	public const int KlodkaNiebieska_Rasputin = 1841; // location ID: KlodkaNiebieska
	public const int KlodkaRozowa_Rasputin = 1842; // location ID: KlodkaRozowa
	public const int KlodkaZielona_Rasputin = 1843; // location ID: KlodkaZielona
	public const int RasputinKartka_Rasputin = 1844; // location ID: RasputinKartka
	public const int ExitZegar_Rasputin = 1845; // location ID: ExitZegar
	public const int ExitOgrod_Rasputin = 1846; // location ID: ExitOgrod
	public const int RasputinBramkarz_Rasputin = 1847; // location ID: RasputinBramkarz
	public const int RasputinDziadek_Rasputin = 1848; // location ID: RasputinDziadek
	public const int RasputinBrama_Rasputin = 1849; // location ID: RasputinBrama
	public const int RasputinHerbata_Rasputin = 1850; // location ID: RasputinHerbata
	/// <summary>
	/// Kladka_k is 1850 + k for k from 1 to 3, giving 1851 to 1853.
	/// </summary>
	public const int Kladka_1_Rasputin = 1851; // location ID: Kladka_1
	public const int Kladka_2_Rasputin = 1852; // location ID: Kladka_2
	public const int Kladka_3_Rasputin = 1853; // location ID: Kladka_3
	public const int RasputinSchowek_Rasputin = 1854; // location ID: RasputinSchowek
	public const int RasputinDeska_Rasputin = 1855; // location ID: RasputinDeska
	public const int RasputinGuzik_Rasputin = 1856; // location ID: RasputinGuzik
	public const int RasputinOkno_Rasputin = 1857; // location ID: RasputinOkno
	/// <summary>
	/// Portal_G_1 is out of the portal run at 1815 to 1830. It sits among the later Rasputin
	/// locations at 1858.
	/// </summary>
	public const int Portal_G_1_Rasputin = 1858; // location ID: Portal_G_1
	public const int BestKaraluchy_Rasputin = 1859; // location ID: BestKaraluchy
	public const int RasputinTempItem_01_Rasputin = 1860; // location ID: RasputinTempItem_01
	public const int RasputinTempItem_02_Rasputin = 1861; // location ID: RasputinTempItem_02
	public const int RasputinTempItem_03_Rasputin = 1862; // location ID: RasputinTempItem_03
	public const int RasputinTempItem_04_Rasputin = 1863; // location ID: RasputinTempItem_04
	/// <summary>
	/// This is the last Rasputin location. The block runs 1800 to 1864, and Ogrod's block starts at
	/// 2000.
	/// </summary>
	public const int RasputinTempItem_05_Rasputin = 1864; // location ID: RasputinTempItem_05

	#endregion

	#region Room: RURY (Rury)
	  
	// time-locked (local)
	public const int Rury_Violett_Pos = 30406;
	/// <summary>
	/// Rury's variables run 30406 to 30417, directly after Stalagnat's last (30405).
	/// </summary>
	public const int LinaSwipe = 30407;
	public const int ViolettNaLinie = 30408;
	public const int Area_Lina = 30409;
	public const int Rury_LadderPosition = 30410;
	public const int RuryRandom = 30411;
	public const int ViolettSkacze = 30412; // is Violett jumping on "tasak" overlay thing?
	public const int RuryTempVariable_01 = 30413; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int RuryTempVariable_02 = 30414; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int RuryTempVariable_03 = 30415; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int RuryTempVariable_04 = 30416; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	/// <summary>
	/// This is the last Rury variable. Wieza's first, WiezaMoveDirection, is 30418.
	/// </summary>
	public const int RuryTempVariable_05 = 30417; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time

	// Locations (global)
	public const int Rury_Rury = 3600; // location ID: Rury
	/// <summary>
	/// This is Rury's own Violett location at 3601. It is a different ID from Violett_Globals,
	/// which is 0.
	/// </summary>
	public const int Violett_Rury_Rury = 3601; // location ID: Violett_Rury
	public const int Swietlik_Rury = 3602; // location ID: Swietlik
	public const int LinaRury_Rury = 3603; // location ID: LinaRury
	public const int LinaHak_Rury = 3604; // location ID: LinaHak
	public const int SrubaHak_Rury = 3605; // location ID: SrubaHak
	/// <summary>
	/// The numbered names here run downwards: RuryColl_10 is 3606 and RuryColl_9 is 3607. A higher
	/// name does not mean a higher ID.
	/// </summary>
	public const int RuryColl_10_Rury = 3606; // location ID: RuryColl_10
	public const int RuryColl_9_Rury = 3607; // location ID: RuryColl_9
	/// <summary>
	/// Element slots: AIR has 5 (3608 to 3612), FLORA has 4 (3613 to 3616), WATER has 5 (3617 to
	/// 3621).
	/// </summary>
	public const int RURY_AIR_1_Rury = 3608; // location ID: RURY_AIR_1
	public const int RURY_AIR_2_Rury = 3609; // location ID: RURY_AIR_2
	public const int RURY_AIR_3_Rury = 3610; // location ID: RURY_AIR_3
	public const int RURY_AIR_4_Rury = 3611; // location ID: RURY_AIR_4
	public const int RURY_AIR_5_Rury = 3612; // location ID: RURY_AIR_5
	public const int RURY_FLORA_1_Rury = 3613; // location ID: RURY_FLORA_1
	public const int RURY_FLORA_2_Rury = 3614; // location ID: RURY_FLORA_2
	public const int RURY_FLORA_3_Rury = 3615; // location ID: RURY_FLORA_3
	public const int RURY_FLORA_4_Rury = 3616; // location ID: RURY_FLORA_4
	public const int RURY_WATER_1_Rury = 3617; // location ID: RURY_WATER_1
	public const int RURY_WATER_2_Rury = 3618; // location ID: RURY_WATER_2
	public const int RURY_WATER_3_Rury = 3619; // location ID: RURY_WATER_3
	public const int RURY_WATER_4_Rury = 3620; // location ID: RURY_WATER_4
	public const int RURY_WATER_5_Rury = 3621; // location ID: RURY_WATER_5
	public const int Rury_Drabina_Rury = 3622; // location ID: Rury_Drabina
	public const int RuryDziura_Rury = 3623; // location ID: RuryDziura
	/// <summary>
	/// RuryKuchnia (3624) and RuryFinal (3625) are consecutive.
	/// </summary>
	public const int RuryKuchnia_Rury = 3624; // location ID: RuryKuchnia
	public const int RuryFinal_Rury = 3625; // location ID: RuryFinal
	public const int RuryPrzycisk_Rury = 3626; // location ID: RuryPrzycisk
	public const int RuryTasak_Rury = 3627; // location ID: RuryTasak
	public const int RuryOdlamek_Rury = 3628; // location ID: RuryOdlamek
	public const int RuryTempItem_01_Rury = 3629; // location ID: RuryTempItem_01
	public const int RuryTempItem_02_Rury = 3630; // location ID: RuryTempItem_02
	public const int RuryTempItem_03_Rury = 3631; // location ID: RuryTempItem_03
	public const int RuryTempItem_04_Rury = 3632; // location ID: RuryTempItem_04
	/// <summary>
	/// This is the last Rury location. The block runs 3600 to 3633, and Wieza's block starts at
	/// 3800.
	/// </summary>
	public const int RuryTempItem_05_Rury = 3633; // location ID: RuryTempItem_05

	#endregion

	#region Room: SLIMAKI (Slimaki)
	  
	// time-locked (local)
	public const int Zlowionych_krabow = 30378;
	/// <summary>
	/// Slimaki's variables run 30378 to 30386, directly after Termity's last (30377).
	/// </summary>
	public const int Pranie_lewe_swipe = 30379;
	public const int ZbieramySkladnikiNaZupe = 30380;
	public const int Slimak_Patroling = 30381;
	public const int SlimakiTempVariable_01 = 30382; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int SlimakiTempVariable_02 = 30383; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int SlimakiTempVariable_03 = 30384; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int SlimakiTempVariable_04 = 30385; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	/// <summary>
	/// This is the last Slimaki variable. Stalagnat's first, DrabinaProgress, is 30387.
	/// </summary>
	public const int SlimakiTempVariable_05 = 30386; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time

	// Locations (global)
	public const int Slimaki_Slimaki = 3200; // location ID: Slimaki
	/// <summary>
	/// Krab_A, Krab_B and Krab_C are consecutive at 3201 to 3203. The trailing _16 is part of each
	/// name as it stands, and it is not part of the value.
	/// </summary>
	public const int Krab_A_16_Slimaki = 3201; // location ID: Krab_A_16
	public const int Krab_B_16_Slimaki = 3202; // location ID: Krab_B_16
	public const int Krab_C_16_Slimaki = 3203; // location ID: Krab_C_16
	/// <summary>
	/// The three Slimor locations are consecutive at 3204 to 3206.
	/// </summary>
	public const int Slimor_kucharz_16_Slimaki = 3204; // location ID: Slimor_kucharz_16
	public const int Slimor_wedkarz_16_Slimaki = 3205; // location ID: Slimor_wedkarz_16
	public const int Slimor_wojak_16_Slimaki = 3206; // location ID: Slimor_wojak_16
	/// <summary>
	/// Pranie_lewe and Pranie_prawe are 3207 and 3208. Pranie_lewe_swipe at 30379 is a variable.
	/// </summary>
	public const int Pranie_lewe_16_Slimaki = 3207; // location ID: Pranie_lewe_16
	public const int Pranie_prawe_16_Slimaki = 3208; // location ID: Pranie_prawe_16
	public const int Slimak_gigant_16_Slimaki = 3209; // location ID: Slimak_gigant_16
	public const int Wedka_na_scenie_16_Slimaki = 3210; // location ID: Wedka_na_scenie_16
	public const int Wedka_slimaka_16_Slimaki = 3211; // location ID: Wedka_slimaka_16
	public const int Kartka_16_Slimaki = 3212; // location ID: Kartka_16
	public const int Wyjscie_slimaki_do_budowa_Slimaki = 3213; // location ID: Wyjscie_slimaki_do_budowa
	public const int Wyjscie_slimaki_do_stalagnat_Slimaki = 3214; // location ID: Wyjscie_slimaki_do_stalagnat
	public const int Menazka_16_Slimaki = 3215; // location ID: Menazka_16
	/// <summary>
	/// Zupa is 3216, and its three variants follow at 3217 to 3219.
	/// </summary>
	public const int Zupa_16_Slimaki = 3216; // location ID: Zupa_16
	public const int Zupa_fasola_16_Slimaki = 3217; // location ID: Zupa_fasola_16
	public const int Zupa_jagoda_16_Slimaki = 3218; // location ID: Zupa_jagoda_16
	public const int Zupa_krab_16_Slimaki = 3219; // location ID: Zupa_krab_16
	public const int Obszar2_buta_16_Slimaki = 3220; // location ID: Obszar2_buta_16
	public const int Drzwiczki_16_Slimaki = 3221; // location ID: Drzwiczki_16
	public const int Drzwiczki_2_16_Slimaki = 3222; // location ID: Drzwiczki_2_16
	/// <summary>
	/// The three Schowek locations are consecutive at 3223 to 3225.
	/// </summary>
	public const int Schowek_w_grzybie_16_Slimaki = 3223; // location ID: Schowek_w_grzybie_16
	public const int Schowek_roslina_16_Slimaki = 3224; // location ID: Schowek_roslina_16
	public const int Schowek_statek_16_Slimaki = 3225; // location ID: Schowek_statek_16
	/// <summary>
	/// Slimak_Door_k is 3225 + k, and Slimak_Door_k_Ret is 3228 + k. Each return door is its door
	/// plus 3; for example, Slimak_Door_1 is 3226 and Slimak_Door_1_Ret is 3229.
	/// </summary>
	public const int Slimak_Door_1_Slimaki = 3226; // location ID: Slimak_Door_1
	public const int Slimak_Door_2_Slimaki = 3227; // location ID: Slimak_Door_2
	public const int Slimak_Door_3_Slimaki = 3228; // location ID: Slimak_Door_3
	public const int Slimak_Door_1_Ret_Slimaki = 3229; // location ID: Slimak_Door_1_Ret
	public const int Slimak_Door_2_Ret_Slimaki = 3230; // location ID: Slimak_Door_2_Ret
	public const int Slimak_Door_3_Ret_Slimaki = 3231; // location ID: Slimak_Door_3_Ret
	/// <summary>
	/// Element slots: AIR has 5 (3232 to 3236), FLORA has 4 (3237 to 3240), WATER has 4 (3241 to
	/// 3244).
	/// </summary>
	public const int SLIMAKI_AIR_1_Slimaki = 3232; // location ID: SLIMAKI_AIR_1
	public const int SLIMAKI_AIR_2_Slimaki = 3233; // location ID: SLIMAKI_AIR_2
	public const int SLIMAKI_AIR_3_Slimaki = 3234; // location ID: SLIMAKI_AIR_3
	public const int SLIMAKI_AIR_4_Slimaki = 3235; // location ID: SLIMAKI_AIR_4
	public const int SLIMAKI_AIR_5_Slimaki = 3236; // location ID: SLIMAKI_AIR_5
	public const int SLIMAKI_FLORA_1_Slimaki = 3237; // location ID: SLIMAKI_FLORA_1
	public const int SLIMAKI_FLORA_2_Slimaki = 3238; // location ID: SLIMAKI_FLORA_2
	public const int SLIMAKI_FLORA_3_Slimaki = 3239; // location ID: SLIMAKI_FLORA_3
	public const int SLIMAKI_FLORA_4_Slimaki = 3240; // location ID: SLIMAKI_FLORA_4
	public const int SLIMAKI_WATER_1_Slimaki = 3241; // location ID: SLIMAKI_WATER_1
	public const int SLIMAKI_WATER_2_Slimaki = 3242; // location ID: SLIMAKI_WATER_2
	public const int SLIMAKI_WATER_3_Slimaki = 3243; // location ID: SLIMAKI_WATER_3
	public const int SLIMAKI_WATER_4_Slimaki = 3244; // location ID: SLIMAKI_WATER_4
	public const int SlimakiTempItem_01_Slimaki = 3245; // location ID: SlimakiTempItem_01
	public const int SlimakiTempItem_02_Slimaki = 3246; // location ID: SlimakiTempItem_02
	public const int SlimakiTempItem_03_Slimaki = 3247; // location ID: SlimakiTempItem_03
	public const int SlimakiTempItem_04_Slimaki = 3248; // location ID: SlimakiTempItem_04
	/// <summary>
	/// This is the last Slimaki location. The block runs 3200 to 3249, and Stalagnat's block starts
	/// at 3400.
	/// </summary>
	public const int SlimakiTempItem_05_Slimaki = 3249; // location ID: SlimakiTempItem_05
	  
	#endregion

	#region Room: STALAGNAT (Stalagnat)
	  
	// time-locked (local)
	public const int DrabinaProgress = 30387;
	/// <summary>
	/// Stalagnat's variables run 30387 to 30405, directly after Slimaki's last (30386).
	/// </summary>
	public const int MoznaUkladanke = 30388;
	public const int UkladankaGramy = 30389;
	public const int StalagnatRandom = 30390;
	public const int ViolettUkladanka = 30391;
	public const int ZolwIdzie = 30392;
	public const int StalagnatOnUp = 30393; // wheter Violett is up or down
	public const int ViolettLeci = 30394; // to control turbo cannonball flight
	public const int CylinderSwipe = 30395;
	public const int ViolettNaDrabinie = 30396;
	/// <summary>
	/// IleSzczebli (30397) and DodajeSzczeble (30400) are separate IDs from the Szczebel locations
	/// at 3401 to 3405.
	/// </summary>
	public const int IleSzczebli = 30397;
	public const int ChceZupe = 30398; // true when the zupa has been given to Violett
	public const int IleRazyKrecone = 30399;
	public const int DodajeSzczeble = 30400;
	public const int StalagnatTempVariable_01 = 30401; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int StalagnatTempVariable_02 = 30402; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int StalagnatTempVariable_03 = 30403; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int StalagnatTempVariable_04 = 30404; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	/// <summary>
	/// This is the last Stalagnat variable. Rury's first, Rury_Violett_Pos, is 30406.
	/// </summary>
	public const int StalagnatTempVariable_05 = 30405; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time

	// Locations (global)
	public const int Stalagnat_Stalagnat = 3400; // location ID: Stalagnat
	/// <summary>
	/// Szczebel_k is 3401 + k for k from 0 to 4, giving 3401 to 3405.
	/// </summary>
	public const int Szczebel_0_Stalagnat = 3401; // location ID: Szczebel_0
	public const int Szczebel_1_Stalagnat = 3402; // location ID: Szczebel_1
	public const int Szczebel_2_Stalagnat = 3403; // location ID: Szczebel_2
	public const int Szczebel_3_Stalagnat = 3404; // location ID: Szczebel_3
	public const int Szczebel_4_Stalagnat = 3405; // location ID: Szczebel_4
	/// <summary>
	/// StalagnatDrabina_0 is 3406, but StalagnatDrabina_1 is 3423. They are not consecutive.
	/// </summary>
	public const int StalagnatDrabina_0_Stalagnat = 3406; // location ID: StalagnatDrabina_0
	public const int Zolw_Stalagnat = 3407; // location ID: Zolw
	public const int StalagnatWajcha_Stalagnat = 3408; // location ID: StalagnatWajcha
	public const int StalagnatOltarz_Stalagnat = 3409; // location ID: StalagnatOltarz
	public const int StalagnatCylinder_Stalagnat = 3410; // location ID: StalagnatCylinder
	public const int StalagnatGuzik_Stalagnat = 3411; // location ID: StalagnatGuzik
	/// <summary>
	/// The two exits are consecutive, Termity at 3412 and Slimaki at 3413.
	/// </summary>
	public const int Stalagnat_Termity_Stalagnat = 3412; // location ID: Stalagnat_Termity
	public const int Stalagnat_Slimaki_Stalagnat = 3413; // location ID: Stalagnat_Slimaki
	public const int StalagnatWrota_Stalagnat = 3414; // location ID: StalagnatWrota
	public const int StalagnatZaluzje_Stalagnat = 3415; // location ID: StalagnatZaluzje
	public const int StalagnatBest_Stalagnat = 3416; // location ID: StalagnatBest
	public const int StalagnatLot_Stalagnat = 3417; // location ID: StalagnatLot
	/// <summary>
	/// Stroj_1 and Stroj_2 are 3418 and 3419. Ubior_1 to Ubior_3 follow at 3420 to 3422.
	/// </summary>
	public const int Stroj_1_Stalagnat = 3418; // location ID: Stroj_1
	public const int Stroj_2_Stalagnat = 3419; // location ID: Stroj_2
	public const int Ubior_1_Stalagnat = 3420; // location ID: Ubior_1
	public const int Ubior_2_Stalagnat = 3421; // location ID: Ubior_2
	public const int Ubior_3_Stalagnat = 3422; // location ID: Ubior_3
	public const int StalagnatDrabina_1_Stalagnat = 3423; // location ID: StalagnatDrabina_1
	public const int StalagnatPodklad_Stalagnat = 3424; // location ID: StalagnatPodklad
	public const int StalagnatZawleczka_Stalagnat = 3425; // location ID: StalagnatZawleczka
	/// <summary>
	/// Element slots: AIR has 3 (3426 to 3428), FLORA has 4 (3429 to 3432), WATER has 3 (3433 to
	/// 3435).
	/// </summary>
	public const int STALAGNAT_AIR_1_Stalagnat = 3426; // location ID: STALAGNAT_AIR_1
	public const int STALAGNAT_AIR_2_Stalagnat = 3427; // location ID: STALAGNAT_AIR_2
	public const int STALAGNAT_AIR_3_Stalagnat = 3428; // location ID: STALAGNAT_AIR_3
	public const int STALAGNAT_FLORA_1_Stalagnat = 3429; // location ID: STALAGNAT_FLORA_1
	public const int STALAGNAT_FLORA_2_Stalagnat = 3430; // location ID: STALAGNAT_FLORA_2
	public const int STALAGNAT_FLORA_3_Stalagnat = 3431; // location ID: STALAGNAT_FLORA_3
	public const int STALAGNAT_FLORA_4_Stalagnat = 3432; // location ID: STALAGNAT_FLORA_4
	public const int STALAGNAT_WATER_1_Stalagnat = 3433; // location ID: STALAGNAT_WATER_1
	public const int STALAGNAT_WATER_2_Stalagnat = 3434; // location ID: STALAGNAT_WATER_2
	public const int STALAGNAT_WATER_3_Stalagnat = 3435; // location ID: STALAGNAT_WATER_3
	public const int StalagnatSzuflada_Stalagnat = 3436; // location ID: StalagnatSzuflada
	/// <summary>
	/// StalagnatKartka_1 and StalagnatKartka_2 are consecutive at 3437 and 3438.
	/// </summary>
	public const int StalagnatKartka_1_Stalagnat = 3437; // location ID: StalagnatKartka_1
	public const int StalagnatKartka_2_Stalagnat = 3438; // location ID: StalagnatKartka_2
	public const int StalagnatReset_Stalagnat = 3439; // location ID: StalagnatReset
	public const int StalagnatPower_Stalagnat = 3440; // location ID: StalagnatPower
	public const int StalagnatGargulec_Stalagnat = 3441; // location ID: StalagnatGargulec
	public const int UkladankaExit_Stalagnat = 3442; // location ID: UkladankaExit
	/// <summary>
	/// The spare items here are only _03 to _05 (3443 to 3445). 3442, just before them, is
	/// UkladankaExit.
	/// </summary>
	public const int StalagnatTempItem_03_Stalagnat = 3443; // location ID: StalagnatTempItem_03
	public const int StalagnatTempItem_04_Stalagnat = 3444; // location ID: StalagnatTempItem_04
	/// <summary>
	/// This is the last Stalagnat location. The block runs 3400 to 3445, and Rury's block starts at
	/// 3600.
	/// </summary>
	public const int StalagnatTempItem_05_Stalagnat = 3445; // location ID: StalagnatTempItem_05

	#endregion

	#region Room: TERMITY (Termity)
	  
	// time-locked (local)
	public const int Bajoro_0 = 30358; // check if placeholder placed in the nitch
	/// <summary>
	/// The five Bajoro flags are consecutive, Bajoro_k being 30358 + k for k from 0 to 4.
	/// BojoroCount at 30368 is a separate ID, spelled as it stands.
	/// </summary>
	public const int Bajoro_1 = 30359; // check if the cap of nitch is closed
	public const int Bajoro_2 = 30360; // check if the cap of nitch is rotated
	public const int Bajoro_3 = 30361; // check if the piece has been found
	public const int Bajoro_4 = 30362; // check if the placeholder has been removed
	public const int TermityArea_1 = 30363;
	public const int ViolettAudiencja = 30364; // if underground cutscene is playing
	public const int TermityPoziom = 30365; // what level of the termity chamber Violett is at at the moment
	public const int TermityRandom = 30366;
	public const int TermityDrabinaSwipe = 30367;
	public const int BojoroCount = 30368;
	public const int StraznikRotuje = 30369;
	/// <summary>
	/// Drabina4Swipe and Drabina5Swipe are consecutive at 30370 and 30371.
	/// </summary>
	public const int Drabina4Swipe = 30370;
	public const int Drabina5Swipe = 30371;
	public const int TermityArea_Exit = 30372;
	public const int TermityArea_Straznik = 30373;
	/// <summary>
	/// Termity's spare variables are only _02 to _05 (30374 to 30377). 30373, just before them, is
	/// TermityArea_Straznik.
	/// </summary>
	public const int TermityTempVariable_02 = 30374; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int TermityTempVariable_03 = 30375; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int TermityTempVariable_04 = 30376; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	/// <summary>
	/// This is the last Termity variable. Slimaki's first, Zlowionych_krabow, is 30378.
	/// </summary>
	public const int TermityTempVariable_05 = 30377; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time

	// Locations (global)
	public const int Termity_Termity = 3000; // location ID: Termity
	public const int TermitGuard_Termity = 3001; // location ID: TermitGuard
	/// <summary>
	/// TermityZawor_k is 3002 + k for k from 0 to 5, giving 3002 to 3007.
	/// </summary>
	public const int TermityZawor_0_Termity = 3002; // location ID: TermityZawor_0
	public const int TermityZawor_1_Termity = 3003; // location ID: TermityZawor_1
	public const int TermityZawor_2_Termity = 3004; // location ID: TermityZawor_2
	public const int TermityZawor_3_Termity = 3005; // location ID: TermityZawor_3
	public const int TermityZawor_4_Termity = 3006; // location ID: TermityZawor_4
	public const int TermityZawor_5_Termity = 3007; // location ID: TermityZawor_5
	/// <summary>
	/// Spluwaczka_k is 3008 + k for k from 0 to 4, giving 3008 to 3012.
	/// </summary>
	public const int Spluwaczka_0_Termity = 3008; // location ID: Spluwaczka_0
	public const int Spluwaczka_1_Termity = 3009; // location ID: Spluwaczka_1
	public const int Spluwaczka_2_Termity = 3010; // location ID: Spluwaczka_2
	public const int Spluwaczka_3_Termity = 3011; // location ID: Spluwaczka_3
	public const int Spluwaczka_4_Termity = 3012; // location ID: Spluwaczka_4
	public const int TermityChwast_Termity = 3013; // location ID: TermityChwast
	public const int ZaworyMinigra_Termity = 3014; // location ID: ZaworyMinigra
	/// <summary>
	/// TermitGuard_up (3015) is a separate location from TermitGuard (3001).
	/// </summary>
	public const int TermitGuard_up_Termity = 3015; // location ID: TermitGuard_up
	public const int TermitKrol_Termity = 3016; // location ID: TermitKrol
	public const int Glejt_Termity = 3017; // location ID: Glejt
	/// <summary>
	/// TermityDrabina_k is 3017 + k for k from 1 to 5, giving 3018 to 3022. TermityDrabinaTop at
	/// 3024 stands outside that run.
	/// </summary>
	public const int TermityDrabina_1_Termity = 3018; // location ID: TermityDrabina_1
	public const int TermityDrabina_2_Termity = 3019; // location ID: TermityDrabina_2
	public const int TermityDrabina_3_Termity = 3020; // location ID: TermityDrabina_3
	public const int TermityDrabina_4_Termity = 3021; // location ID: TermityDrabina_4
	public const int TermityDrabina_5_Termity = 3022; // location ID: TermityDrabina_5
	public const int TermityBest_Termity = 3023; // location ID: TermityBest
	public const int TermityDrabinaTop_Termity = 3024; // location ID: TermityDrabinaTop
	/// <summary>
	/// Element slots are four of each: AIR 3025 to 3028, FLORA 3029 to 3032, WATER 3033 to 3036.
	/// </summary>
	public const int TERMITY_AIR_1_Termity = 3025; // location ID: TERMITY_AIR_1
	public const int TERMITY_AIR_2_Termity = 3026; // location ID: TERMITY_AIR_2
	public const int TERMITY_AIR_3_Termity = 3027; // location ID: TERMITY_AIR_3
	public const int TERMITY_AIR_4_Termity = 3028; // location ID: TERMITY_AIR_4
	public const int TERMITY_FLORA_1_Termity = 3029; // location ID: TERMITY_FLORA_1
	public const int TERMITY_FLORA_2_Termity = 3030; // location ID: TERMITY_FLORA_2
	public const int TERMITY_FLORA_3_Termity = 3031; // location ID: TERMITY_FLORA_3
	public const int TERMITY_FLORA_4_Termity = 3032; // location ID: TERMITY_FLORA_4
	public const int TERMITY_WATER_1_Termity = 3033; // location ID: TERMITY_WATER_1
	public const int TERMITY_WATER_2_Termity = 3034; // location ID: TERMITY_WATER_2
	public const int TERMITY_WATER_3_Termity = 3035; // location ID: TERMITY_WATER_3
	public const int TERMITY_WATER_4_Termity = 3036; // location ID: TERMITY_WATER_4
	/// <summary>
	/// This is Termity's own Odwaznik at 3037. Budowa's weights are 2811 to 2813, and
	/// TermityOdwaznik_2 is 3059, so none of them share an ID.
	/// </summary>
	public const int Odwaznik_Termity = 3037; // location ID: Odwaznik
	public const int Termity_Budowa_Termity = 3038; // location ID: Termity_Budowa
	public const int Termity_Stalagnat_Termity = 3039; // location ID: Termity_Stalagnat
	public const int TermitKrolowa_Termity = 3040; // location ID: TermitKrolowa
	public const int TermityDrabinyManager_Termity = 3041; // location ID: TermityDrabinyManager
	public const int TermityGroch_Termity = 3042; // location ID: TermityGroch
	public const int TermityFasola_Termity = 3043; // location ID: TermityFasola
	public const int TermityPrzebieralnia_Termity = 3044; // location ID: TermityPrzebieralnia
	/// <summary>
	/// The three Wieszak locations are consecutive at 3045 to 3047.
	/// </summary>
	public const int WieszakStroj_Termity = 3045; // location ID: WieszakStroj
	public const int WieszakNormalny_Termity = 3046; // location ID: WieszakNormalny
	public const int WieszakKapelusz_Termity = 3047; // location ID: WieszakKapelusz
	public const int TermityTron_Termity = 3048; // location ID: TermityTron
	/// <summary>
	/// TermityFlower_k is 3049 + k for k from 0 to 4, giving 3049 to 3053.
	/// </summary>
	public const int TermityFlower_0_Termity = 3049; // location ID: TermityFlower_0
	public const int TermityFlower_1_Termity = 3050; // location ID: TermityFlower_1
	public const int TermityFlower_2_Termity = 3051; // location ID: TermityFlower_2
	public const int TermityFlower_3_Termity = 3052; // location ID: TermityFlower_3
	public const int TermityFlower_4_Termity = 3053; // location ID: TermityFlower_4
	public const int TermityEblemat_Termity = 3054; // location ID: TermityEblemat
	public const int TermityKamien_Termity = 3055; // location ID: TermityKamien
	public const int TermitySzuflada_Termity = 3056; // location ID: TermitySzuflada
	public const int TermityRobak_Termity = 3057; // location ID: TermityRobak
	public const int TermityWorek_Termity = 3058; // location ID: TermityWorek
	public const int TermityOdwaznik_2_Termity = 3059; // location ID: TermityOdwaznik_2
	public const int TermityKopiec_Termity = 3060; // location ID: TermityKopiec
	/// <summary>
	/// The spare items here are only _02 to _05 (3061 to 3064). 3060, just before them, is
	/// TermityKopiec.
	/// </summary>
	public const int TermityTempItem_02_Termity = 3061; // location ID: TermityTempItem_02
	public const int TermityTempItem_03_Termity = 3062; // location ID: TermityTempItem_03
	public const int TermityTempItem_04_Termity = 3063; // location ID: TermityTempItem_04
	/// <summary>
	/// This is the last Termity location. The block runs 3000 to 3064, and Slimaki's block starts
	/// at 3200.
	/// </summary>
	public const int TermityTempItem_05_Termity = 3064; // location ID: TermityTempItem_05

	#endregion

	#region Room: WIELICZKA (Wieliczka)
	  
	// time-locked (local)
	public const int WieliczkaTempVariable_01 = 30335; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	/// <summary>
	/// Wieliczka has only spare variables, ten of them. WieliczkaTempVariable_NN is 30334 + NN,
	/// giving 30335 to 30344.
	/// </summary>
	public const int WieliczkaTempVariable_02 = 30336; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int WieliczkaTempVariable_03 = 30337; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int WieliczkaTempVariable_04 = 30338; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int WieliczkaTempVariable_05 = 30339; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int WieliczkaTempVariable_06 = 30340; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int WieliczkaTempVariable_07 = 30341; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int WieliczkaTempVariable_08 = 30342; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int WieliczkaTempVariable_09 = 30343; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	/// <summary>
	/// This is the last Wieliczka variable. Budowa's first, BudowaRandom, is 30345.
	/// </summary>
	public const int WieliczkaTempVariable_10 = 30344; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time

	// Locations (global)
	public const int Wieliczka_Wieliczka = 2600; // location ID: Wieliczka
	/// <summary>
	/// Element slots: AIR has 5 (2601 to 2605), FLORA has 4 (2606 to 2609), WATER has 4 (2610 to
	/// 2613).
	/// </summary>
	public const int WIELICZKA_AIR_1_Wieliczka = 2601; // location ID: WIELICZKA_AIR_1
	public const int WIELICZKA_AIR_2_Wieliczka = 2602; // location ID: WIELICZKA_AIR_2
	public const int WIELICZKA_AIR_3_Wieliczka = 2603; // location ID: WIELICZKA_AIR_3
	public const int WIELICZKA_AIR_4_Wieliczka = 2604; // location ID: WIELICZKA_AIR_4
	public const int WIELICZKA_AIR_5_Wieliczka = 2605; // location ID: WIELICZKA_AIR_5
	public const int WIELICZKA_FLORA_1_Wieliczka = 2606; // location ID: WIELICZKA_FLORA_1
	public const int WIELICZKA_FLORA_2_Wieliczka = 2607; // location ID: WIELICZKA_FLORA_2
	public const int WIELICZKA_FLORA_3_Wieliczka = 2608; // location ID: WIELICZKA_FLORA_3
	public const int WIELICZKA_FLORA_4_Wieliczka = 2609; // location ID: WIELICZKA_FLORA_4
	public const int WIELICZKA_WATER_1_Wieliczka = 2610; // location ID: WIELICZKA_WATER_1
	public const int WIELICZKA_WATER_2_Wieliczka = 2611; // location ID: WIELICZKA_WATER_2
	public const int WIELICZKA_WATER_3_Wieliczka = 2612; // location ID: WIELICZKA_WATER_3
	public const int WIELICZKA_WATER_4_Wieliczka = 2613; // location ID: WIELICZKA_WATER_4
	/// <summary>
	/// WieliczkaTempItem_NN is 2613 + NN for NN from 01 to 40. For example, _01 is 2614 and _40 is
	/// 2653.
	/// </summary>
	public const int WieliczkaTempItem_01_Wieliczka = 2614; // location ID: WieliczkaTempItem_01
	public const int WieliczkaTempItem_02_Wieliczka = 2615; // location ID: WieliczkaTempItem_02
	public const int WieliczkaTempItem_03_Wieliczka = 2616; // location ID: WieliczkaTempItem_03
	public const int WieliczkaTempItem_04_Wieliczka = 2617; // location ID: WieliczkaTempItem_04
	public const int WieliczkaTempItem_05_Wieliczka = 2618; // location ID: WieliczkaTempItem_05
	public const int WieliczkaTempItem_06_Wieliczka = 2619; // location ID: WieliczkaTempItem_06
	public const int WieliczkaTempItem_07_Wieliczka = 2620; // location ID: WieliczkaTempItem_07
	public const int WieliczkaTempItem_08_Wieliczka = 2621; // location ID: WieliczkaTempItem_08
	public const int WieliczkaTempItem_09_Wieliczka = 2622; // location ID: WieliczkaTempItem_09
	public const int WieliczkaTempItem_10_Wieliczka = 2623; // location ID: WieliczkaTempItem_10
	public const int WieliczkaTempItem_11_Wieliczka = 2624; // location ID: WieliczkaTempItem_11
	public const int WieliczkaTempItem_12_Wieliczka = 2625; // location ID: WieliczkaTempItem_12
	public const int WieliczkaTempItem_13_Wieliczka = 2626; // location ID: WieliczkaTempItem_13
	public const int WieliczkaTempItem_14_Wieliczka = 2627; // location ID: WieliczkaTempItem_14
	public const int WieliczkaTempItem_15_Wieliczka = 2628; // location ID: WieliczkaTempItem_15
	public const int WieliczkaTempItem_16_Wieliczka = 2629; // location ID: WieliczkaTempItem_16
	public const int WieliczkaTempItem_17_Wieliczka = 2630; // location ID: WieliczkaTempItem_17
	public const int WieliczkaTempItem_18_Wieliczka = 2631; // location ID: WieliczkaTempItem_18
	public const int WieliczkaTempItem_19_Wieliczka = 2632; // location ID: WieliczkaTempItem_19
	public const int WieliczkaTempItem_20_Wieliczka = 2633; // location ID: WieliczkaTempItem_20
	public const int WieliczkaTempItem_21_Wieliczka = 2634; // location ID: WieliczkaTempItem_21
	public const int WieliczkaTempItem_22_Wieliczka = 2635; // location ID: WieliczkaTempItem_22
	public const int WieliczkaTempItem_23_Wieliczka = 2636; // location ID: WieliczkaTempItem_23
	public const int WieliczkaTempItem_24_Wieliczka = 2637; // location ID: WieliczkaTempItem_24
	public const int WieliczkaTempItem_25_Wieliczka = 2638; // location ID: WieliczkaTempItem_25
	public const int WieliczkaTempItem_26_Wieliczka = 2639; // location ID: WieliczkaTempItem_26
	public const int WieliczkaTempItem_27_Wieliczka = 2640; // location ID: WieliczkaTempItem_27
	public const int WieliczkaTempItem_28_Wieliczka = 2641; // location ID: WieliczkaTempItem_28
	public const int WieliczkaTempItem_29_Wieliczka = 2642; // location ID: WieliczkaTempItem_29
	public const int WieliczkaTempItem_30_Wieliczka = 2643; // location ID: WieliczkaTempItem_30
	public const int WieliczkaTempItem_31_Wieliczka = 2644; // location ID: WieliczkaTempItem_31
	public const int WieliczkaTempItem_32_Wieliczka = 2645; // location ID: WieliczkaTempItem_32
	public const int WieliczkaTempItem_33_Wieliczka = 2646; // location ID: WieliczkaTempItem_33
	public const int WieliczkaTempItem_34_Wieliczka = 2647; // location ID: WieliczkaTempItem_34
	public const int WieliczkaTempItem_35_Wieliczka = 2648; // location ID: WieliczkaTempItem_35
	public const int WieliczkaTempItem_36_Wieliczka = 2649; // location ID: WieliczkaTempItem_36
	public const int WieliczkaTempItem_37_Wieliczka = 2650; // location ID: WieliczkaTempItem_37
	public const int WieliczkaTempItem_38_Wieliczka = 2651; // location ID: WieliczkaTempItem_38
	public const int WieliczkaTempItem_39_Wieliczka = 2652; // location ID: WieliczkaTempItem_39
	/// <summary>
	/// This is the last Wieliczka location. The block runs 2600 to 2653, and Budowa's block starts
	/// at 2800.
	/// </summary>
	public const int WieliczkaTempItem_40_Wieliczka = 2653; // location ID: WieliczkaTempItem_40

	#endregion

	#region Room: WIEZA (Wieza)
	  
	// time-locked (local)
	public const int WiezaMoveDirection = 30418;
	/// <summary>
	/// Wieza's variables run 30418 to 30430, directly after Rury's last (30417).
	/// </summary>
	public const int PalnikiArea = 30419;
	public const int ViolettNaWindzie = 30420;
	public const int WindaCutsceneId = 30421;
	public const int WindaTarget = 30422;
	public const int WiezaRandom = 30423;
	public const int WiezaZoom = 30424;
	public const int ViolettPaczy = 30425;
	public const int WiezaLastLayer = 30426;
	public const int IsFading = 30427;
	/// <summary>
	/// Wieza's spare variables are only _03 to _05 (30428 to 30430). 30427, just before them, is
	/// IsFading.
	/// </summary>
	public const int WiezaTempVariable_03 = 30428; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int WiezaTempVariable_04 = 30429; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	/// <summary>
	/// This is the last Wieza variable. Final's first spare, FinalTempVariable_01, is 30431.
	/// </summary>
	public const int WiezaTempVariable_05 = 30430; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time

	// Locations (global)
	public const int Wieza_Wieza = 3800; // location ID: Wieza
	/// <summary>
	/// WiezaWajcha_k is 3801 + k for k from 0 to 6, giving 3801 to 3807.
	/// </summary>
	public const int WiezaWajcha_0_Wieza = 3801; // location ID: WiezaWajcha_0
	public const int WiezaWajcha_1_Wieza = 3802; // location ID: WiezaWajcha_1
	public const int WiezaWajcha_2_Wieza = 3803; // location ID: WiezaWajcha_2
	public const int WiezaWajcha_3_Wieza = 3804; // location ID: WiezaWajcha_3
	public const int WiezaWajcha_4_Wieza = 3805; // location ID: WiezaWajcha_4
	public const int WiezaWajcha_5_Wieza = 3806; // location ID: WiezaWajcha_5
	public const int WiezaWajcha_6_Wieza = 3807; // location ID: WiezaWajcha_6
	public const int WiezaWinda_Wieza = 3808; // location ID: WiezaWinda
	/// <summary>
	/// WiezaLadder_k is 3809 + k for k from 0 to 5, giving 3809 to 3814.
	/// </summary>
	public const int WiezaLadder_0_Wieza = 3809; // location ID: WiezaLadder_0
	public const int WiezaLadder_1_Wieza = 3810; // location ID: WiezaLadder_1
	public const int WiezaLadder_2_Wieza = 3811; // location ID: WiezaLadder_2
	public const int WiezaLadder_3_Wieza = 3812; // location ID: WiezaLadder_3
	public const int WiezaLadder_4_Wieza = 3813; // location ID: WiezaLadder_4
	public const int WiezaLadder_5_Wieza = 3814; // location ID: WiezaLadder_5
	public const int WiezaKuchnia_Wieza = 3815; // location ID: WiezaKuchnia
	/// <summary>
	/// Element slots are four of each: AIR 3816 to 3819, FLORA 3820 to 3823, WATER 3824 to 3827.
	/// </summary>
	public const int WIEZA_AIR_1_Wieza = 3816; // location ID: WIEZA_AIR_1
	public const int WIEZA_AIR_2_Wieza = 3817; // location ID: WIEZA_AIR_2
	public const int WIEZA_AIR_3_Wieza = 3818; // location ID: WIEZA_AIR_3
	public const int WIEZA_AIR_4_Wieza = 3819; // location ID: WIEZA_AIR_4
	public const int WIEZA_FLORA_1_Wieza = 3820; // location ID: WIEZA_FLORA_1
	public const int WIEZA_FLORA_2_Wieza = 3821; // location ID: WIEZA_FLORA_2
	public const int WIEZA_FLORA_3_Wieza = 3822; // location ID: WIEZA_FLORA_3
	public const int WIEZA_FLORA_4_Wieza = 3823; // location ID: WIEZA_FLORA_4
	public const int WIEZA_WATER_1_Wieza = 3824; // location ID: WIEZA_WATER_1
	public const int WIEZA_WATER_2_Wieza = 3825; // location ID: WIEZA_WATER_2
	public const int WIEZA_WATER_3_Wieza = 3826; // location ID: WIEZA_WATER_3
	public const int WIEZA_WATER_4_Wieza = 3827; // location ID: WIEZA_WATER_4
	public const int WiezaOltarz_Wieza = 3828; // location ID: WiezaOltarz
	/// <summary>
	/// Cegla_k is 3828 + k for k from 1 to 3, giving 3829 to 3831.
	/// </summary>
	public const int Cegla_1_Wieza = 3829; // location ID: Cegla_1
	public const int Cegla_2_Wieza = 3830; // location ID: Cegla_2
	public const int Cegla_3_Wieza = 3831; // location ID: Cegla_3
	public const int WiezaZawor_Wieza = 3832; // location ID: WiezaZawor
	public const int WiezaKlapa_Wieza = 3833; // location ID: WiezaKlapa
	public const int WiezaKomin_Wieza = 3834; // location ID: WiezaKomin
	public const int WiezaTutorial_Wieza = 3835; // location ID: WiezaTutorial
	public const int WiezaOgien_Wieza = 3836; // location ID: WiezaOgien
	public const int BestWieza_Wieza = 3837; // location ID: BestWieza
	/// <summary>
	/// WindaReset_k is 3837 + k for k from 1 to 3, giving 3838 to 3840.
	/// </summary>
	public const int WindaReset_1_Wieza = 3838; // location ID: WindaReset_1
	public const int WindaReset_2_Wieza = 3839; // location ID: WindaReset_2
	public const int WindaReset_3_Wieza = 3840; // location ID: WindaReset_3
	/// <summary>
	/// The spare items here are only _04 and _05 (3841 and 3842). 3840, just before them, is
	/// WindaReset_3.
	/// </summary>
	public const int WiezaTempItem_04_Wieza = 3841; // location ID: WiezaTempItem_04
	/// <summary>
	/// This is the last Wieza location. The block runs 3800 to 3842, and Final's block starts at
	/// 4000.
	/// </summary>
	public const int WiezaTempItem_05_Wieza = 3842; // location ID: WiezaTempItem_05

	#endregion

	#region Room: WULKAN (Wulkan)
	  
	// time-locked (local)
	public const int Armata_Loaded = 30291;
	/// <summary>
	/// Wulkan's variables run 30291 to 30298, directly after Ogrod's last (30290).
	/// </summary>
	public const int Posag_Swipe = 30292;
	/// <summary>
	/// This is Wulkan's own ID. Czajnik's Cut_Blocker is 30154, so the two rooms do not share this
	/// flag.
	/// </summary>
	public const int Cut_Blocker_Wulkan = 30293;
	public const int WulkanTempVariable_01 = 30294; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int WulkanTempVariable_02 = 30295; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int WulkanTempVariable_03 = 30296; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int WulkanTempVariable_04 = 30297; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	/// <summary>
	/// This is the last Wulkan variable. Wyspa's first, ZabonIloscMuch, is 30299.
	/// </summary>
	public const int WulkanTempVariable_05 = 30298; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time

	// Locations (global)
	public const int Wulkan_Wulkan = 2200; // location ID: Wulkan
	/// <summary>
	/// Ukryty_Pk is 2200 + k, and Dziura_Pk is 2220 + k, for k from 1 to 4. The matching Dziura for
	/// a Ukryty is its ID plus 20.
	/// </summary>
	public const int Ukryty_P1_Wulkan = 2201; // location ID: Ukryty_P1
	public const int Ukryty_P2_Wulkan = 2202; // location ID: Ukryty_P2
	public const int Ukryty_P3_Wulkan = 2203; // location ID: Ukryty_P3
	public const int Ukryty_P4_Wulkan = 2204; // location ID: Ukryty_P4
	public const int Cannon_Wulkan = 2205; // location ID: Cannon
	/// <summary>
	/// Posag_k is 2205 + k for k from 1 to 7, giving 2206 to 2212.
	/// </summary>
	public const int Posag_1_Wulkan = 2206; // location ID: Posag_1
	public const int Posag_2_Wulkan = 2207; // location ID: Posag_2
	public const int Posag_3_Wulkan = 2208; // location ID: Posag_3
	public const int Posag_4_Wulkan = 2209; // location ID: Posag_4
	public const int Posag_5_Wulkan = 2210; // location ID: Posag_5
	public const int Posag_6_Wulkan = 2211; // location ID: Posag_6
	public const int Posag_7_Wulkan = 2212; // location ID: Posag_7
	public const int CannonBallReady_Wulkan = 2213; // location ID: CannonBallReady
	/// <summary>
	/// Movable_Pipe_k is 2213 + k for k from 1 to 4, giving 2214 to 2217.
	/// </summary>
	public const int Movable_Pipe_1_Wulkan = 2214; // location ID: Movable_Pipe_1
	public const int Movable_Pipe_2_Wulkan = 2215; // location ID: Movable_Pipe_2
	public const int Movable_Pipe_3_Wulkan = 2216; // location ID: Movable_Pipe_3
	public const int Movable_Pipe_4_Wulkan = 2217; // location ID: Movable_Pipe_4
	/// <summary>
	/// The three Krasnal locations are consecutive at 2218 to 2220.
	/// </summary>
	public const int Krasnal_Groobas_Wulkan = 2218; // location ID: Krasnal_Groobas
	public const int Krasnal_Drabina_Wulkan = 2219; // location ID: Krasnal_Drabina
	public const int Krasnal_Perla_Wulkan = 2220; // location ID: Krasnal_Perla
	public const int Dziura_P1_Wulkan = 2221; // location ID: Dziura_P1
	public const int Dziura_P2_Wulkan = 2222; // location ID: Dziura_P2
	public const int Dziura_P3_Wulkan = 2223; // location ID: Dziura_P3
	public const int Dziura_P4_Wulkan = 2224; // location ID: Dziura_P4
	/// <summary>
	/// GoToLayerOne and GoToLayerTwo are consecutive at 2225 and 2226.
	/// </summary>
	public const int GoToLayerOne_Wulkan = 2225; // location ID: GoToLayerOne
	public const int GoToLayerTwo_Wulkan = 2226; // location ID: GoToLayerTwo
	public const int Exit_Wulkan = 2227; // location ID: Exit
	public const int Listek_Wulkan = 2228; // location ID: Listek
	public const int Szuflada_Wulkan = 2229; // location ID: Szuflada
	public const int Wulkan_Kartka_Wulkan = 2230; // location ID: Wulkan_Kartka
	/// <summary>
	/// Element slots are only two of each: AIR 2231 and 2232, FLORA 2233 and 2234, WATER 2235 and
	/// 2236.
	/// </summary>
	public const int WULK_AIR_1_Wulkan = 2231; // location ID: WULK_AIR_1
	public const int WULK_AIR_2_Wulkan = 2232; // location ID: WULK_AIR_2
	public const int WULK_FLORA_1_Wulkan = 2233; // location ID: WULK_FLORA_1
	public const int WULK_FLORA_2_Wulkan = 2234; // location ID: WULK_FLORA_2
	public const int WULK_WATER_1_Wulkan = 2235; // location ID: WULK_WATER_1
	public const int WULK_WATER_2_Wulkan = 2236; // location ID: WULK_WATER_2
	public const int WulkanTempItem_01_Wulkan = 2237; // location ID: WulkanTempItem_01
	public const int WulkanTempItem_02_Wulkan = 2238; // location ID: WulkanTempItem_02
	public const int WulkanTempItem_03_Wulkan = 2239; // location ID: WulkanTempItem_03
	public const int WulkanTempItem_04_Wulkan = 2240; // location ID: WulkanTempItem_04
	/// <summary>
	/// This is the last Wulkan location. The block runs 2200 to 2241, and Wyspa's block starts at
	/// 2400.
	/// </summary>
	public const int WulkanTempItem_05_Wulkan = 2241; // location ID: WulkanTempItem_05

	#endregion

	#region Room: WYSPA (Wyspa)
	  
	// time-locked (local)
	public const int ZabonIloscMuch = 30299;
	/// <summary>
	/// Wyspa's variables run 30299 to 30334, directly after Wulkan's last (30298).
	/// </summary>
	public const int ViolettIloscMuch = 30300;
	public const int SpeechRandom = 30301;
	public const int WindaStan = 30302;
	public const int Pogoda = 30303;
	/// <summary>
	/// The four Nutki weather counters are consecutive at 30304 to 30307.
	/// </summary>
	public const int NutkiDeszczowa = 30304;
	public const int NutkiBurzowa = 30305;
	public const int NutkiPochmurna = 30306;
	public const int NutkiPromien = 30307;
	public const int ViolettStan = 30308;
	public const int LodkaStan = 30309;
	public const int LabedzieStan = 30310;
	public const int DivaIdleRandom = 30311;
	public const int WajchaWiezaMozna = 30312;
	public const int WajchaSkalyMozna = 30313;
	public const int DivaMozna = 30314;
	public const int Nutki2Mozna = 30315;
	public const int DivaKartkiLicznik = 30316;
	public const int NextWeather = 30317;
	public const int PasikonikStan = 30318;
	public const int UzytoNutki = 30319;
	public const int FliesGame = 30320;
	public const int UpartaJakOsiolLicznik = 30321;
	public const int WyspaMusicsNo = 30322; // how many melodies are already gathered
	public const int WyspaCurrentMusic = 30323;
	public const int WyspaLastGivenMusic = 30324;
	/// <summary>
	/// WyspaMusic_k is 30324 + k for k from 1 to 5, giving 30325 to 30329. There are five slots in
	/// all.
	/// </summary>
	public const int WyspaMusic1 = 30325;
	public const int WyspaMusic2 = 30326;
	public const int WyspaMusic3 = 30327;
	public const int WyspaMusic4 = 30328;
	public const int WyspaMusic5 = 30329;
	public const int WyspaTempVariable_01 = 30330; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int WyspaTempVariable_02 = 30331; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int WyspaTempVariable_03 = 30332; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int WyspaTempVariable_04 = 30333; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	/// <summary>
	/// This is the last Wyspa variable. Wieliczka's first spare, WieliczkaTempVariable_01, is
	/// 30335.
	/// </summary>
	public const int WyspaTempVariable_05 = 30334; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time

	// Locations (global)
	public const int Wyspa_Wyspa = 2400; // location ID: Wyspa
	public const int Diva_Wyspa = 2401; // location ID: Diva
	public const int Statek_Wyspa = 2402; // location ID: Statek
	public const int Dzwonek_Wyspa = 2403; // location ID: Dzwonek
	public const int WajchaWieza_Wyspa = 2404; // location ID: WajchaWieza
	public const int WajchaSkaly_Wyspa = 2405; // location ID: WajchaSkaly
	public const int Nutki_Wyspa = 2406; // location ID: Nutki
	/// <summary>
	/// Nutki_k is 2406 + k for k from 1 to 4. Plain Nutki_Wyspa is 2406 itself.
	/// </summary>
	public const int Nutki1_Wyspa = 2407; // location ID: Nutki1
	public const int Nutki2_Wyspa = 2408; // location ID: Nutki2
	public const int Nutki3_Wyspa = 2409; // location ID: Nutki3
	public const int Nutki4_Wyspa = 2410; // location ID: Nutki4
	public const int Lodka_Wyspa = 2411; // location ID: Lodka
	public const int Zabon_Wyspa = 2412; // location ID: Zabon
	public const int Stojak_Wyspa = 2413; // location ID: Stojak
	/// <summary>
	/// EntryA to EntryF are 2414 to 2419, and PortalA to PortalF are 2441 to 2446. Each Portal
	/// letter is its Entry letter plus 27; for example, EntryA is 2414 and PortalA is 2441.
	/// </summary>
	public const int EntryA_Wyspa = 2414; // location ID: EntryA
	public const int EntryB_Wyspa = 2415; // location ID: EntryB
	public const int EntryC_Wyspa = 2416; // location ID: EntryC
	public const int EntryD_Wyspa = 2417; // location ID: EntryD
	public const int EntryE_Wyspa = 2418; // location ID: EntryE
	public const int EntryF_Wyspa = 2419; // location ID: EntryF
	/// <summary>
	/// Fly_k is 2419 + k for k from 1 to 3. Flies (2423) and Muchy (2427) are separate IDs.
	/// </summary>
	public const int Fly1_Wyspa = 2420; // location ID: Fly1
	public const int Fly2_Wyspa = 2421; // location ID: Fly2
	public const int Fly3_Wyspa = 2422; // location ID: Fly3
	public const int Flies_Wyspa = 2423; // location ID: Flies
	public const int Winda_Wyspa = 2424; // location ID: Winda
	public const int Oltarz_Wyspa = 2425; // location ID: Oltarz
	public const int OltarzSound_Wyspa = 2426; // location ID: OltarzSound
	public const int Muchy_Wyspa = 2427; // location ID: Muchy
	public const int SkalkaLewa_Wyspa = 2428; // location ID: SkalkaLewa
	public const int SkalkaPrawa_Wyspa = 2429; // location ID: SkalkaPrawa
	public const int SkalkaPrawaPrzejscie_Wyspa = 2430; // location ID: SkalkaPrawaPrzejscie
	public const int WyspaKartka_Wyspa = 2431; // location ID: WyspaKartka
	public const int LodkaPozycje_Wyspa = 2432; // location ID: LodkaPozycje
	public const int LodkaMesh_Wyspa = 2433; // location ID: LodkaMesh
	/// <summary>
	/// Labedzie (2434), WodaLabedzie (2438) and WodaLabedziePrzed (2439) are three separate IDs.
	/// </summary>
	public const int Labedzie_Wyspa = 2434; // location ID: Labedzie
	public const int WindaPodloga_Wyspa = 2435; // location ID: WindaPodloga
	public const int WodaGora_Wyspa = 2436; // location ID: WodaGora
	public const int WodaDol_Wyspa = 2437; // location ID: WodaDol
	public const int WodaLabedzie_Wyspa = 2438; // location ID: WodaLabedzie
	public const int WodaLabedziePrzed_Wyspa = 2439; // location ID: WodaLabedziePrzed
	public const int WindaLiny_Wyspa = 2440; // location ID: WindaLiny
	public const int PortalA_Wyspa = 2441; // location ID: PortalA
	public const int PortalB_Wyspa = 2442; // location ID: PortalB
	public const int PortalC_Wyspa = 2443; // location ID: PortalC
	public const int PortalD_Wyspa = 2444; // location ID: PortalD
	public const int PortalE_Wyspa = 2445; // location ID: PortalE
	public const int PortalF_Wyspa = 2446; // location ID: PortalF
	/// <summary>
	/// Element slots: AIR has 4 (2447 to 2450), FLORA has 3 (2451 to 2453), WATER has 4 (2454 to
	/// 2457).
	/// </summary>
	public const int WYSPA_AIR_1_Wyspa = 2447; // location ID: WYSPA_AIR_1
	public const int WYSPA_AIR_2_Wyspa = 2448; // location ID: WYSPA_AIR_2
	public const int WYSPA_AIR_3_Wyspa = 2449; // location ID: WYSPA_AIR_3
	public const int WYSPA_AIR_4_Wyspa = 2450; // location ID: WYSPA_AIR_4
	public const int WYSPA_FLORA_1_Wyspa = 2451; // location ID: WYSPA_FLORA_1
	public const int WYSPA_FLORA_2_Wyspa = 2452; // location ID: WYSPA_FLORA_2
	public const int WYSPA_FLORA_3_Wyspa = 2453; // location ID: WYSPA_FLORA_3
	public const int WYSPA_WATER_1_Wyspa = 2454; // location ID: WYSPA_WATER_1
	public const int WYSPA_WATER_2_Wyspa = 2455; // location ID: WYSPA_WATER_2
	public const int WYSPA_WATER_3_Wyspa = 2456; // location ID: WYSPA_WATER_3
	public const int WYSPA_WATER_4_Wyspa = 2457; // location ID: WYSPA_WATER_4
	/// <summary>
	/// WyspaSkrytka_k is 2457 + k for k from 1 to 3, giving 2458 to 2460.
	/// </summary>
	public const int WyspaSkrytka1_Wyspa = 2458; // location ID: WyspaSkrytka1
	public const int WyspaSkrytka2_Wyspa = 2459; // location ID: WyspaSkrytka2
	public const int WyspaSkrytka3_Wyspa = 2460; // location ID: WyspaSkrytka3
	public const int NutkiWiezaKamien_Wyspa = 2461; // location ID: NutkiWiezaKamien
	public const int Zwisidlo_Wyspa = 2462; // location ID: Zwisidlo
	public const int WyspaTutorial_Wyspa = 2463; // location ID: WyspaTutorial
	public const int WyspaNone_Wyspa = 2464; // location ID: WyspaNone
	public const int WyspaTempItem_01_Wyspa = 2465; // location ID: WyspaTempItem_01
	public const int WyspaTempItem_02_Wyspa = 2466; // location ID: WyspaTempItem_02
	public const int WyspaTempItem_03_Wyspa = 2467; // location ID: WyspaTempItem_03
	public const int WyspaTempItem_04_Wyspa = 2468; // location ID: WyspaTempItem_04
	/// <summary>
	/// This is the last Wyspa location. The block runs 2400 to 2469, and Wieliczka's block starts
	/// at 2600.
	/// </summary>
	public const int WyspaTempItem_05_Wyspa = 2469; // location ID: WyspaTempItem_05

	#endregion

	#region Room: ZEGAR (Zegar)
	  
	// time-locked (local)
	public const int Korek2Stan = 30254;
	/// <summary>
	/// Zegar's variables run 30254 to 30272, directly after Bawialnia's last (30253).
	/// </summary>
	public const int KukulkaStan = 30255;
	public const int KladkaStan = 30256;
	public const int MamyJagody = 30257;
	public const int MamyTruskawke = 30258;
	public const int MamyRobaka = 30259;
	public const int PotrzebaRobaka = 30260;
	public const int RobakDziura = 30261;
	public const int ChceJagody = 30262;
	public const int ChceTruskawke = 30263;
	public const int DummyForAntGame = 30264;
	public const int DrzwiczkiOtwarte = 30265;
	/// <summary>
	/// HoursAngle and MinutesAngle are consecutive at 30266 and 30267.
	/// </summary>
	public const int HoursAngle = 30266;
	public const int MinutesAngle = 30267;
	public const int ZegarTempVariable_01 = 30268; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int ZegarTempVariable_02 = 30269; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int ZegarTempVariable_03 = 30270; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	public const int ZegarTempVariable_04 = 30271; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time
	/// <summary>
	/// This is the last Zegar variable. Rasputin's first, ActivePortal, is 30273.
	/// </summary>
	public const int ZegarTempVariable_05 = 30272; // this is a temporary variable that can be used by current script to fill it up with any information that will be needed in short period of time

	// Locations (global)
	public const int Zegar_Zegar = 1600; // location ID: Zegar
	public const int Robak_Zegar = 1601; // location ID: Robak
	public const int KorekZegar_Zegar = 1602; // location ID: KorekZegar
	/// <summary>
	/// Korek_k is 1602 + k for k from 1 to 6, giving 1603 to 1608. KorekZegar sits just before them
	/// at 1602.
	/// </summary>
	public const int Korek1_Zegar = 1603; // location ID: Korek1
	public const int Korek2_Zegar = 1604; // location ID: Korek2
	public const int Korek3_Zegar = 1605; // location ID: Korek3
	public const int Korek4_Zegar = 1606; // location ID: Korek4
	public const int Korek5_Zegar = 1607; // location ID: Korek5
	public const int Korek6_Zegar = 1608; // location ID: Korek6
	public const int MrowkaPracownica_Zegar = 1609; // location ID: MrowkaPracownica
	/// <summary>
	/// Mrowka_k is 1609 + k for k from 1 to 3. MrowkaPracownica takes 1609 itself.
	/// </summary>
	public const int Mrowka1_Zegar = 1610; // location ID: Mrowka1
	public const int Mrowka2_Zegar = 1611; // location ID: Mrowka2
	public const int Mrowka3_Zegar = 1612; // location ID: Mrowka3
	/// <summary>
	/// Igla_k is 1612 + k for k from 1 to 4, giving 1613 to 1616.
	/// </summary>
	public const int Igla1_Zegar = 1613; // location ID: Igla1
	public const int Igla2_Zegar = 1614; // location ID: Igla2
	public const int Igla3_Zegar = 1615; // location ID: Igla3
	public const int Igla4_Zegar = 1616; // location ID: Igla4
	public const int Kladka_Zegar = 1617; // location ID: Kladka
	public const int KladkaJagody_Zegar = 1618; // location ID: KladkaJagody
	/// <summary>
	/// There are four consecutive groups of three, with k from 1 to 3: Hole_k_Robak is 1618 + k,
	/// Hole_k_Korek is 1621 + k, Korek_k_Galaz is 1624 + k, and Dziura_k is 1627 + k. Together they
	/// cover 1619 to 1630.
	/// </summary>
	public const int Hole1_Robak_Zegar = 1619; // location ID: Hole1_Robak
	public const int Hole2_Robak_Zegar = 1620; // location ID: Hole2_Robak
	public const int Hole3_Robak_Zegar = 1621; // location ID: Hole3_Robak
	public const int Hole1_Korek_Zegar = 1622; // location ID: Hole1_Korek
	public const int Hole2_Korek_Zegar = 1623; // location ID: Hole2_Korek
	public const int Hole3_Korek_Zegar = 1624; // location ID: Hole3_Korek
	public const int Korek1_Galaz_Zegar = 1625; // location ID: Korek1_Galaz
	public const int Korek2_Galaz_Zegar = 1626; // location ID: Korek2_Galaz
	public const int Korek3_Galaz_Zegar = 1627; // location ID: Korek3_Galaz
	public const int Dziura1_Zegar = 1628; // location ID: Dziura1
	public const int Dziura2_Zegar = 1629; // location ID: Dziura2
	public const int Dziura3_Zegar = 1630; // location ID: Dziura3
	public const int MalaWskazowka_Zegar = 1631; // location ID: MalaWskazowka
	public const int DuzaWskazowka_Zegar = 1632; // location ID: DuzaWskazowka
	public const int RoslinaDuza_Zegar = 1633; // location ID: RoslinaDuza
	public const int RoslinaMala_Zegar = 1634; // location ID: RoslinaMala
	public const int Clock_Zegar = 1635; // location ID: Clock
	public const int ClockWheel_Zegar = 1636; // location ID: ClockWheel
	public const int Kukulka_Zegar = 1637; // location ID: Kukulka
	/// <summary>
	/// Pisklak1 and Pisklak2 are consecutive at 1638 and 1639.
	/// </summary>
	public const int Pisklak1_Zegar = 1638; // location ID: Pisklak1
	public const int Pisklak2_Zegar = 1639; // location ID: Pisklak2
	public const int Truskawka2_Zegar = 1640; // location ID: Truskawka2
	public const int RobakViolett_Zegar = 1641; // location ID: RobakViolett
	public const int Kartka_Zegar = 1642; // location ID: Kartka
	public const int ExitToKuchnia_Zegar = 1643; // location ID: ExitToKuchnia
	public const int ExitToTreehouseRasputin_Zegar = 1644; // location ID: ExitToTreehouseRasputin
	/// <summary>
	/// Element slots: AIR has 5 (1645 to 1649), FLORA has 5 (1650 to 1654), WATER has 4 (1655 to
	/// 1658).
	/// </summary>
	public const int ZEGAR_AIR_1_Zegar = 1645; // location ID: ZEGAR_AIR_1
	public const int ZEGAR_AIR_2_Zegar = 1646; // location ID: ZEGAR_AIR_2
	public const int ZEGAR_AIR_3_Zegar = 1647; // location ID: ZEGAR_AIR_3
	public const int ZEGAR_AIR_4_Zegar = 1648; // location ID: ZEGAR_AIR_4
	public const int ZEGAR_AIR_5_Zegar = 1649; // location ID: ZEGAR_AIR_5
	public const int ZEGAR_FLORA_1_Zegar = 1650; // location ID: ZEGAR_FLORA_1
	public const int ZEGAR_FLORA_2_Zegar = 1651; // location ID: ZEGAR_FLORA_2
	public const int ZEGAR_FLORA_3_Zegar = 1652; // location ID: ZEGAR_FLORA_3
	public const int ZEGAR_FLORA_4_Zegar = 1653; // location ID: ZEGAR_FLORA_4
	public const int ZEGAR_FLORA_5_Zegar = 1654; // location ID: ZEGAR_FLORA_5
	public const int ZEGAR_WATER_1_Zegar = 1655; // location ID: ZEGAR_WATER_1
	public const int ZEGAR_WATER_2_Zegar = 1656; // location ID: ZEGAR_WATER_2
	public const int ZEGAR_WATER_3_Zegar = 1657; // location ID: ZEGAR_WATER_3
	public const int ZEGAR_WATER_4_Zegar = 1658; // location ID: ZEGAR_WATER_4
	/// <summary>
	/// ZegarSkrytka_k is 1658 + k for k from 1 to 4, giving 1659 to 1662.
	/// </summary>
	public const int ZegarSkrytka1_Zegar = 1659; // location ID: ZegarSkrytka1
	public const int ZegarSkrytka2_Zegar = 1660; // location ID: ZegarSkrytka2
	public const int ZegarSkrytka3_Zegar = 1661; // location ID: ZegarSkrytka3
	public const int ZegarSkrytka4_Zegar = 1662; // location ID: ZegarSkrytka4
	public const int SzyszkaLewa_Zegar = 1663; // location ID: SzyszkaLewa
	public const int SzyszkaPrawa_Zegar = 1664; // location ID: SzyszkaPrawa
	public const int ZegarTempItem_01_Zegar = 1665; // location ID: ZegarTempItem_01
	public const int ZegarTempItem_02_Zegar = 1666; // location ID: ZegarTempItem_02
	public const int ZegarTempItem_03_Zegar = 1667; // location ID: ZegarTempItem_03
	public const int ZegarTempItem_04_Zegar = 1668; // location ID: ZegarTempItem_04
	/// <summary>
	/// This is the last Zegar location. The block runs 1600 to 1669, and Rasputin's block starts at
	/// 1800.
	/// </summary>
	public const int ZegarTempItem_05_Zegar = 1669; // location ID: ZegarTempItem_05

	#endregion
} // AdventureVariables
