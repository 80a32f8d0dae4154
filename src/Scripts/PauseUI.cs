/*
 * Runs the in-game pause menu. The pause button toggles between paused and running, and menu
 * transitions are chains of staggered "button_show" animations. Each onAnimationEnded handler
 * subscribes the next step and removes itself when it fires, moving between the main pause
 * buttons, the options panel and the save-slot panel. Scene input is disabled while a transition
 * plays; it comes back when a handler re-enables it or puts pauseCameraData back on TraceCollider.
 * Options edits live in local fields, with a snapshot taken when options open, and closing the
 * panel either applies the edits or reverts to that snapshot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PauseUI : MonoBehaviour
{
	/// <summary>
	/// The ordinals line up with the numeric indexes used into button, player and buttonClick: 0
	/// Continue, 3 Pause, 6 Apply, 7 Back, 14 LoadSaveBack and so on.
	/// </summary>
	public enum ButtonType
	{
		Continue,
		Save,
		Options,
		Pause,
		Language,
		Music,
		Apply,
		Back,
		LangChange,
		LangIcon,
		Hints,
		Sfx,
		ChangeSlot,
		LoadGame,
		LoadSaveBack,
		ControlChange,
		Control
	}

	public Camera cameraUI;

	public GameObject rightButtons;

	public GameObject optionsButtons;

	public GuiLoadSave guiLoadSave;

	public Collider rayStoper;

	public Sprite pauseSprite;

	public GameObject halfFade;

	/// <summary>
	/// ButtonClick maps a pressed button back to its index with IndexOf, so a button's position in
	/// this list decides which case handles it.
	/// </summary>
	public List<Button> button;

	/// <summary>
	/// Click animations per index; ButtonClick plays one and hooks the handler that runs when it
	/// ends.
	/// </summary>
	public AnimationPlayer[] buttonClick;

	/// <summary>
	/// Show/hide animations per index. While one is playing, clicks on that index are ignored.
	/// </summary>
	public AnimationPlayer[] player;

	public ButtonBase musicSlider;

	public ButtonBase sfxSlider;

	/// <summary>
	/// Music volume pips; the first musicVolume of them are shown, so a volume of 4 lights indexes
	/// 0 to 3.
	/// </summary>
	public GameObject[] kulki;

	public GameObject[] kulkiSfx;

	public GameObject hintCheckbox;

	private bool isPaused;

	/// <summary>
	/// Set by the Save path so that UnPauseGame leaves halfFade visible while the scene moves to
	/// the menu.
	/// </summary>
	private bool wantExit;

	/// <summary>
	/// sfxVolume and musicVolume are steps from 0 to 10, not the 0 to 1 values stored in
	/// preferences.
	/// </summary>
	private int sfxVolume;

	private int musicVolume;

	private bool hints;

	private int langId;

	private bool noswipe;

	/// <summary>
	/// The save* fields are the snapshot SaveValues takes, which RevertValues writes back on
	/// cancel.
	/// </summary>
	private float saveMusicVolume;

	private float saveSfxVolume;

	private bool saveHints;

	private int saveLangId;

	private bool savenoswipe;

	/// <summary>
	/// Chosen by Apply (true) or Back (false) before CloseOptions, and read once in
	/// StartHideOptions.
	/// </summary>
	private bool wantApply;

	/// <summary>
	/// Set when unpausing straight from the options panel, so that UnPauseGame reverts the
	/// unapplied edits.
	/// </summary>
	private bool wantCancelOptions;

	/// <summary>
	/// Set when unpausing straight from the slot panel, so that UnPauseGame also shuts that panel
	/// down.
	/// </summary>
	private bool exitFromGUILoadSave;

	private float screenWidth;

	public bool IsPaused
	{
		get
		{
			return isPaused;
		}
	}

	private void Start()
	{
		Initialize();
	}

	/// <summary>
	/// Leaves the menu unpaused, with options and the slot panel hidden. Most buttons go through
	/// ButtonClick on touch begin. Hints toggles directly, and the language and control buttons use
	/// OnClick, which passes an input phase.
	/// </summary>
	public void Initialize()
	{
		button[3].gameObject.SetActive(true);
		SetStartPosition();
		isPaused = false;
		rayStoper.enabled = false;
		pauseSprite.ChangeFrame("PAUSE_SPRITE");
		halfFade.SetActive(false);
		// The renderer is switched on while the object is still inactive, so halfFade shows as
		// soon as PauseGame activates it.
		halfFade.renderer.enabled = true;
		button[3].OnTouchBegin += PauseButtonClick;
		button[0].OnTouchBegin += ButtonClick;
		button[1].OnTouchBegin += ButtonClick;
		button[2].OnTouchBegin += ButtonClick;
		button[12].OnTouchBegin += ButtonClick;
		button[13].OnTouchBegin += ButtonClick;
		button[14].OnTouchBegin += ButtonClick;
		button[4].OnTouchBegin += ButtonClick;
		button[5].OnTouchBegin += ButtonClick;
		button[6].OnTouchBegin += ButtonClick;
		button[7].OnTouchBegin += ButtonClick;
		button[10].OnTouchBegin += HintsClick;
		button[8].OnClick += Button_LangChange;
		button[9].OnClick += Button_LangChange;
		button[15].OnClick += Button_ControlChange;
		optionsButtons.SetActive(false);
		guiLoadSave.gameObject.SetActive(false);
		SetButtonsActive(false);
	}

	private void Update()
	{
	}

	private void ButtonClick(ButtonBase button)
	{
		// An index of -1 means the button is not in the list. This includes a null result from the
		// cast when the sender is not a Button.
		int num = this.button.IndexOf(button as Button);
		if (num < 0)
		{
			Debug.LogWarning("Unknown button pressed " + button.name, button);
		}
		else
		{
			if (player[num].IsPlaying)
			{
				return;
			}
			// The click animation plays before the switch, so indexes with no case (4 or 5) still
			// animate, but hit the default return and keep input enabled.
			buttonClick[num].Play();
			switch (num)
			{
			case 0:
				buttonClick[num].onAnimationEnded += ContinueEnded;
				break;
			case 1:
				if (AdventureScene.Exists)
				{
					// The game is saved immediately; the trip to the menu waits for the click
					// animation to end in SaveEnded.
					AdventureScene.Instance.SaveFromGUIExit();
				}
				buttonClick[num].onAnimationEnded += SaveEnded;
				break;
			case 2:
				buttonClick[num].onAnimationEnded += OptionsEnded;
				break;
			case 7:
				buttonClick[num].onAnimationEnded += BackEnded;
				break;
			case 6:
				buttonClick[num].onAnimationEnded += ApplyEnded;
				break;
			case 13:
				// The mode must be set before the slot panel opens. Indexes 12 and 13 share
				// LoadGameEnded, which unhooks it from both.
				guiLoadSave.mode = GuiLoadSave.Mode.LoadGame;
				buttonClick[num].onAnimationEnded += LoadGameEnded;
				break;
			case 12:
				guiLoadSave.mode = GuiLoadSave.Mode.ChangeSlot;
				buttonClick[num].onAnimationEnded += LoadGameEnded;
				break;
			case 14:
				buttonClick[num].onAnimationEnded += LoadSaveBackEnded;
				break;
			default:
				return;
			}
			// Input stays off until the chosen end handler re-enables it or restores the pause
			// cameras.
			AdventureScene.Instance.DisableInput();
		}
	}

	private void ContinueEnded(string clipName)
	{
		buttonClick[0].onAnimationEnded -= ContinueEnded;
		AdventureScene.Instance.EnableInput();
		UnPauseButton();
	}

	private void SaveEnded(string clipName)
	{
		wantExit = true;
		buttonClick[1].onAnimationEnded -= SaveEnded;
		AdventureScene.Instance.EnableInput();
		UnPauseButton();
		// Clearing the TraceCollider cameras stops any UI hit testing while the scene switches to
		// the menu.
		AdventureScene.Instance.SetLocation(Location.Menu);
		TraceCollider.Instance.cameras = TraceCollider.NullCameraData;
	}

	private void OptionsEnded(string clipName)
	{
		buttonClick[2].onAnimationEnded -= OptionsEnded;
		// Each main button replays button_show from the clip's end (the hide direction). The start
		// offsets grow by 0.03, so the buttons leave one after another. player[0] leaves last, and
		// its end opens the options panel.
		player[2].Play("button_show", button[2].animation["button_show"].length, -1f, -1f);
		player[1].Play("button_show", button[1].animation["button_show"].length + 0.03f, -1f, -1f);
		player[12].Play("button_show", button[12].animation["button_show"].length + 0.06f, -1f, -1f);
		player[13].Play("button_show", button[13].animation["button_show"].length + 0.09f, -1f, -1f);
		player[0].Play("button_show", button[0].animation["button_show"].length + 0.12f, -1f, -1f);
		player[0].onAnimationEnded += StartShowOptions;
		AdventureScene.Instance.DisableInput();
	}

	private void BackEnded(string clipName)
	{
		buttonClick[7].onAnimationEnded -= BackEnded;
		wantApply = false;
		CloseOptions();
	}

	private void ApplyEnded(string clipName)
	{
		buttonClick[6].onAnimationEnded -= ApplyEnded;
		wantApply = true;
		CloseOptions();
	}

	private void LoadGameEnded(string clipName)
	{
		if (DebuggerLog.SaveGameSystem)
		{
			Debug.Log("LOADGAME");
		}
		buttonClick[13].onAnimationEnded -= LoadGameEnded;
		buttonClick[12].onAnimationEnded -= LoadGameEnded;
		player[2].Play("button_show", button[2].animation["button_show"].length, -1f, -1f);
		player[1].Play("button_show", button[1].animation["button_show"].length + 0.03f, -1f, -1f);
		player[12].Play("button_show", button[12].animation["button_show"].length + 0.06f, -1f, -1f);
		player[13].Play("button_show", button[13].animation["button_show"].length + 0.09f, -1f, -1f);
		player[0].Play("button_show", button[0].animation["button_show"].length + 0.12f, -1f, -1f);
		// This is the same hide sequence as for options, but it ends by opening the slot panel
		// instead.
		player[0].onAnimationEnded += StartShowLoadGameSlot;
		AdventureScene.Instance.DisableInput();
	}

	private void StartShowLoadGameSlot(string clipName)
	{
		player[0].onAnimationEnded -= StartShowLoadGameSlot;
		guiLoadSave.gameObject.SetActive(true);
		// Save info is rescanned each time the panel opens, so the slots reflect saves made since
		// the last visit.
		guiLoadSave.RescanSaveGamesInfo();
		button[14].SetActive(true);
		player[14].Play("button_show");
		guiLoadSave.MoveIn();
		player[14].onAnimationEnded += OnLoadSaveBackVisible;
	}

	private void OnLoadSaveBackVisible(string clipName)
	{
		if (DebuggerLog.SaveGameSystem)
		{
			Debug.Log("LOADSAVE VISIBLE");
		}
		player[14].onAnimationEnded -= OnLoadSaveBackVisible;
		AdventureScene.Instance.EnableInput();
	}

	public void BackToOptionsFromLoadSave()
	{
		// Lets the slot panel run the same back path as the back button. The handler ignores the
		// clip name, so an empty one is passed.
		LoadSaveBackEnded(string.Empty);
	}

	private void LoadSaveBackEnded(string clipName)
	{
		buttonClick[14].onAnimationEnded -= LoadSaveBackEnded;
		// While the slot panel reports it should not close, only input is restored and the panel
		// stays.
		if (!guiLoadSave.ShouldClose())
		{
			AdventureScene.Instance.EnableInput();
			return;
		}
		player[14].Play("button_show", button[14].animation["button_show"].length, -1f, -1f);
		guiLoadSave.MoveOut();
		player[14].onAnimationEnded += ShowPauseMenuAfterLoadSave;
	}

	private void ShowPauseMenuAfterLoadSave(string clipName)
	{
		player[14].onAnimationEnded -= ShowPauseMenuAfterLoadSave;
		button[14].SetActive(false);
		guiLoadSave.gameObject.SetActive(false);
		player[0].Play("button_show");
		// Negative offsets delay the later buttons: player[0] starts at once and player[2] starts
		// 0.12 later. The end of player[2]'s animation restores the pause cameras.
		player[13].Play("button_show", -0.03f);
		player[12].Play("button_show", -0.06f);
		player[1].Play("button_show", -0.09f);
		player[2].Play("button_show", -0.12f);
		player[2].onAnimationEnded += ButtonShownFromLoadSavePath;
	}

	private void ButtonShownFromLoadSavePath(string clipName)
	{
		player[2].onAnimationEnded -= ButtonShownFromLoadSavePath;
		TraceCollider.Instance.cameras = AdventureScene.Instance.pauseCameraData;
	}

	/// <summary>
	/// Hides the seven options widgets in a staggered order. player[7] goes last, and its end swaps
	/// back to the main buttons in StartHideOptions.
	/// </summary>
	private void CloseOptions()
	{
		player[4].Play("button_show", button[4].animation["button_show"].length, -1f, -1f);
		player[5].Play("button_show", button[5].animation["button_show"].length + 0.03f, -1f, -1f);
		player[11].Play("button_show", button[11].animation["button_show"].length + 0.06f, -1f, -1f);
		player[10].Play("button_show", button[10].animation["button_show"].length + 0.09f, -1f, -1f);
		player[16].Play("button_show", button[10].animation["button_show"].length + 0.1f, -1f, -1f);
		player[6].Play("button_show", button[6].animation["button_show"].length + 0.12f, -1f, -1f);
		player[7].Play("button_show", button[7].animation["button_show"].length + 0.15f, -1f, -1f);
		player[7].onAnimationEnded += StartHideOptions;
		AdventureScene.Instance.DisableInput();
	}

	private void StartShowOptions(string clipName)
	{
		player[0].onAnimationEnded -= StartShowOptions;
		optionsButtons.SetActive(true);
		rightButtons.SetActive(false);
		// The snapshot is taken before GetValues loads the editable copies, so a later cancel
		// restores what was stored on entry. Apply starts disabled because nothing has changed
		// yet.
		SaveValues();
		GetValues();
		UpdateOptionsGUI();
		EnableApply(false);
		player[4].Play("button_show");
		player[5].Play("button_show", -0.03f);
		player[11].Play("button_show", -0.06f);
		player[10].Play("button_show", -0.09f);
		player[16].Play("button_show", -0.1f);
		player[6].Play("button_show", -0.12f);
		player[7].Play("button_show", -0.15f);
		player[7].onAnimationEnded += OptionsButtonShown;
	}

	/// <summary>
	/// SetEnable is only called when the state actually differs from the current one.
	/// </summary>
	private void EnableApply(bool state = true)
	{
		if (state != button[6].IsButtonEnabled)
		{
			button[6].SetEnable(state);
		}
	}

	private void OptionsButtonShown(string clipName)
	{
		player[7].onAnimationEnded -= OptionsButtonShown;
		TraceCollider.Instance.cameras = AdventureScene.Instance.pauseCameraData;
	}

	private void HintsClick(ButtonBase button)
	{
		// Only the local copy changes; the preference is written on Apply.
		hints = !hints;
		UpdateHints();
		EnableApply();
	}

	private void Button_LangChange(InputPhase inputPhase, ButtonBase btn)
	{
		// Only phase 0 is acted on, so one press steps the language once.
		if (inputPhase != 0)
		{
			return;
		}
		RaycastHit hit = TraceCollider.Instance.Hit;
		float x = hit.point.x;
		Vector3 position = button[8].transform.position;
		// A tap right of button[8]'s centre moves to the next language and a tap left of it moves
		// to the previous one, wrapping at both ends. With 3 languages, langId 2 stepping right
		// becomes 0, and langId 0 stepping left becomes 2.
		if (x > position.x)
		{
			if (++langId == Localization.Instance.languages.Length)
			{
				langId = 0;
			}
		}
		else if (--langId < 0)
		{
			langId = Localization.Instance.languages.Length - 1;
		}
		EnableApply();
		// A running animation is stopped so that a quick second tap restarts the swap.
		if (player[8].IsPlaying)
		{
			player[8].StopAnimation();
		}
		// The label text changes in the middle of the animation: lang_change ends, UpdateLang
		// runs, then lang_change2 plays.
		player[8].onAnimationEnded += LangChanged_onAnimationEnded;
		player[8].Play("lang_change");
		player[9].onAnimationEnded += LangIcon_onAnimationEnded;
		player[9].Play("flag_change");
	}

	private void Button_ControlChange(InputPhase inputPhase, ButtonBase btn)
	{
		if (inputPhase != 0)
		{
			return;
		}
		noswipe = !noswipe;
		EnableApply();
		if (player[15].IsPlaying)
		{
			player[15].StopAnimation();
		}
		player[15].onAnimationEnded += ControlChanged_onAnimationEnded;
		player[15].Play("lang_change");
	}

	private void ControlChanged_onAnimationEnded(string name)
	{
		player[15].onAnimationEnded -= ControlChanged_onAnimationEnded;
		UpdateControl();
		player[15].Play("lang_change2");
	}

	private void LangIcon_onAnimationEnded(string name)
	{
		player[9].onAnimationEnded -= LangIcon_onAnimationEnded;
		player[9].Play("flag_change2");
	}

	private void LangChanged_onAnimationEnded(string name)
	{
		player[8].onAnimationEnded -= LangChanged_onAnimationEnded;
		UpdateLang();
		player[8].Play("lang_change2");
	}

	public static int GetSuperGUIFrameFromLanguagueId(int langId)
	{
		// Sprite frames for language flags start at 9, so langId 2 uses frame 11.
		return 9 + langId;
	}

	private void CancelOptions()
	{
		RevertValues();
		UpdateOptionsGUI();
	}

	private void ApplyOptions()
	{
		ApplyValues();
		// The snapshot is re-taken after applying, so a later cancel returns to the applied values
		// rather than the older ones.
		SaveValues();
		UpdateOptionsGUI();
	}

	private void UpdateOptionsGUI()
	{
		UpdateMusicVolume();
		UpdateSfxVolume();
		UpdateLang();
		UpdateHints();
		UpdateControl();
	}

	private void UpdateHints()
	{
		hintCheckbox.SetActive(hints);
	}

	private void UpdateLang()
	{
		// The key is built from the language suffix, falling back to _EN when the suffix is empty,
		// which gives the key M_Lang_EN.
		string format = "M_Lang{0}";
		string text = Localization.Instance.languages[langId].suffix;
		if (string.IsNullOrEmpty(text))
		{
			text = "_EN";
		}

		button[8].text.Text = Localization.current[string.Format(format, text)];
		button[9].background.GetComponent<Sprite>().ChangeFrame2(GetSuperGUIFrameFromLanguagueId(langId), Vector3.zero, true);
	}

	private void UpdateControl()
	{
		button[15].text.Text = Localization.current[noswipe ? "M_Touch" : "M_Swipe"];
	}

	private void StartHideOptions(string clipName)
	{
		player[7].onAnimationEnded -= StartHideOptions;
		// The options panel is swapped for the main buttons before applying or cancelling.
		// wantApply is cleared, so the next close defaults to cancel.
		optionsButtons.SetActive(false);
		rightButtons.SetActive(true);
		if (wantApply)
		{
			wantApply = false;
			ApplyOptions();
		}
		else
		{
			CancelOptions();
		}
		player[0].Play("button_show");
		player[13].Play("button_show", -0.03f);
		player[12].Play("button_show", -0.06f);
		player[1].Play("button_show", -0.09f);
		player[2].Play("button_show", -0.12f);
		player[2].onAnimationEnded += ButtonShown;
	}

	private void PauseButtonClick(ButtonBase button)
	{
		TogglePause();
	}

	public void TogglePause(bool immediate = false)
	{
		// immediate skips the staggered entry and exit animations.
		if (isPaused)
		{
			UnPauseButton(immediate);
		}
		else
		{
			PauseGame(immediate);
		}
	}

	private void PauseGame(bool immediate)
	{
		isPaused = true;
		rayStoper.enabled = true;
		pauseSprite.ChangeFrame("PLAY_SPRITE");
		halfFade.SetActive(true);
		// The language comes from the stored preference. The raw language name set on button[8]
		// stays until UpdateLang writes the localized label.
		langId = ViolettPlayerPrefs.LanguageID;
		button[8].text.Text = Localization.Instance.languages[langId].name;
		button[14].SetActive(false);
		AdventureScene.Instance.PauseGame();
		AdventureScene.Instance.DisableInput();
		SetButtonsActive(true);
		button[1].SetEnable(true);
		if (immediate)
		{
			// Starting every clip at time 1 shows the buttons at once, so the pause cameras can be
			// restored right away instead of waiting for ButtonShown.
			player[0].Play("button_show", 1f);
			player[13].Play("button_show", 1f);
			player[12].Play("button_show", 1f);
			player[1].Play("button_show", 1f);
			player[2].Play("button_show", 1f);
			TraceCollider.Instance.cameras = AdventureScene.Instance.pauseCameraData;
		}
		else
		{
			player[0].Play("button_show");
			player[13].Play("button_show", -0.03f);
			player[12].Play("button_show", -0.06f);
			player[1].Play("button_show", -0.09f);
			player[2].Play("button_show", -0.12f);
			player[2].onAnimationEnded += ButtonShown;
		}
		// The slider handlers are added here and removed in UnPauseButton, so dragging only
		// changes volume while paused.
		musicSlider.OnDrag += OnSlider;
		sfxSlider.OnDrag += OnSlider;
	}

	public void OnSlider(Vector3 position, ButtonBase button)
	{
		float num;
		// Maps the x position over the slider's collider to a step from 0 to 10, rounding up. With
		// bounds starting at 0 and 4 wide, x = 1.3 gives 0.325, which becomes 3.25 and rounds up
		// to step 4. Points left or right of the bounds give 0 or 10.
		if (position.x < button.GetCollider.bounds.min.x)
		{
			num = 0f;
		}
		else if (position.x > button.GetCollider.bounds.max.x)
		{
			num = 10f;
		}
		else
		{
			num = (float)((position.x - button.GetCollider.bounds.min.x) / button.GetCollider.bounds.size.x);
			num = Mathf.Clamp(Mathf.Ceil((float)(num * 10f)), 0f, 10f);
		}
		// Casting to UnityEngine.Object makes the comparison use Unity's object equality.
		if ((UnityEngine.Object)button == (UnityEngine.Object)musicSlider)
		{
			SetMusicVolume((int)num);
		}
		else if ((UnityEngine.Object)button == (UnityEngine.Object)sfxSlider)
		{
			SetSfxVolume((int)num);
		}
	}

	private void UpdateMusicVolume()
	{
		for (int i = 0; i < kulki.Length; i++)
		{
			kulki[i].SetActive(i < musicVolume);
		}
	}

	private void UpdateSfxVolume()
	{
		for (int i = 0; i < kulkiSfx.Length; i++)
		{
			kulkiSfx[i].SetActive(i < sfxVolume);
		}
	}

	private void SaveMusicVolume()
	{
		ViolettPlayerPrefs.MusicVolume = (float)musicVolume / 10f;
	}

	private void SaveSfxVolume()
	{
		ViolettPlayerPrefs.SfxVolume = (float)sfxVolume * 0.1f;
	}

	public void GetValues()
	{
		// CeilToInt rounds up, so a stored 0.35 becomes step 4.
		musicVolume = Mathf.CeilToInt(ViolettPlayerPrefs.MusicVolume * 10f);
		sfxVolume = Mathf.CeilToInt(ViolettPlayerPrefs.SfxVolume * 10f);
		hints = ViolettPlayerPrefs.AllowHelpHints;
		langId = Localization.current.languageId;
		noswipe = ViolettPlayerPrefs.NoSwipe;
	}

	public void SaveValues()
	{
		saveMusicVolume = ViolettPlayerPrefs.MusicVolume;
		saveSfxVolume = ViolettPlayerPrefs.SfxVolume;
		saveHints = ViolettPlayerPrefs.AllowHelpHints;
		saveLangId = Localization.current.languageId;
		savenoswipe = ViolettPlayerPrefs.NoSwipe;
	}

	public void ApplyValues()
	{
		// The preference writes are grouped into one commit. A language change also sets
		// LanguageForced. Sound volumes are not set here because the sliders already set them
		// live.
		ViolettPlayerPrefs.BeginCommitGroup();
		ViolettPlayerPrefs.AllowHelpHints = hints;
		ViolettPlayerPrefs.MusicVolume = (float)musicVolume * 0.1f;
		ViolettPlayerPrefs.SfxVolume = (float)sfxVolume * 0.1f;
		ViolettPlayerPrefs.NoSwipe = noswipe;
		if (Localization.current.languageId != langId)
		{
			ViolettPlayerPrefs.LanguageForced = true;
			Localization.Instance.ChangeLanguage(langId);
		}
		ViolettPlayerPrefs.EndCommitGroup();
	}

	public void RevertValues()
	{
		ViolettPlayerPrefs.BeginCommitGroup();
		ViolettPlayerPrefs.AllowHelpHints = saveHints;
		ViolettPlayerPrefs.MusicVolume = saveMusicVolume;
		ViolettPlayerPrefs.SfxVolume = saveSfxVolume;
		ViolettPlayerPrefs.NoSwipe = savenoswipe;
		// The live slider previews are undone by pushing the saved volumes back into the sound
		// system.
		SoundSystem.Instance.MusicVolume = saveMusicVolume;
		SoundSystem.Instance.SfxVolume = saveSfxVolume;
		if (Localization.current.languageId != saveLangId)
		{
			Localization.Instance.ChangeLanguage(saveLangId);
		}
		ViolettPlayerPrefs.EndCommitGroup();
	}

	private void SetMusicVolume(int volume)
	{
		// The sound system gets the new volume on every drag for a live preview. The pips and the
		// Apply button only update when the step changes.
		SoundSystem.Instance.MusicVolume = (float)volume / 10f;
		if (musicVolume != volume)
		{
			musicVolume = volume;
			UpdateMusicVolume();
			EnableApply();
		}
	}

	private void SetSfxVolume(int volume)
	{
		SoundSystem.Instance.SfxVolume = (float)volume / 10f;
		if (sfxVolume != volume)
		{
			sfxVolume = volume;
			UpdateSfxVolume();
			EnableApply();
		}
	}

	private void ButtonShown(string clipName)
	{
		player[2].onAnimationEnded -= ButtonShown;
		TraceCollider.Instance.cameras = AdventureScene.Instance.pauseCameraData;
	}

	private void UnPauseButton(bool immediate = false)
	{
		// The next step depends on which panel is showing: the slot panel, then options, then the
		// main buttons. Each path hides its panel, and the last animation ends in UnPauseGame.
		musicSlider.OnDrag -= OnSlider;
		sfxSlider.OnDrag -= OnSlider;
		if (guiLoadSave.gameObject.activeInHierarchy)
		{
			player[14].Play("button_show", button[14].animation["button_show"].length, -1f, -1f);
			guiLoadSave.MoveOut();
			player[14].onAnimationEnded += UnPauseGame;
			exitFromGUILoadSave = true;
		}
		else if (optionsButtons.activeInHierarchy)
		{
			wantCancelOptions = true;
			player[4].Play("button_show", button[4].animation["button_show"].length, -1f, -1f);
			player[5].Play("button_show", button[5].animation["button_show"].length + 0.3f, -1f, -1f);
			player[11].Play("button_show", button[11].animation["button_show"].length + 0.06f, -1f, -1f);
			player[10].Play("button_show", button[10].animation["button_show"].length + 0.09f, -1f, -1f);
			player[6].Play("button_show", button[6].animation["button_show"].length + 0.12f, -1f, -1f);
			player[7].Play("button_show", button[7].animation["button_show"].length + 0.15f, -1f, -1f);
			player[7].onAnimationEnded += UnPauseGame;
		}
		else
		{
			player[2].Play("button_show", button[2].animation["button_show"].length, -1f, -1f);
			player[1].Play("button_show", button[1].animation["button_show"].length + 0.03f, -1f, -1f);
			player[12].Play("button_show", button[12].animation["button_show"].length + 0.06f, -1f, -1f);
			player[13].Play("button_show", button[13].animation["button_show"].length + 0.09f, -1f, -1f);
			player[0].Play("button_show", button[0].animation["button_show"].length + 0.12f, -1f, -1f);
			player[0].onAnimationEnded += UnPauseGame;
		}
		AdventureScene.Instance.DisableInput();
	}

	private void UnPauseGame(string clipName)
	{
		if (exitFromGUILoadSave)
		{
			exitFromGUILoadSave = false;
			button[14].SetActive(false);
			guiLoadSave.OnUnPausePressed();
			guiLoadSave.gameObject.SetActive(false);
		}
		// Only one of these three hooks was added. The others are removed anyway, since removing a
		// handler that is not subscribed does nothing.
		player[14].onAnimationEnded -= UnPauseGame;
		player[0].onAnimationEnded -= UnPauseGame;
		player[7].onAnimationEnded -= UnPauseGame;
		if (wantCancelOptions)
		{
			wantCancelOptions = false;
			CancelOptions();
		}
		isPaused = false;
		rayStoper.enabled = false;
		pauseSprite.ChangeFrame("PAUSE_SPRITE");
		// After Save, the half fade stays on for the move to the menu.
		if (!wantExit)
		{
			halfFade.SetActive(false);
		}
		AdventureScene.Instance.ResumeGame();
		SetButtonsActive(false);
		optionsButtons.SetActive(false);
	}

	private void SetButtonsActive(bool state)
	{
		rightButtons.SetActive(state);
	}

	public void PauseSetActive(bool state)
	{
		button[3].gameObject.SetActive(state);
	}

	private void SetStartPosition()
	{
		// Gives the visible width in world units: orthographic size 5 at aspect 1.6 gives 16, so
		// the panels sit at x = 8, the right edge.
		screenWidth = cameraUI.orthographicSize * 2f * cameraUI.aspect;
		rightButtons.transform.localPosition = new Vector3(screenWidth * 0.5f, rightButtons.transform.localPosition.y, rightButtons.transform.localPosition.z);
		// The right-edge point is converted into the back button's parent space. The back button
		// and the arrows' parent sit 7 units left of that point, and the slot titles sit 2 units
		// left of it.
		Vector3 vector = button[14].transform.parent.InverseTransformPoint(this.transform.TransformPoint(new Vector3(screenWidth * 0.5f, rightButtons.transform.localPosition.y, rightButtons.transform.localPosition.z)));
		button[14].transform.localPosition = new Vector3(vector.x - 7f, button[14].transform.localPosition.y, button[14].transform.localPosition.z);
		Transform parent = guiLoadSave.arrows[0].transform.parent;
		parent.transform.localPosition = new Vector3(vector.x - 7f, parent.localPosition.y, parent.localPosition.z);
		foreach (SpriteText titleText in guiLoadSave.titleText)
		{
			Vector3 localPosition = titleText.transform.localPosition;
			localPosition.x = vector.x - 2f;
			titleText.transform.localPosition = localPosition;
		}
		optionsButtons.transform.localPosition = new Vector3(screenWidth * 0.5f, optionsButtons.transform.localPosition.y, optionsButtons.transform.localPosition.z);
	}
}
