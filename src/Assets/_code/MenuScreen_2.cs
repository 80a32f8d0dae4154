/*
 * Options screen that edits music and sfx volume, help hints, language, graphics quality and
 * swipe/touch control as working copies, writing them to ViolettPlayerPrefs, Localization and
 * QualitySettings only on Apply. On entry SaveValues snapshots the stored settings and GetValues
 * loads the working copies; handlers change the copies, refresh the widgets and enable Apply.
 * Volume edits also reach SoundSystem at once, so Back and GoBack call RevertValues, which
 * restores prefs and SoundSystem from the snapshot. Quality is a 0 to 3 level where 0 means the
 * LowestQuality flag and higher values map to QualitySettings level minus one.
 */
using UnityEngine;
using System.Collections;

public class MenuScreen_2 : MenuScreen
{
	/// <summary>
	/// Values are used as indices into button, so the member order must follow that array's layout.
	/// </summary>
	private enum Buttons
	{
		Back,
		Apply,
		Lang,
		LangIcon,
		Hints,
		Control
	}
	
	/// <summary>
	/// One object per step; UpdateMusicVolume shows the first musicVolume of them, and kulkiSfx and
	/// kulkiQuality work the same way.
	/// </summary>
	public GameObject[] kulki;
	public GameObject[] kulkiSfx;
	public GameObject[] kulkiQuality;
	public ButtonBase musicSlider;
	public ButtonBase sfxSlider;
	public ButtonBase gfxSlider;
	public GameObject hintCheckbox;
	
	public BroadcastCollider musicBtn;
	public BroadcastCollider sfxBtn;
	
	private bool noswipe;
	
	/// <summary>
	/// Working copies edited by the handlers; volumes are steps 0 to 10 and quality is the 0 to 3
	/// level.
	/// </summary>
	private int sfxVolume;
	private int musicVolume;
	private bool hints;
	private int langId;
	private int quality;
	
	/// <summary>
	/// Snapshot from SaveValues; volumes stay as the stored 0 to 1 floats so RevertValues writes
	/// them back unchanged.
	/// </summary>
	private float saveMusicVolume;
	private float saveSfxVolume;
	private bool saveHints;
	private int saveLangId;
	private int saveQuality;
	private bool saveNoSwipe;

	public override void Initialize ()
	{
		base.Initialize ();
		
		button[(int)Buttons.Back].OnClick += Button_Back;
		button[(int)Buttons.Apply].OnClick += Button_Apply;
		button[(int)Buttons.Lang].OnClick += Button_LangChange;
		button[(int)Buttons.Hints].OnClick += Button_HintsChange;
		button[(int)Buttons.Control].OnClick += Button_ControlChange;
		
		// Both volume sliders share OnSlider, which tells them apart by reference.
		musicSlider.OnDrag += OnSlider;
		sfxSlider.OnDrag += OnSlider;
		gfxSlider.OnDrag += OnGfxSlider;
		
		// Dragging on these colliders snaps the volume to 0 or 10 depending on the side of the
		// slider.
		musicBtn.DragInput += musicBtn_DragInput;
		
		sfxBtn.DragInput += sfxBtn_DragInput;
		
		// Planes 1 and 2 move down twice and planes 3 to 6 up once; the later localPosition writes
		// then set the y of planes 1, 2 and 8 outright.
		Vector3 y = new Vector3(0,-1.55f,0);
		
		rightPlanes[1].transform.Translate(y);
		rightPlanes[2].transform.Translate(y);
		
		rightPlanes[1].transform.Translate(y);
		rightPlanes[2].transform.Translate(y);
		
		y = new Vector3(0,1.55f,0);		
		
		rightPlanes[3].transform.Translate(y);
		rightPlanes[4].transform.Translate(y);
		rightPlanes[5].transform.Translate(y);
		rightPlanes[6].transform.Translate(y);
		
		rightPlanes[8].gameObject.SetActive(true);
		
		Vector3 w = rightPlanes[8].transform.localPosition;
		w.y = -10.93f;
		rightPlanes[8].transform.localPosition = w;
		
		w = rightPlanes[1].transform.localPosition;
		w.y = -3.9f;
		rightPlanes[1].transform.localPosition = w;
		
		w = rightPlanes[2].transform.localPosition;
		w.y = -3.7f;
		rightPlanes[2].transform.localPosition = w;
	}
	
	void Button_ControlChange( InputPhase inputPhase, ButtonBase btn )
	{	
		// Only InputBegan is handled, so one press toggles once.
		if( inputPhase != InputPhase.InputBegan ) return;
		noswipe = !noswipe;
		
		EnableApply();
		
		// Stopping a running clip first lets rapid presses restart it.
		if( button[(int)Buttons.Control].gameObject.animation.isPlaying ) button[(int)Buttons.Control].gameObject.animation.Stop();
		// The wait uses the length of the Lang button's "lang_change" clip;
		// Control_onAnimationEnded then rewrites the label and plays "lang_change2".
		StartCoroutine("Control_onAnimationEnded", button[(int)Buttons.Lang].animation["lang_change"].length);
		button[(int)Buttons.Control].animation.Play("lang_change"); 
	}
	
