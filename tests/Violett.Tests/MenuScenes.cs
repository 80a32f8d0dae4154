/*
 * Builds the "menu" and "bestiariusz" levels in code and gives tests mouse and key helpers for
 * driving them. Register ties each level name to its builder with EngineHost, and LoadMenu
 * registers, loads the menu and waits until it takes input. BuildMenu puts a ViolettMenuScene on
 * the main camera and gives it five screens built by NewScreen and the per-screen helpers.
 * BuildBestiary sets up the book scene with its own camera, fade and buttons. Small builders
 * create nodes, renderers, colliders, buttons, clips and cameras. Click and PressKey set input
 * state and step frames, so every press, move and release is seen on its own frame.
 */
using System.Linq;
using UnityEngine;

namespace Violett.Tests
{
	/// <summary>The levels "menu" and "bestiariusz" built as their scenes held them, and clicks through the stand-in's input.</summary>
	public static class MenuScenes
	{
		public static void Register()
		{
			EngineHost.RegisterLevel("menu", BuildMenu);
			EngineHost.RegisterLevel("bestiariusz", BuildBestiary);
		}

		/// <summary>
		/// Looked up anew on each access; null when no menu scene is loaded.
		/// </summary>
		public static ViolettMenuScene Menu { get { return Object.FindObjectOfType<ViolettMenuScene>(); } }

		/// <summary>
		/// Returns the first screen of type T; Linq's First throws if the menu has none.
		/// </summary>
		public static T Screen<T>() where T : MenuScreen { return (T)Menu.menuScreen.First(s => s is T); }

		/// <summary>Loads the menu and runs frames until its first screen takes input.</summary>
		public static ViolettMenuScene LoadMenu()
		{
			Register();
			EngineHost.LoadLevel("menu");
			// RunUntil's result is ignored, so the menu is returned even if input never comes on
			// within 200 frames.
			EngineHost.RunUntil(() => Menu.IsInputEnabled(), 200);
			return Menu;
		}

		/// <summary>Presses the mouse over an object, as seen by the main camera, and releases it there or dragged along x.</summary>
		public static void Click(Component target, float offsetX = 0f, float dragX = 0f)
		{
			// Three frames: press at the target shifted by offsetX, move by dragX, then release.
			// With dragX 0, the move frame stays on the same point.
			Vector3 p = Camera.main.WorldToScreenPoint(target.transform.position + new Vector3(offsetX, 0f, 0f));
			Input.SetMousePosition(p);
			Input.SetMouseButton(0, true);
			EngineHost.Frame();
			Input.SetMousePosition(Camera.main.WorldToScreenPoint(target.transform.position + new Vector3(offsetX + dragX, 0f, 0f)));
			EngineHost.Frame();
			Input.SetMouseButton(0, false);
			EngineHost.Frame();
		}

		/// <summary>Clicks a button of the current menu screen and waits until the menu takes input again.</summary>
		public static void ClickAndWait(Component target, float offsetX = 0f)
		{
			Click(target, offsetX);
			// Waiting also stops if the menu object is gone after the click, so IsInputEnabled is
			// never called on null.
			EngineHost.RunUntil(() => Menu == null || Menu.IsInputEnabled(), 200);
		}

		public static void PressKey(KeyCode key)
		{
			// The key is held for exactly one frame, and a second frame sees it released.
			Input.SetKey(key, true);
			EngineHost.Frame();
			Input.SetKey(key, false);
			EngineHost.Frame();
		}

		/// <summary>
		/// Places the node at local (x, y, 0); with no parent it stays at the scene root.
		/// </summary>
		static GameObject Node(string name, Transform parent, float x = 0f, float y = 0f)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent;
			go.transform.localPosition = new Vector3(x, y, 0f);
			return go;
		}

		/// <summary>
		/// The MeshRenderer gives the node a Renderer, which the flag background and the credits
		/// texts read back.
		/// </summary>
		static GameObject Shown(string name, Transform parent, float x = 0f, float y = 0f)
		{
			GameObject go = Node(name, parent, x, y);
			go.AddComponent<MeshRenderer>();
			return go;
		}

