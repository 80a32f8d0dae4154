/*
 * Controls the menu scene. Awake initializes the platform and builds the save slot table. Start
 * picks TheEnd or Main as the first screen, initializes every screen before entering that one, and
 * hides the social buttons. Input is on while TraceCollider has a non-empty camera list. Fade
 * turns input off. OnFadeFinished turns input back on after a fade-in. After a fade-out it loads a
 * level or quits, depending on the current screen.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class ViolettMenuScene : MonoBehaviour
{
	/// <summary>
	/// The values are used as indices into menuScreen, so the array order must match.
	/// </summary>
	public enum MenuScreens
	{
		Main,
		Options,
		Load,
		Credits,
		TheEnd,
		Bestie,
		Loading,
		Exiting
	}

	/// <summary>
	/// Static, so it outlives this instance. Start rewrites it from IsTheEnd.
	/// </summary>
	public static MenuScreens startScreen;
	public static bool IsTheEnd;

	public CameraData[] playingCameraData;
	public CameraData[] creditsCameraData;

	public MenuScreen[] menuScreen;

	public Fade fade;
	public BroadcastCollider feLogo;

	public BroadcastCollider buyMusic;
	public BroadcastCollider gamecenter;
	public BroadcastCollider googlePlayButton;
	public BroadcastCollider googlePlayAchievments;
	public BroadcastCollider googlePlayLogin;
	public Animation googlePlayAnimation;
	public Material googlePlayOnOff;

	public GameObject mask;

	MenuScreens currentScreen;

	bool isCreditsScreen;

	#region [SaveGames]
	/// <summary>
	/// Describes one save slot. It is backed either by a file or by a virtual location that always
	/// exists.
	/// </summary>
	public class SaveGameInfo
	{
		public bool exists;
		public int index;
		public Location location;
		public long date;
		public string path;
		public bool isVirtual;
		public bool isCheckpoint;

		/// <summary>
		/// The slot counts as missing until Rescan finds its file.
		/// </summary>
		public SaveGameInfo(int index, bool isCheckpoint)
		{
			this.index = index;
			path = Platform.Current.GetSaveGameFilePath(index, false);
			exists = false;
			isVirtual = false;
			this.isCheckpoint = isCheckpoint;
		}

		public SaveGameInfo(int index, Location loc)
		{
			this.index = index;
			isCheckpoint = false;
			SetVirtual(loc);
		}

		/// <summary>
		/// Any exception from reading counts as a missing slot and is logged. On return, exists
		/// always equals the returned value.
		/// </summary>
		public bool Rescan()
		{
			bool result = false;

			try
			{
				result = Rescan_Internal();
			}
			catch (System.Exception ex)
			{
				result = false;
				exists = false;
				Debug.LogException(ex);
			}

			exists = result;
			return result;
		}

		public void SetVirtual(Location location)
		{
			isVirtual = true;
			this.location = location;
			// A virtual slot's date is the moment of creation.
			date = System.DateTime.Now.ToBinary();
			path = string.Empty;
		}

		/// <summary>
		/// The file starts with an int32 version, then an int64 date and an int32 location. A file
		/// with any version other than 3 is deleted and reported as missing.
		/// </summary>
		public bool Rescan_Internal()
		{
			if (isVirtual)
			{
				exists = true;
				return true;
			}

			exists = Platform.Current.IsFileExists(path);

			if (exists == false) return exists;

			byte[] buffer = null;

			Platform.Current.ReadFile(path, out buffer);

			bool result = true;
			using (GameBinaryReader binary = new GameBinaryReader(new MemoryStream(buffer)))
			{
				int version = binary.ReadInt32();
				binary.Version = version;
				if (version != 3)
				{
					Platform.Current.DeleteFile(path);
					exists = false;
					result = false;
				}
				else
				{
					result = true;
					date = binary.ReadInt64();
					location = (Location)binary.ReadInt32();
				}
			}

			return result;
		}
	}

	public SaveGameInfo[] SaveGames;
	#endregion [SaveGames]

	static readonly string FOREVER_WWW = "http://www.publisher.example";
	static readonly string MUSIC_WWW = "https://itunes.apple.com/album/violett-soundtrack/id785656003";

	void Awake()
	{
		Cursor.SetCursor(null, Vector3.zero, CursorMode.Auto);
		Screen.showCursor = true;
		Platform.Initialize();
		AdventureManager.DestroyManager();
		RescanSaveGamesInfo();
	}

	public void Start()
	{
		if (IsTheEnd) startScreen = MenuScreens.TheEnd;
		else startScreen = MenuScreens.Main;

		SoundSystem.Instance.OnInitialize();

		Localization localization = Localization.Instance; // force create localization
		if (DebuggerLog.AdventureScene) Debug.Log("Localization ready " + localization);

		// Every screen is initialized before the first one is entered.
		for (int i = 0; i < menuScreen.Length; ++i)
		{
			menuScreen[i].Initialize();
		}

		menuScreen[(int)startScreen].OnEnter();
		currentScreen = startScreen;

		feLogo.cursor = AdventureItemHintIcon.Hand;
		feLogo.Input += new BroadcastCollider.InputEventHandler(feLogo_Input);

		buyMusic.gameObject.SetActive(false);
		gamecenter.gameObject.SetActive(false);
		googlePlayAchievments.gameObject.SetActive(false)	;
		googlePlayLogin.gameObject.SetActive(false);
		googlePlayButton.gameObject.SetActive(false);

		mask.SetActive(false);
	}

	/// <summary>
	/// Waits two frames plus one second of scaled time before asking the platform to authenticate.
	/// </summary>
	private System.Collections.IEnumerator DelayAutoLogin()
	{
		yield return 0;
		yield return 0;
		yield return new WaitForSeconds(1.0f);
		Platform.Current.Authenticate(null);

	}
	
	/// <summary>
	/// Toggles the panel animation. While it is playing, the direction reverses. When idle with the
	/// panel's y above -8, it plays backward from the end. Otherwise it plays forward from the
	/// start.
	/// </summary>
	private void playGoogleAnimation()
	{
		if (googlePlayAnimation.isPlaying)
		{
			googlePlayAnimation["GameCenterOn"].speed = -googlePlayAnimation["GameCenterOn"].speed;
		}
		else if (googlePlayAnimation.transform.localPosition.y > -8)
		{
			googlePlayAnimation["GameCenterOn"].speed = -1.0f;
			googlePlayAnimation["GameCenterOn"].normalizedTime = 1;
			googlePlayAnimation.Play("GameCenterOn");
		}
		else
		{
			googlePlayAnimation["GameCenterOn"].speed = 1.0f;
			googlePlayAnimation["GameCenterOn"].normalizedTime = 0;
			googlePlayAnimation.Play("GameCenterOn");
		}
	}
	
	private void googlePlayButton_Input(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		if (inputPhase == InputPhase.InputBegan)
		{
			playGoogleAnimation();
		}	   
	}
	
	/// <summary>
	/// The tap either signs in or signs out, and remembers that choice in SocialAutoLogin. Signing
	/// out also toggles the panel.
	/// </summary>
	private void googlePlayLogin_Input(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		if (inputPhase == InputPhase.InputBegan)
		{
			if (!UnityEngine.Social.localUser.authenticated)
			{
				Platform.Current.Authenticate(null);
				ViolettPlayerPrefs.SocialAutoLogin = true;
			}
			else
			{
				Platform.Current.SignOut();
				ViolettPlayerPrefs.SocialAutoLogin = false;
				playGoogleAnimation();
			}
		}
	}
	
	private void googlePlay_Input(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		switch (inputPhase)
		{
			case InputPhase.InputBegan:
				if (UnityEngine.Social.localUser.authenticated) UnityEngine.Social.ShowAchievementsUI();
				else UnityEngine.Social.ShowAchievementsUI();
				break;
		}
	}
	
	private void buyMusic_Input(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		switch (inputPhase)
		{
			case InputPhase.InputBegan:
				Platform.Current.OpenURL(MUSIC_WWW);
				break;
		}
	}

	private void gamecenter_Input(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		switch (inputPhase)
		{
			case InputPhase.InputBegan:
				UnityEngine.Social.localUser.Authenticate(null);
				UnityEngine.Social.ShowAchievementsUI();
				break;
		}
	}

	private void feLogo_Input(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		switch (inputPhase)
		{
			case InputPhase.InputBegan:
				Platform.Current.OpenURL(FOREVER_WWW);
				break;
		}
	}

	/// <summary>
	/// The old screen exits before the new one enters. Switching to the current screen makes it
	/// exit and enter again.
	/// </summary>
	public void SwitchScreen(MenuScreens switchScreen)
	{
		menuScreen[(int)currentScreen].OnExit();
		currentScreen = switchScreen;
		menuScreen[(int)currentScreen].OnEnter();
	}		

	/// <summary>
	/// Input stays off until a FadeIn finishes. OnFadeFinished unsubscribes itself after each fade.
	/// </summary>
	public void Fade(FadeType fadeType, float fadeSpeed)
	{
		DisableInput();
		fade.StartFade(fadeType, fadeSpeed);
		fade.FadeFinished += new FadeFinishedEventHandler(OnFadeFinished);
	}

	/// <summary>
	/// Bestie and Loading load their levels only after a fade-out. Exiting quits after any fade
	/// type, once the handler has been removed.
	/// </summary>
	public void OnFadeFinished(FadeType fadeType)
	{
		if (fadeType == FadeType.FadeIn) EnableInput();

		if (fadeType == FadeType.FadeOut) 
		{
			if (DebuggerLog.AdventureScene) Debug.Log(currentScreen);
			if (currentScreen == MenuScreens.Bestie) Application.LoadLevel("bestiariusz");
			if (currentScreen == MenuScreens.Loading) Application.LoadLevel("loading");

		}

		fade.FadeFinished -= new FadeFinishedEventHandler(OnFadeFinished);
		if (currentScreen == MenuScreens.Exiting) Application.Quit();
	}

	/// <summary>
	/// The camera set is swapped only while input is on, so a fade that has disabled input is not
	/// undone. EnableInput applies the stored flag later.
	/// </summary>
	public void SetCreditsScreen(bool state)
	{			
		isCreditsScreen = state;
		if (IsInputEnabled()) TraceCollider.Instance.cameras = isCreditsScreen ? creditsCameraData : playingCameraData;
	}

	public void EnableInput()
	{
		TraceCollider.Instance.cameras = isCreditsScreen ? creditsCameraData : playingCameraData;
	}

	public void DisableInput()
	{
		TraceCollider.Instance.cameras = TraceCollider.NullCameraData;
	}

	/// <summary>
	/// Input counts as on only when TraceCollider's cameras is non-null and non-empty.
	/// </summary>
	public bool IsInputEnabled()
	{
		return TraceCollider.Instance.cameras != null && TraceCollider.Instance.cameras.Length > 0;
	}

	protected float targetGray = 1;
	protected float dir = 1;

	public MenuScreens CurrentScreen
	{
		get {return currentScreen;}
		set {currentScreen = value;}
	}

	public Camera Camera
	{
		get {return camera;}
	}

	/// <summary>
	/// The Load entry of menuScreen must be a MenuScreen_3.
	/// </summary>
	public void SetSlotMenuMode(MenuScreen_3.Mode mode)
	{
		((menuScreen[(int)MenuScreens.Load]) as MenuScreen_3).mode = mode;
	}

	/// <summary>
	/// Slots 0–9 are regular and 10–29 are checkpoint slots. In developer mode, slots 30–49 are
	/// added as virtual slots with Location i - 30, so slot 35 gets Location 5. Every slot is then
	/// rescanned.
	/// </summary>
	public void RescanSaveGamesInfo()
	{
		int result = AdventureManager.IsDeveloper ? 20 : 0;

		SaveGames = new SaveGameInfo[30 + result];

		for (int i = 0; i < 30; ++i)
		{
			SaveGames[i] = new SaveGameInfo(i, i >= 10);
		}

		for (int i = 30; i < SaveGames.Length; ++i)
		{
			SaveGames[i] = new SaveGameInfo(i, (Location)(i - 10 - 20));
		}

		for (int i = 0; i < SaveGames.Length; ++i)
		{
			SaveGames[i].Rescan();
		}
	}
}
