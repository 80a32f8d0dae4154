// Names of the Zegar variables used by its scripts (ids of AdventureVariables; 30436-30439 are new ones).
public enum ZegarekVariables
{
	/// <summary>
	/// Each value is the id of a stored adventure variable, so changing a number makes the scripts
	/// read and write a different variable.
	/// </summary>
	V_PRACUJACA_ANT_STAN = 30264,		// DummyForAntGame: the working ant (stalks, what it carries, last walk)
	V_OTWARTE_DRZWI = 30265,			// DrzwiczkiOtwarte: the cuckoo's door is open
	V_2_IGLA_1_ANT = 1613,				// Igla1_Zegar
	V_2_IGLA_2_ANT = 1614,				// Igla2_Zegar
	V_2_IGLA_3_ANT = 1615,				// Igla3_Zegar
	V_2_IGLA_4_ANT = 1616,				// Igla4_Zegar
	V_4_SZYSZKA_LEWA_WYLACZ = 1663,		// SzyszkaLewa_Zegar
	V_4_SZYSZKA_PRAWA_WYLACZ = 1664,	// SzyszkaPrawa_Zegar
	V_3_ANT_MISJA = 30436,				// new: the working ant's cork mission (ZegarekVariablesEnum._3_...)
	V_3_LOCK_MISJA = 30437,				// new: the locking ants' mission (ZegarekVariablesEnum._3_...)
	V_3_ANT_POWIEDZ_O_KLAPCE = 30438,	// new: the working ant tells about the flap
	V_CHOW_PODPOWIEDZI_REFLEKTOR = 30439	// new: hide the hints of the reflector
}