	IEnumerator Control_onAnimationEnded(float time)
	{
		// Runs after the outgoing clip, updates the label inside a commit group and plays the
		// return clip.
		yield return new WaitForSeconds(time);
		
		ViolettPlayerPrefs.BeginCommitGroup();
		
		UpdateControl();
		
		ViolettPlayerPrefs.EndCommitGroup();
		
		button[(int)Buttons.Control].animation.Play("lang_change2"); 
	}
	
	void sfxBtn_DragInput( Vector3 position, BroadcastCollider broadcastCollider )
	{
		// A touch left of the slider's transform x sets 0, anything at or right of it sets 10.
		if(position.x < sfxSlider.transform.position.x) SetSfxVolume(0);
		else SetSfxVolume(10);
	}

	void musicBtn_DragInput( Vector3 position, BroadcastCollider broadcastCollider )
	{
		if(position.x < musicSlider.transform.position.x) SetMusicVolume(0);
		else SetMusicVolume(10);
	}

	void Button_HintsChange( InputPhase inputPhase, ButtonBase button )
	{	
		if( inputPhase != InputPhase.InputBegan ) return;
		// Only the working copy flips; the pref is written on Apply.
		hints = !hints;
			
		UpdateHints();
		
		EnableApply();
	}
	
	public override void OnEnter ()
	{
		// SaveValues must run before any edit so cancelling restores what was stored at entry.
		SaveValues();
		GetValues();
		
		UpdateOptionsGUI();
		
		base.OnEnter ();
	}
	
	public override void OnExit ()
	{
		base.OnExit ();
	}
	
	void Button_LangChange( InputPhase inputPhase, ButtonBase btn )
	{
		if( inputPhase != InputPhase.InputBegan ) return;
		
		var hit = TraceCollider.Instance.Hit;
		// A tap right of the button steps forward, otherwise backward, wrapping at both ends; with
		// 3 languages, forward from 2 gives 0 and backward from 0 gives 2.
		if(hit.point.x > button[(int)Buttons.Lang].transform.position.x)
		{
			if(++langId == Localization.Instance.languages.Length)	langId = 0;
		}
		else
		{
			if(--langId < 0)										langId = Localization.Instance.languages.Length - 1;
		}
		
		EnableApply();
		
		if( button[(int)Buttons.Lang].gameObject.animation.isPlaying ) button[(int)Buttons.Lang].gameObject.animation.Stop();
		// The flag icon animates alongside the label with its own clip and coroutine.
		StartCoroutine("LangChanged_onAnimationEnded", button[(int)Buttons.Lang].animation["lang_change"].length);
		button[(int)Buttons.Lang].animation.Play("lang_change"); 
		
		StartCoroutine("FlagChanged_onAnimationEnded", button[(int)Buttons.LangIcon].animation["flag_change"].length);
		button[(int)Buttons.LangIcon].animation.Play("flag_change"); 
	}
	
	IEnumerator LangChanged_onAnimationEnded(float time)
	{
		yield return new WaitForSeconds(time);
		
		ViolettPlayerPrefs.BeginCommitGroup();
		
		// Label and flag frame are refreshed between the two halves of the animation.
		UpdateLang();
		
		ViolettPlayerPrefs.EndCommitGroup();
		
		button[(int)Buttons.Lang].animation.Play("lang_change2");
	}
	
	IEnumerator FlagChanged_onAnimationEnded(float time)
	{
		yield return new WaitForSeconds(time);
		
		button[(int)Buttons.LangIcon].animation.Play("flag_change2"); 
	}
	
	public void Button_Back( InputPhase inputPhase, ButtonBase button )
	{	
		if( inputPhase != InputPhase.InputBegan ) return;
		
		// button is null when called from GoBack, so focus is cleared only for a real press.
		if(button != null) button.OnFocusOff();
		
		// Reverting also resets the SoundSystem volumes changed for preview before leaving for the
		// main screen.
		CancelOptions();
		
		ChangeScreenAfter( ViolettMenuScene.MenuScreens.Main );
	}

	public void Button_Apply( InputPhase inputPhase, ButtonBase button )
	{	
		if( inputPhase != InputPhase.InputBegan ) return;
	
		button.OnFocusOff();
		
		// Applying waits waitTime from the base screen through OnLangChangeFinished.
		StartCoroutine("OnLangChangeFinished");		
	}
	