		/// <summary>
		/// Box collider width by 1.5 by 1. Drag sets whether the collider follows a held pointer,
		/// and InsideDrag is always off.
		/// </summary>
		static BroadcastCollider Broadcast(GameObject go, float width = 3f, bool drag = false)
		{
			go.AddComponent<BoxCollider>().size = new Vector3(width, 1.5f, 1f);
			BroadcastCollider broadcast = go.AddComponent<BroadcastCollider>();
			broadcast.Drag = drag;
			broadcast.InsideDrag = false;
			return broadcast;
		}

		/// <summary>
		/// Only a Button gets a label: a SpriteText on a rendered "Text" child. A plain ButtonBase,
		/// as used for sliders and the pad, has none.
		/// </summary>
		static T NewButton<T>(string name, Transform parent, float x, float y, float width = 3f, bool drag = false) where T : ButtonBase
		{
			GameObject go = Node(name, parent, x, y);
			T button = go.AddComponent<T>();
			button.broadCollider = Broadcast(go, width, drag);
			Button labelled = button as Button;
			if (labelled != null) labelled.text = Shown("Text", go.transform).AddComponent<SpriteText>();
			return button;
		}

		static Button[] Buttons(Transform parent, params string[] names)
		{
			// Lays buttons four to a row, 4 units apart from x -6 to 6, with rows 3 units apart
			// starting at y 6. Index 5 lands at (-2, 3).
			return names.Select((n, i) => NewButton<Button>(n, parent, -6f + 4f * (i % 4), 6f - 3f * (i / 4))).ToArray();
		}

		/// <summary>
		/// Each clip is a placeholder of the given length. The first name becomes the default clip,
		/// so names must not be empty. Nothing plays on its own.
		/// </summary>
		static Animation Clips(GameObject go, float length, params string[] names)
		{
			Animation animation = go.AddComponent<Animation>();
			foreach (string n in names) animation.AddClip(AnimationClip.CreatePlaceholder(n, length), n);
			animation.clip = animation.GetClip(names[0]);
			animation.playAutomatically = false;
			return animation;
		}

		static GameObject[] Many(string name, Transform parent, int count)
		{
			// Children named name+index at the parent's origin.
			return Enumerable.Range(0, count).Select(i => Node(name + i, parent)).ToArray();
		}

		static Fade NewFade(Transform parent)
		{
			// The fade sits one unit forward at local z 1 under its parent.
			GameObject go = Shown("Fade", parent, 0f, 0f);
			go.transform.localPosition = new Vector3(0f, 0f, 1f);
			Animation animation = Clips(go, 1f, "fadeIn", "fadeOut");
			// Both clips are 1 long, so OnFinished fires at their end: with 0 after fading in and
			// 1 after fading out.
			animation.GetClip("fadeIn").AddEvent(new AnimationEvent { time = 1f, functionName = "OnFinished", intParameter = 0 });
			animation.GetClip("fadeOut").AddEvent(new AnimationEvent { time = 1f, functionName = "OnFinished", intParameter = 1 });
			return go.AddComponent<Fade>();
		}

		static Camera NewCamera(string name, string tag)
		{
			GameObject go = Node(name, null);
			// The "MainCamera" tag is what Camera.main finds, so Click aims through the menu or
			// book camera and never the credits one.
			go.tag = tag;
			go.transform.position = new Vector3(0f, 0f, -10f);
			Camera camera = go.AddComponent<Camera>();
			camera.orthographic = true;
			camera.orthographicSize = 10f;
			return camera;
		}

		static CameraData[] Seen(Camera camera)
		{
			// One entry covering every layer (mask -1).
			return new[] { new CameraData { camera = camera, layerData = new[] { new LayerData { layerMask = -1 } } } };
		}

		static SoundSystem NewSoundSystem()
		{
			SoundSystem sound = Node("SoundSystem", null).AddComponent<SoundSystem>();
			sound.ambientSounds = new SoundPlayer[0];
			sound.dynamicSounds = new SoundPlayer[0];
			sound.preloadedClips = new string[0];
			return sound;
		}

