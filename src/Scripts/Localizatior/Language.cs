/*
 * Holds one language's settings and its message table, and loads language-specific assets from
 * Resources. It tries the suffixed or subfolder version of an asset first and falls back to the
 * unsuffixed default. suffix is appended to resource names, while dirSuffix is the same text
 * without a leading underscore, used as a folder name. Load must run before lookups return
 * anything other than empty strings.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class Language {
    public string name;
    public string suffix;
    public string dirSuffix;
    public CultureInfo cultureInfo;
    public string dateFormat;
    public bool invertYesNo;
    public int languageId;

    public Dictionary<string, string> messages;

    public Language(int langid, string name, string suffix,string culInfo, string dateFormat, bool invertYesNo)
    {
        languageId = langid;
        this.name = name; 
        this.suffix = suffix;
        this.dateFormat = dateFormat;
        this.invertYesNo = invertYesNo;

        // Derivation: null or "" gives "", "_DE" gives "DE", and a suffix without an underscore is
        // kept as is.
        if (string.IsNullOrEmpty(suffix))
        {
            dirSuffix = string.Empty;
        }
        else if (suffix[0] == '_')
        {
            dirSuffix = suffix.Substring(1, suffix.Length - 1); 
        }
        else
        {
            dirSuffix = suffix;
        }

        // GetCultureInfo throws on an unknown or null name; the catch leaves cultureInfo null, so
        // the current culture is used instead.
        try
        {
            cultureInfo = CultureInfo.GetCultureInfo(culInfo);
        }
        catch { }
        if (cultureInfo == null)
        {
            cultureInfo = CultureInfo.CurrentCulture;
        }

        messages = new Dictionary<string, string>();
    }

    /// <summary>
    /// {0} receives the suffix, for example "MessagesAssets/messages_DE".
    /// </summary>
    private static readonly string MESSAGES = "MessagesAssets/messages{0}";

    public string GetLocalizedPath(string path)
    {
        // Loads the suffixed asset only to test that it exists. A null suffix formats as empty, so
        // English yields the plain path either way.
        if ((Resources.Load(string.Format(path, suffix)) as MessageAsset) == null)
        {
            return string.Format(path, string.Empty);
        }
        return string.Format(path, suffix);
    }

	public void Load()
    {
		// Cleared first because Dictionary.Add throws on a key already present, which also makes a
		// duplicate id within one asset throw.
		messages.Clear();
		string path = GetLocalizedPath (MESSAGES);
		var asset = Resources.Load(path) as MessageAsset;
		if (asset == null) Debug.Log("IS NULL  "+path);
		if (asset != null && asset.Messages != null)
		{
			for (int i = 0; i < asset.Messages.Count; i++)
			{
				messages.Add(asset.Messages[i].id, asset.Messages[i].msg);
			}
		}
    }
    public void Unload()
    {
        messages.Clear();
    }

    public string this[string id]
    {
        get { return GetMessage(id); }
    }

    public string GetMessage(string id)
    {
        // Unknown ids return an empty string rather than throwing; a null id throws in
        // ContainsKey.
        if (messages.ContainsKey(id))
        {            
            return messages[id];
        }
        return string.Empty;
    }

    public Object LoadLocalizedResource(string prefabName, System.Type type)
    {
        Object resource = null;
        if (!string.IsNullOrEmpty(suffix))
        {
            // The suffix is appended directly to the name, for example "Prefabs/Items/Key" becomes
            // "Prefabs/Items/Key_DE".
            string path = prefabName + suffix;
            resource = Resources.Load(path, type);
            if (resource != null)
            {
                return resource;
            }
        }

        resource = Resources.Load(prefabName, type);
        if (resource == null)
        {
            // Warns and returns null when neither the localized nor the default resource exists.
            Debug.LogWarning(string.Format("Localized resource \"{0}\" not found.", prefabName));
        }

        return resource;
    }

    private const string ItemPrefabsPathTemplate = "Prefabs/Items/{0}";
    public Object LoadLocalizedItem(string skinName, System.Type type)
    {
        return LoadLocalizedResource(string.Format(ItemPrefabsPathTemplate, skinName), type);
    }

    public Object LoadLocalizedItem(string skinName)
    {
        return LoadLocalizedItem(skinName, typeof(GameObject));
    }    

    public Texture2D GetLocalizedBestiaryTexture(int pageId)
    {
        // Pages are zero-based here, so page 0 loads "papier1".
        return GetLocalizedBestiaryTexture(string.Format("papier{0}", (pageId + 1)));
    }

    public Texture2D GetLocalizedBestiaryTexture(string fileName)
    {
        string path = null;
        Texture2D resource = null;

        if (string.IsNullOrEmpty(suffix))
        {
            path = string.Format("Textures/bestiariusz/{0}", fileName);
            resource = Resources.Load(path, typeof(Texture2D)) as Texture2D;
            if (resource == null)
            {
                Debug.LogWarning(string.Format("Localized bestiary texture \"{0}\", path \"{1}\" not found", fileName, path));
            }

            return resource;
        }

        // Localized textures live in a dirSuffix subfolder, for example
        // "Textures/bestiariusz/DE/papier1", with the root folder as fallback.
        path = string.Format("Textures/bestiariusz/{0}/{1}", dirSuffix, fileName);
        resource = Resources.Load(path, typeof(Texture2D)) as Texture2D;
        if (resource == null)
        {
            Debug.LogWarning(string.Format("Localized bestiary texture \"{0}\", path \"{1}\" not found...loading default", fileName, path));
            path = string.Format("Textures/bestiariusz/{0}", fileName);
            resource = Resources.Load(path, typeof(Texture2D)) as Texture2D;
            if (resource == null)
            {
                Debug.LogWarning(string.Format("Localized bestiary texture \"{0}\", path \"{1}\" not found", fileName, path));
            }
        }

        return resource;
    }


    public TextAsset LoadMenuFontAsset()
    {
        TextAsset resource = null;

        if (!string.IsNullOrEmpty(dirSuffix))
        {
            // The folder name is joined without a separator, for example "Fonts/MenuDE/font_menu";
            // "Fonts/Menu" is the fallback.
            resource = Resources.Load(
                string.Format("Fonts/Menu{0}/font_menu", dirSuffix),
                typeof(TextAsset)) as TextAsset;
        }

        if (resource == null)
        {
            resource = Resources.Load(
                "Fonts/Menu/font_menu",
                typeof(TextAsset)) as TextAsset;
        }

        return resource;
    }

    public Texture2D LoadMenuTexture()
    {
        Texture2D texture = null;

        if (!string.IsNullOrEmpty(dirSuffix))
        {
            // Same folder scheme as the font asset, loading the matching "font_menu_0" texture.
            texture = Resources.Load(
                string.Format("Fonts/Menu{0}/font_menu_0", dirSuffix),
                typeof(Texture2D)) as Texture2D;
        }

        if (texture == null)
        {
            texture = Resources.Load(
                "Fonts/Menu/font_menu_0",
                typeof(Texture2D)) as Texture2D;
        }

        return texture;
    }
}