	IEnumerator OnLangChangeFinished()
	{
		yield return new WaitForSeconds(waitTime);
		
		ViolettPlayerPrefs.BeginCommitGroup();
		
		// ApplyOptions writes the copies, makes them the new cancel point and redraws; Apply is
		// then disabled until the next edit.
		ApplyOptions();
		EnableApply(false);
		
		ViolettPlayerPrefs.EndCommitGroup();
	}
	
	public override void GoBack()
	{
		base.GoBack ();
		
		// Does nothing while the menu scene has input disabled.
		if( menuScene.IsInputEnabled() )
		{
			CancelOptions();
			
			Button_Back( InputPhase.InputBegan, null);
		}
	}
	
	public void OnGfxSlider( Vector3 position, ButtonBase button )
	{
		float valid;
		
        // Maps touch x across the collider to 0 to 3: left of it 0, right of it 3, inside
        // ceil(fraction × 3). Example: 40% across gives ceil(1.2) = 2; inside the bounds only the
        // exact left edge gives 0.
        if(position.x < button.GetCollider.bounds.min.x)
		{
            valid = 0;
		}
        else if(position.x > button.GetCollider.bounds.max.x)
		{
            valid = 3;
		}
        else
		{
            valid = (position.x - button.GetCollider.bounds.min.x) / button.GetCollider.bounds.size.x;
            valid = Mathf.Clamp(Mathf.Ceil(valid * 3), 0, 3);
		}
		
		SetQuality((int)valid);
	}
	
	public void OnSlider( Vector3 position, ButtonBase button )
	{
        float valid;
		
        // Same mapping with 10 steps; 25% across gives ceil(2.5) = 3.
        if(position.x < button.GetCollider.bounds.min.x)
		{
            valid = 0;
		}
        else if(position.x > button.GetCollider.bounds.max.x)
		{
            valid = 10;
		}
        else
		{
            valid = (position.x - button.GetCollider.bounds.min.x) / button.GetCollider.bounds.size.x;
            valid = Mathf.Clamp(Mathf.Ceil(valid * 10), 0, 10);
		}
		
		// musicSlider
		if(button == musicSlider)
			SetMusicVolume((int)valid);
		else if(button == sfxSlider)
			SetSfxVolume((int)valid);
	}
	
	void UpdateMusicVolume() 
	{	
		// musicVolume 4 shows kulki[0] to kulki[3] and hides the rest.
		for(int id=0;id<kulki.Length;id++)
		{ 
    		kulki[id].SetActive((id < musicVolume));
		}
	}
	
	void UpdateSfxVolume() 
	{	
		for(int id=0;id<kulkiSfx.Length;id++)
		{ 
    		kulkiSfx[id].SetActive((id < sfxVolume));
		}
	}
	
	void UpdateQuality() 
	{	
        for (int id = 0; id < kulkiQuality.Length; id++)
		{ 
    		kulkiQuality[id].SetActive((id < quality));
		}
	}
		
	void SaveMusicVolume()
	{
		// Converts the 0 to 10 step to the stored 0 to 1 range.
		ViolettPlayerPrefs.MusicVolume = musicVolume / 10f; 
	}
	
	void SaveSfxVolume()
	{
		ViolettPlayerPrefs.SfxVolume = sfxVolume * 0.1f;
	}
	
	public void GetValues()
	{
		// Ceil rounds between-step values up: a stored 0.35 becomes step 4.
		musicVolume = Mathf.CeilToInt(ViolettPlayerPrefs.MusicVolume * 10f);
		sfxVolume = Mathf.CeilToInt(ViolettPlayerPrefs.SfxVolume * 10f);
		hints = ViolettPlayerPrefs.AllowHelpHints;
		langId = Localization.current.languageId;
		// Level 2 without LowestQuality gives quality 3; with the flag the raw level is kept.
		quality = QualitySettings.GetQualityLevel();
		
		noswipe = ViolettPlayerPrefs.NoSwipe;
		
		if(!ViolettPlayerPrefs.LowestQuality)
		{
			quality++;
		}
	}
	
	public void SaveValues()
	{
		// Kept as floats, not steps, so a revert restores exact values.
		saveMusicVolume = ViolettPlayerPrefs.MusicVolume;
		saveSfxVolume = ViolettPlayerPrefs.SfxVolume;
		saveHints = ViolettPlayerPrefs.AllowHelpHints;
		saveLangId = Localization.current.languageId;
		saveQuality = QualitySettings.GetQualityLevel();
		
		saveNoSwipe = ViolettPlayerPrefs.NoSwipe;
		
		if(!ViolettPlayerPrefs.LowestQuality)
		{
			saveQuality++;
		}
	}
	