		static T NewScreen<T>(string name, ViolettMenuScene menu, params string[] buttons) where T : MenuScreen
		{
			GameObject go = Node(name, menu.transform);
			// Screens sit 10 units forward under the menu, with no left or right planes unless a
			// builder replaces them.
			go.transform.localPosition = new Vector3(0f, 0f, 10f);
			T screen = go.AddComponent<T>();
			screen.menuScene = menu;
			screen.button = Buttons(go.transform, buttons);
			screen.leftPlanes = new GameObject[0];
			screen.rightPlanes = new GameObject[0];
			return screen;
		}

		static void BuildMenu()
		{
			Camera camera = NewCamera("MenuCamera", "MainCamera");
			Camera creditsCamera = NewCamera("CreditsCamera", "Untagged");
			// The menu scene lives on the main camera's object, which MenuScenes.Menu finds.
			ViolettMenuScene menu = camera.gameObject.AddComponent<ViolettMenuScene>();
			menu.playingCameraData = Seen(camera);
			menu.creditsCameraData = Seen(creditsCamera);
			menu.fade = NewFade(camera.transform);
			menu.feLogo = Node("FeLogo", camera.transform).AddComponent<BroadcastCollider>();
			menu.buyMusic = Node("BuyMusic", camera.transform).AddComponent<BroadcastCollider>();
			menu.gamecenter = Node("GameCenter", camera.transform).AddComponent<BroadcastCollider>();
			menu.googlePlayButton = Node("GooglePlay", camera.transform).AddComponent<BroadcastCollider>();
			menu.googlePlayAchievments = Node("GooglePlayAchievments", camera.transform).AddComponent<BroadcastCollider>();
			menu.googlePlayLogin = Node("GooglePlayLogin", camera.transform).AddComponent<BroadcastCollider>();
			menu.mask = Node("Mask", camera.transform);
			Node("TraceCollider", null).AddComponent<TraceCollider>();
			NewSoundSystem();
			// Screen order: main, options, save slots, credits, the end.
			menu.menuScreen = new MenuScreen[] { MainScreen(menu), OptionsScreen(menu), SlotScreen(menu, camera), CreditsScreen(menu, creditsCamera), TheEndScreen(menu) };
		}

		static MenuScreen_1 MainScreen(ViolettMenuScene menu)
		{
			MenuScreen_1 screen = NewScreen<MenuScreen_1>("MenuScreen_1", menu, "NewGame", "LoadGame", "GameLog", "Options", "Credits", "Continue", "Exit", "Yes", "No", "Buy");
			Transform t = screen.transform;
			screen.buttonCenter = Node("ButtonCenter", t);
			screen.continueCenter = Node("ContinueCenter", t);
			screen.ExitCenter = Node("ExitCenter", t, 0f, -8f);
			screen.YesNoCenter = Node("YesNoCenter", t, 0f, -5f);
			screen.buyFullVersionCenter = Node("BuyCenter", t);
			// Assigning parent keeps an object's world position. So the first five buttons and Buy
			// keep their grid spots, while Continue, Exit, Yes and No get explicit local
			// positions.
			for (int i = 0; i < 5; i++) screen.button[i].transform.parent = screen.buttonCenter.transform;
			screen.button[5].transform.parent = screen.continueCenter.transform;
			screen.button[5].transform.localPosition = new Vector3(6f, 2f, 0f);
			screen.button[6].transform.parent = screen.ExitCenter.transform;
			screen.button[6].transform.localPosition = Vector3.zero;
			screen.button[7].transform.parent = screen.button[8].transform.parent = screen.YesNoCenter.transform;
			screen.button[7].transform.localPosition = new Vector3(-3f, 0f, 0f);
			screen.button[8].transform.localPosition = new Vector3(3f, 0f, 0f);
			screen.button[9].transform.parent = screen.buyFullVersionCenter.transform;
			// The first nine buttons get a localized id from their name, such as "M_NewGame"; Buy
			// gets none.
			foreach (Button b in screen.button.Take(9)) b.text.localizedId = "M_" + b.name;
			return screen;
		}

