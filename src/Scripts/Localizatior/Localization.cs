/*
 * Keeps the set of supported languages and the active one. The instance is created lazily on first
 * Instance access. The constructor adopts the platform's detected language unless one was forced,
 * stores it in the player prefs, and loads its messages. ChangeLanguage saves the new choice,
 * swaps and reloads the active language, and raises LanguageChanged. A handler can set
 * spriteTextUpdated to skip the global text refresh that otherwise follows.
 */
using UnityEngine;

public class Localization {
    public delegate void LanguaugeChangedEventHandler(LanguageChangedArgs args);
    public class LanguageChangedArgs
    {
        public Language current;
        /// <summary>
        /// Set to true by an event handler that already refreshed the text, so ChangeLanguage skips
        /// UpdateTextStrings.
        /// </summary>
        public bool spriteTextUpdated;

        public LanguageChangedArgs(Language current)
        {
            this.current = current;
            spriteTextUpdated = false;
        }
    }

    /// <summary>
    /// These values index the languages array, so its order must match them.
    /// </summary>
    public static class LanguageID
    {
        public const int English = 0;
        public const int German = 1;
        public const int Espaniol = 2;
        public const int French = 3;
        public const int Italian = 4;
        public const int Russian = 5;
        public const int Polish = 6;
        public const int Japanise = 7;
    }

    static Localization instance;
    /// <summary>
    /// Static, so it stays readable after a change without going through Instance.
    /// </summary>
    public static Language current;
    public Localization()
    {
        if (!ViolettPlayerPrefs.LanguageForced)
        {
            var detectedLang = Platform.Current.Language;

            if (detectedLang != ViolettPlayerPrefs.LanguageID)
            {
                ViolettPlayerPrefs.LanguageID = detectedLang;
            }
        }
        // The stored id must be a valid index into languages; an id outside 0–7 throws here.
        current = languages[ViolettPlayerPrefs.LanguageID];
        current.Load();
    }

    public Language[] languages = new Language[]
    {
        new Language(LanguageID.English, "English", null, "en-GB","ddd, MMM d, HH:mm",false ),new Language(LanguageID.German, "German", "_DE", "de-DE","ddd, MMM d, HH:mm",false ),
        new Language(LanguageID.Espaniol, "Espaniol", "_ES", "es-ES","ddd, MMM d, HH:mm",false ),new Language(LanguageID.French, "French", "_FR", "fr-FR","ddd, MMM d, HH:mm",false ),
        new Language(LanguageID.Italian, "Italian", "_IT", "it-IT","ddd, MMM d, HH:mm",false ),new Language(LanguageID.Russian, "Russian", "_RU", "ru-RU","ddd, MMM d, HH:mm",false ),
        new Language(LanguageID.Polish, "Polski", "_PL", "pl-Pl","ddd, MMM d yyyy, HH:mm",false ), new Language(LanguageID.Japanise, "Japanise", "_JP", "jp-JP","ddd, MMM d, HH:mm",false )
    };

    public static Localization Instance
    {
        get 
        {
            if (instance == null)
            {
                instance = new Localization();
            }
            return instance;
        }
    }

    public event LanguaugeChangedEventHandler LanguageChanged;
    protected void OnLanguageChanged(LanguageChangedArgs args)
    {
        if (LanguageChanged != null)
        {
            LanguageChanged(args);
        }
    }

    public void ChangeLanguage(int languageID)
    {
        if (current != null)
        {
            current.Unload();
        }

        // The id is saved before indexing, so an out-of-range id is stored before the lookup
        // throws.
        ViolettPlayerPrefs.LanguageID = languageID;
        current = languages[languageID];
        current.Load();

        LanguageChangedArgs args = new LanguageChangedArgs(current);
        OnLanguageChanged(args);

        if (!args.spriteTextUpdated)
        {
            UpdateTextStrings();
        }
    }

    public void UpdateTextStrings()
    {
        // FindObjectsOfTypeAll also returns inactive objects, so hidden text is refreshed as well.
        var objects = Resources.FindObjectsOfTypeAll(typeof(SpriteText)) as SpriteText[];
        for (int i = 0; i < objects.Length; i++)
        {
            objects[i].UpdateLocalizedString();
        }
    }
}