	public void ApplyValues()
	{
		ViolettPlayerPrefs.BeginCommitGroup();
		
		ViolettPlayerPrefs.AllowHelpHints = hints;
		ViolettPlayerPrefs.MusicVolume = musicVolume * 0.1f;
		ViolettPlayerPrefs.SfxVolume = sfxVolume * 0.1f;
		ViolettPlayerPrefs.NoSwipe = noswipe;
		
		// LanguageForced is set only when the language actually changes.
		if(Localization.current.languageId != langId)
		{
			ViolettPlayerPrefs.LanguageForced = true;
			Localization.Instance.ChangeLanguage(langId);
		}
		// Quality 0 sets level 0 with LowestQuality true; any other n sets level n - 1, so 1 also
		// lands on level 0 but without the flag.
		if(quality == 0)
		{
			QualitySettings.SetQualityLevel(quality);
			ViolettPlayerPrefs.LowestQuality = true;
		}
		else
		{
			QualitySettings.SetQualityLevel(quality - 1);
			ViolettPlayerPrefs.LowestQuality = false;
		}
		
		ViolettPlayerPrefs.EndCommitGroup();
	}
	
	public void RevertValues()
	{
		ViolettPlayerPrefs.BeginCommitGroup();
		
		ViolettPlayerPrefs.AllowHelpHints = saveHints;
		ViolettPlayerPrefs.MusicVolume = saveMusicVolume;
		ViolettPlayerPrefs.SfxVolume = saveSfxVolume;
		ViolettPlayerPrefs.NoSwipe = saveNoSwipe;
		
		// Sliders preview through SoundSystem, so it is reset along with the prefs.
		SoundSystem.Instance.MusicVolume = saveMusicVolume;
		SoundSystem.Instance.SfxVolume = saveSfxVolume;
		
		// Unlike ApplyValues this leaves LanguageForced untouched.
		if(Localization.current.languageId != saveLangId)
		{
			Localization.Instance.ChangeLanguage(saveLangId);
		}
		if(saveQuality == 0)
		{
			QualitySettings.SetQualityLevel(saveQuality);
			ViolettPlayerPrefs.LowestQuality = true;
		}
		else
		{
			QualitySettings.SetQualityLevel(saveQuality - 1);
			ViolettPlayerPrefs.LowestQuality = false;
		}
		
		ViolettPlayerPrefs.EndCommitGroup();
	}
	
	void EnableApply( bool state = true )
	{
		// Skips SetEnable when Apply already has the requested state.
		if( state == button[(int)Buttons.Apply].IsButtonEnabled ) return;
		
		button[(int)Buttons.Apply].SetEnable( state );
	}
	
	void SetMusicVolume( int volume )
	{
		// SoundSystem is set on every call for live preview; widgets and Apply react only when the
		// step changes.
		SoundSystem.Instance.MusicVolume = volume / 10f;
		if(musicVolume != volume)
		{
			musicVolume = volume;
			UpdateMusicVolume();
			
			EnableApply();
		}
	}
	
	void SetSfxVolume( int volume )
	{
		SoundSystem.Instance.SfxVolume = volume / 10f;
		if(sfxVolume != volume)
		{
			sfxVolume = volume;
			UpdateSfxVolume();
			
			EnableApply();
		}
	}
	
	void SetQuality( int qty )
	{
		// Only the widgets change here; QualitySettings waits for Apply.
		if(quality != qty)
		{
			quality = qty;
			UpdateQuality();
			
			EnableApply();
		}
	}
	
	public static int GetSuperGUIFrameFromLanguagueId(int langId)
	{
		return (langId + 9);
	}
	
	private void CancelOptions()
	{
		RevertValues();				
		UpdateOptionsGUI();
	}
	
	private void ApplyOptions()
	{
		// SaveValues after ApplyValues makes the applied values the new cancel point.
		ApplyValues();
		SaveValues();		
		UpdateOptionsGUI();
	}
	
	private void UpdateOptionsGUI()
	{
		UpdateMusicVolume();
		UpdateSfxVolume();
		UpdateLang();
		UpdateControl();
		UpdateHints();
		UpdateQuality();
	}
	
	void UpdateHints()
	{
		hintCheckbox.SetActive( hints );
	}
	
	void UpdateLang()
	{
		string field = "M_Lang{0}";
		
		// A language with no suffix falls back to "_EN", giving the key "M_Lang_EN".
		string code = Localization.Instance.languages[langId].suffix;
		if(string.IsNullOrEmpty(code)) code = "_EN";
		
		button[(int)Buttons.Lang].text.Text = Localization.current[string.Format(field, code)];
		button[(int)Buttons.LangIcon].background.GetComponent<Sprite>().ChangeFrame2(GetSuperGUIFrameFromLanguagueId(langId),Vector3.zero,true);
	}
	
	void UpdateControl()
	{
		// noswipe true shows "M_Touch", false shows "M_Swipe".
		button[(int)Buttons.Control].text.Text = Localization.current[(noswipe)?"M_Touch":"M_Swipe"];
	}
}