		static MenuScreen_2 OptionsScreen(ViolettMenuScene menu)
		{
			MenuScreen_2 screen = NewScreen<MenuScreen_2>("MenuScreen_2", menu, "Back", "Apply", "Lang", "LangIcon", "Hints", "Control");
			Transform t = screen.transform;
			// Lang has a wider collider (3.5 instead of 3).
			screen.button[2].broadCollider.GetComponent<BoxCollider>().size = new Vector3(3.5f, 1.5f, 1f);
			Clips(screen.button[2].gameObject, 0.3f, "lang_change", "lang_change2");
			Clips(screen.button[3].gameObject, 0.3f, "flag_change", "flag_change2");
			Clips(screen.button[5].gameObject, 0.3f, "lang_change", "lang_change2");
			GameObject flag = Shown("Flag", screen.button[3].transform);
			// Seventeen frames, "flag0" to "flag16". The flag's MeshRenderer becomes the LangIcon
			// button's background.
			flag.AddComponent<Sprite>().frames = Enumerable.Range(0, 17).Select(i => "flag" + i).ToArray();
			screen.button[3].background = flag.GetComponent<Renderer>();
			screen.musicSlider = NewButton<ButtonBase>("MusicSlider", t, 0f, -1f, 10f, true);
			screen.sfxSlider = NewButton<ButtonBase>("SfxSlider", t, 0f, -3f, 10f, true);
			screen.gfxSlider = NewButton<ButtonBase>("GfxSlider", t, 0f, -5f, 10f, true);
			screen.musicBtn = Broadcast(Node("MusicIcon", t, -9f, -1f), 1f, true);
			screen.sfxBtn = Broadcast(Node("SfxIcon", t, -9f, -3f), 1f, true);
			// Ten music and ten effects markers, three quality markers, and nine right planes that
			// replace NewScreen's empty array.
			screen.kulki = Many("Music", t, 10);
			screen.kulkiSfx = Many("Sfx", t, 10);
			screen.kulkiQuality = Many("Quality", t, 3);
			screen.hintCheckbox = Node("HintCheckbox", t);
			screen.rightPlanes = Many("RightPlane", t, 9);
			return screen;
		}

		static MenuScreen_3 SlotScreen(ViolettMenuScene menu, Camera camera)
		{
			MenuScreen_3 screen = NewScreen<MenuScreen_3>("MenuScreen_3", menu, "Back");
			Transform t = screen.transform;
			// The single Back button moves to the screen's lower left.
			screen.button[0].transform.localPosition = new Vector3(-10f, -9f, 0f);
			screen.slotCamera = camera;
			screen.selection = Shown("Selection", t).transform;
			screen.slotPosition = Node("Slots", t, 4f, 0f).transform;
			screen.arrows = Many("Arrow", t, 2);
			screen.separator1 = Node("Separator1", t);
			screen.separator2 = Node("Separator2", t);
			screen.titleText = new[] { Shown("Title", t).AddComponent<SpriteText>() };
			screen.slotSliderParent = NewButton<ButtonBase>("SlotSlider", t, -12f, 9f, 0.5f, true);
			GameObject slot = Node("SLOT_0", screen.slotPosition);
			SlotData data = slot.AddComponent<SlotData>();
			// One save slot, SLOT_0, with a wide draggable collider and a focus clip. Its sprite
			// and texts sit under a "Content" child.
			slot.AddComponent<ButtonBase>().broadCollider = Broadcast(slot, 8f, true);
			Clips(slot, 0.2f, "slot_focus");
			GameObject content = Node("Content", slot.transform);
			data.slotSprite = content.AddComponent<Sprite>();
			content.AddComponent<MeshRenderer>();
			data.locationText = Shown("Location", content.transform).AddComponent<SpriteText>();
			data.dateText = Shown("Date", content.transform).AddComponent<SpriteText>();
			screen.slotData = new[] { data };
			MenuLoadGame loadGame = Node("LoadGame", t, -6f, 0f).AddComponent<MenuLoadGame>();
			loadGame.menu = screen;
			loadGame.upSprite = Node("Up", loadGame.transform);
			loadGame.downSprite = Node("Down", loadGame.transform);
			loadGame.dataText = Shown("Question", loadGame.transform).AddComponent<SpriteText>();
			// The load dialog's Yes and No are narrower, 2 units, at x -2.5 and 2.5.
			loadGame.buttonYes = NewButton<Button>("Yes", loadGame.transform, -2.5f, -1f, 2f);
			loadGame.buttonNo = NewButton<Button>("No", loadGame.transform, 2.5f, -1f, 2f);
			screen.loadGame = loadGame;
			return screen;
		}

