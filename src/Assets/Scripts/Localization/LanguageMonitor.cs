/*
 * Keeps on-screen SpriteText labels in step with the chosen language. Start subscribes to the
 * Localization language event and applies the saved language ID. Each change then makes every
 * assigned label re-read its localized string. OnDestroy removes the subscription. The texture
 * helpers can swap a main texture across a set of materials and unload the textures that were
 * replaced.
 */
using UnityEngine;
using System.Collections.Generic;

public class LanguageMonitor : MonoBehaviour 
{

	public SpriteText[] smallSpriteText = null;
	public SpriteText[] spriteText = null;

	void Awake()
	{
		DuplicateAllMaterials();
	}

	void DuplicateAllMaterials()
	{
	}
	
	// Use this for initialization
	void Start ()
	{
		// The language change is wrapped in a commit group, so the Begin and End calls must stay
		// paired around it.
		ViolettPlayerPrefs.BeginCommitGroup();
		Localization.Instance.LanguageChanged += LanguageChanged;
		Localization.Instance.ChangeLanguage( ViolettPlayerPrefs.LanguageID );
		ViolettPlayerPrefs.EndCommitGroup();
	}
	
	void OnDestroy()
	{
		// Unsubscribing here keeps the Localization singleton from calling into a destroyed
		// component.
		Localization.Instance.LanguageChanged -= LanguageChanged;
	}
	 
	void LanguageChanged(Localization.LanguageChangedArgs args)
	{
		ReplaceFontAtlases( args );
	}
	
	public void ReplaceFontAtlases( Localization.LanguageChangedArgs args)
	{
		if (DebuggerLog.PlayerPrefs)
		{
			Debug.Log("OnLanguageChanged: " + Localization.current.cultureInfo.Name);
		}	
		
		// Marks the event arguments so that whoever raised the change can see the labels were
		// refreshed.
		args.spriteTextUpdated = true;		

		// Both arrays must be assigned; a null array throws here.
		for(int i =0; i< smallSpriteText.Length; i++)
		{
			smallSpriteText[i].UpdateLocalizedString();
		}
		for(int i =0; i< spriteText.Length; i++)
		{
			spriteText[i].UpdateLocalizedString();
		}
	}
	
	void UnloadTextures( ref List<Texture2D> texs )
	{
		for(int i =0; i< texs.Count; i++)
		{
			Resources.UnloadAsset(texs[i] );
		}
		// Because the list is passed by ref, this clears the caller's variable, not only the local
		// copy.
		texs = null;
	}

	bool ReplaceTexture( List<Material> mats, Texture2D tex, out List<Texture2D> removed )
	{
		bool ret = false;
		removed = new List<Texture2D>();
		for(int i =0; i< mats.Count; i++)
		{
			// Only materials that expose _MainTex are changed; the result is true if at least one
			// was.
			if(mats[i].HasProperty( "_MainTex"))
			{
				Texture2D mainTexture = mats[i].mainTexture as Texture2D;
				// Each old texture is recorded once, and never the new texture itself, so the
				// removed list can be unloaded without unloading the replacement.
				if ( mainTexture != null && 
					 mainTexture != tex && 
					!removed.Contains(mainTexture) )
				{
					removed.Add ( mainTexture );
				}
				mats[i].mainTexture = tex;
				ret = true;
			}
		}
		return ret;
	}
	
	protected List<Material> GetMaterials( SpriteText[] objs )
	{
		List<Material> mats = new List<Material>();
		for(int i = 0; i< objs.Length; i++ )
		{
			Renderer ren = objs[i].GetComponent<Renderer>();
			if(ren != null )
			{
				// sharedMaterials are the shared assets, so edits to them affect every renderer
				// that uses them; Contains keeps each material only once.
				Material[] materials = ren.sharedMaterials;
				
				if(materials != null && materials.Length > 0)
				{
					for( int j = 0; j< materials.Length; j++)
					{
						if(!mats.Contains( materials[j] ))
						{
							mats.Add(materials[j]);
						}
					}
				}
			}
		}
		return mats;
	}
}
