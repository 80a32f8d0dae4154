// Values of the Zegar variables named in ZegarekVariables.
public enum ZegarekVariablesEnum
{
	_3_KOMUNIKAT_LOCK_4_ODBLOKUJ_DZIUPLE = 4,	// V_3_LOCK_MISJA: the hollow is unlocked for the working ant
	_3_WIADOMOSC_ANT_Z_KORKIEM_TRZYMAM = 5,		// V_3_ANT_MISJA: the working ant holds the cork
	_3_KOMUNIKAT_LOCK_6_ZATKAJ_KORKIEM = 6,		// V_3_ANT_MISJA: the cork lies before the hole, to plug it
	/// <summary>
	/// Both cone values are 7, so the two names are equal as values and ToString may give either
	/// name.
	/// </summary>
	_4_WYLACZONO_LEWA_SZYSZKA = 7,				// V_4_SZYSZKA_LEWA_WYLACZ: the left cone is released
	_4_WYLACZONO_PRAWA_SZYSZKA = 7				// V_4_SZYSZKA_PRAWA_WYLACZ: the right cone is released
}