		static MenuScreen_4 CreditsScreen(ViolettMenuScene menu, Camera creditsCamera)
		{
			MenuScreen_4 screen = NewScreen<MenuScreen_4>("MenuScreen_4", menu, "Back");
			Transform t = screen.transform;
			screen.creditsCam = creditsCamera;
			screen.kameraObj = Node("CreditsCameraPath", t);
			// The credits camera path runs a 12-long "credits" clip.
			Clips(screen.kameraObj, 12f, "credits");
			screen.slider = Broadcast(Node("Slider", t, 10f, 0f));
			// Three secret colliders at x -6, -2 and 2, on y -4.
			screen.secredPassword = Enumerable.Range(0, 3).Select(i => Broadcast(Node("Secret" + i, t, -6f + 4f * i, -4f))).ToArray();
			screen.fotki = Many("Photo", t, 2);
			// Each of the two photos gets its own names text, which uses its own renderer and has
			// a lead-out of 5.
			screen.animNapisy = screen.fotki.Select(f =>
			{
				CreditsAnimation text = Shown("Names", f.transform).AddComponent<CreditsAnimation>();
				text.renderers = new[] { text.GetComponent<Renderer>() };
				text.leadOutTime = 5f;
				return text;
			}).ToArray();
			return screen;
		}

		static MenuScreen_5 TheEndScreen(ViolettMenuScene menu)
		{
			// No button names, so this screen's button array is empty.
			MenuScreen_5 screen = NewScreen<MenuScreen_5>("MenuScreen_5", menu);
			screen.theEnd = Shown("TheEnd", screen.transform);
			screen.black = Shown("Black", screen.transform);
			return screen;
		}

		static void BuildBestiary()
		{
			Camera camera = NewCamera("BookCamera", "MainCamera");
			BestiariuszScene book = Node("Bestiariusz", null).AddComponent<BestiariuszScene>();
			book.cam = camera;
			book.soundSystem = NewSoundSystem();
			book.fade = NewFade(camera.transform);
			book.ksiega = Node("Ksiega", null);
			Shown("LeftPage", book.ksiega.transform, -4f, 0f);
			Shown("RightPage", book.ksiega.transform, 4f, 0f);
			Clips(book.ksiega, 1f, "Otwieranie", "1stPage", "2ndPage", "Zamkniecie");
			book.back = NewButton<Button>("Back", camera.transform, -10f, -9f);
			// NewButton leaves z at 0, so the Back button is moved to 10 units in front of the
			// book camera.
			book.back.transform.localPosition = new Vector3(-10f, -9f, 10f);
			// A root-level draggable pad with a 24 by 16 collider at (0, 1, 1).
			book.pad = NewButton<ButtonBase>("Pad", null, 0f, 0f, 24f, true);
			book.pad.GetComponent<BoxCollider>().size = new Vector3(24f, 16f, 1f);
			book.pad.transform.position = new Vector3(0f, 1f, 1f);
			book.matLewy = new Material(Shader.Find("Diffuse"));
			book.matPrawy = new Material(Shader.Find("Diffuse"));
			book.zaslepy = Many("Zaslep", book.ksiega.transform, 1);
			book.zaslepyLeft = Many("ZaslepLeft", book.ksiega.transform, 1);
			book.zaslepyRight = Many("ZaslepRight", book.ksiega.transform, 1);
			// This TraceCollider sees the book camera; the menu's TraceCollider gets no cameras
			// set.
			Node("TraceCollider", null).AddComponent<TraceCollider>().cameras = Seen(camera);
		}
	}
}
