/// <summary>
/// Bestiary page.
/// </summary>
public enum BestiaryPage
{
	Start = 0,
	Fairies, //Wróżki
	Pinchers, // Szczypawki
	HerSpiderness, // Jej Pajęczość
	Bookwordm, // Księgomolowie
	Marmoles, // Marmoły
	Swans, // Żwawe Łabądki
	WeEvil, // My Zło
	Cockroaches, // Karalecznicy
	Termites, // Termity
	HauntedKettle, // Nawiedzony Czajnik
	Gnomes, // Gnomy
	Frogs, // Żabwiki
	/// <summary>
	/// Snails is pinned to 14, skipping 13 after Frogs (12). Value 16 is also unused, between
	/// BearedTurtle and JeavelsomeBeaver.
	/// </summary>
	Snails = 14, // Czarne Ślimaki
	BearedTurtle = 15, //Brodaste Żółwie
	JeavelsomeBeaver = 17, // Strojne Bobry
	Cuckoo = 18, // Kukuwaja
	Grasshopper = 19, // Sprężyk pospolity
	Catepillars = 20
}
