// The start of Violett: does the Unity player's part for the level "poczatek". It points the engine stand-in
// at the game's data and a save folder, builds the objects the Poczatek scene held (camera, scene, managers,
// gui, the hero, the paper clip Spinacz), loads the level, clicks Spinacz and prints what the game did.
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Points the game at a Resources folder and a saves folder beside the executable, then registers
/// BuildPoczatek as the builder for "poczatek" and loads it. Frames run until TraceCollider reports
/// enabled, and the level, location and hero name are printed. Next it deletes any old save files,
/// presses and releases the left mouse button over Spinacz for one frame, and runs 30 more frames.
/// Last, it prints the change in Spinacz's state variable, any save file written and the exceptions
/// EngineHost collected. Make, Box, State and Button are the helpers the scene and gui builders use
/// to create their objects.
/// </summary>
static class Program
{
	/// <summary>
	/// Item id of Spinacz. BuildPoczatek gives it to the AdventureItem, and Main uses it to look up
	/// the item's data.
	/// </summary>
	const int Spinacz = 203;

	static void Main()
	{
		EngineHost.ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		EngineHost.PersistentDataPath = Path.Combine(AppContext.BaseDirectory, "saves");
		// CreateDirectory does nothing if the folder already exists, so repeated runs are fine.
		Directory.CreateDirectory(EngineHost.PersistentDataPath);
		EngineHost.RegisterLevel("poczatek", BuildPoczatek);
		EngineHost.LoadLevel("poczatek");
		// The prints below read the loaded level, location and hero only after
		// TraceCollider.Instance.IsEnabled has become true.
		EngineHost.RunUntil(() => TraceCollider.Instance.IsEnabled, 120);
		Console.WriteLine("Level \"{0}\" loaded, location {1}, hero {2}", Application.loadedLevelName, AdventureManager.Instance.CurrentLocation, AdventureScene.Instance.CurrentHero.name);

		// Subscribing before the click means the Finished event raised during the frames after the
		// click gets printed.
		RootCutscene click = CutsceneManager.Instance.FindCutsceneByName("Spinacz_Click");
		click.Finished += cut => Console.WriteLine("Cutscene \"{0}\" played", ((RootCutscene)cut).cutsceneName);
		AdventureVariable state = AdventureManager.Instance.GetItemData(Spinacz).State;
		int before = state.value;
		// Old saves are removed here, so any file listed at the end was written after this point.
		foreach (string file in Directory.GetFiles(EngineHost.PersistentDataPath, "*.ViolettSaveGame")) File.Delete(file);

		Console.WriteLine("Click on Spinacz");
		// The Spinacz box spans y 0..2 around (5, 5), so (5, 2, 5) lies on its top face, the face
		// the top-down camera sees.
		Input.SetMousePosition(Camera.main.WorldToScreenPoint(new Vector3(5f, 2f, 5f)));
		Input.SetMouseButton(0, true);
		// The button is held down for exactly one frame, then released; the 30 frames after that
		// let the click's cutscene play.
		EngineHost.Frame();
		Input.SetMouseButton(0, false);
		EngineHost.Frames(30);

		Console.WriteLine("Variable \"{0}\" changed: {1} -> {2}", state.name, before, state.value);
		foreach (string file in Directory.GetFiles(EngineHost.PersistentDataPath, "*.ViolettSaveGame"))
			Console.WriteLine("Save file written: {0} ({1} bytes)", Path.GetFileName(file), new FileInfo(file).Length);
		foreach (Exception e in EngineHost.Exceptions) Console.WriteLine("Error: " + e.Message);
	}

	/// <summary>
	/// The parent is set before the position, and transform.position is a world position, so the
	/// object lands at the given world point whatever its parent; a null parent leaves it at the
	/// root.
	/// </summary>
	static GameObject Make(string name, Transform parent, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	static GameObject Box(string name, Transform parent, Vector3 position, Vector3 size)
	{
		GameObject go = Make(name, parent, position);
		go.AddComponent<BoxCollider>().size = size;
		return go;
	}

	// The Poczatek scene: a top-down camera (AdventureCamera keeps it at its rig's origin), the floor to walk on (x and z in -10..10), the hero and Spinacz.
	static void BuildPoczatek()
	{
		// The rig and the camera are both at world (0, 10, 0), so the camera's local offset from
		// its rig is zero. Euler(90, 0, 0) turns its forward axis from +z to -y, so it looks
		// straight down.
		GameObject cam = Make("Main Camera", Make("CameraRig", null, new Vector3(0f, 10f, 0f)).transform, new Vector3(0f, 10f, 0f));
		// The MainCamera tag is what makes Camera.main, used in Main, find this camera.
		cam.tag = "MainCamera";
		cam.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		Camera camera = cam.AddComponent<Camera>();
		camera.orthographic = true;
		// An orthographic size of 10 is a half-height of 10 units, so the view spans z -10..10,
		// like the floor. Equal min and max keep the zoom fixed.
		camera.orthographicSize = 10f;
		AdventureCamera adventureCamera = cam.AddComponent<AdventureCamera>();
		adventureCamera.orthoConfig = new AdventureCamera.OrthoConfig { orthoSizeMin = 10f, orthoSizeMax = 10f };

		PoczatekScene scene = Make("Poczatek", null, Vector3.zero).AddComponent<PoczatekScene>();
		scene.location = Location.Poczatek;
		scene.ItemId = AdventureItems.Poczatek_Poczatek;
		scene.cutsceneFilePath = "Poczatek";
		scene.adventureCamera = adventureCamera;
		scene.mainCamera = camera;
		// A layer mask of -1 has every bit set, so it covers all layers.
		scene.playingCameraData = new[] { new CameraData { camera = camera, layerData = new[] { new LayerData { layerMask = -1 } } } };
		scene.soundSystem = Make("SoundSystem", null, Vector3.zero).AddComponent<SoundSystem>();
		Make("CutsceneManager", null, Vector3.zero).AddComponent<CutsceneManager>();
		Make("TraceCollider", null, Vector3.zero).AddComponent<TraceCollider>();

		GameObject fade = Make("Fade", cam.transform, cam.transform.position);
		fade.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Diffuse"));
		Animation fadeAnimation = fade.AddComponent<Animation>();
		string[] fades = { "fadeIn", "fadeOut" };
		// Two 0.5 s clips are made: fadeIn with i = 0 and fadeOut with i = 1. Each has an event at
		// its end that calls OnFinished with its own index.
		for (int i = 0; i < 2; i++)
		{
			AnimationClip clip = AnimationClip.CreatePlaceholder(fades[i], 0.5f);
			clip.AddEvent(new AnimationEvent { time = 0.5f, functionName = "OnFinished", intParameter = i });
			fadeAnimation.AddClip(clip, fades[i]);
		}
		scene.fade = fade.AddComponent<Fade>();
		scene.gameUI = BuildGui();

		// A box 1 unit thick centred at y = -0.5 has its top at y = 0, spanning x and z -10..10,
		// where the hero stands.
		BroadcastCollider floor = Box("Floor", null, new Vector3(0f, -0.5f, 0f), new Vector3(20f, 1f, 20f)).AddComponent<BroadcastCollider>();
		scene.surfaces = new[] { new AdventureScene.WalkSurface { name = "Floor", WalkColliders = new[] { floor }, UnderColliders = new BroadcastCollider[0], propertyMeshes = new NavigationMesh[0] } };
		// The walk area has the floor's extent, 20 by 20 centred on the origin, and lies flat at y
		// = 0.
		NavMesh.AddArea(new Bounds(Vector3.zero, new Vector3(20f, 0f, 20f)), 0);

		GameObject hero = Make("Violett", null, Vector3.zero);
		hero.AddComponent<NavMeshAgent>().stoppingDistance = 0.2f;
		Animator animator = hero.AddComponent<Animator>();
		animator.avatar = Avatar.CreatePlaceholder("Violett");
		animator.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Animators/Violett");
		hero.AddComponent<NPCController>();
		AdventureNPC npc = hero.AddComponent<AdventureNPC>();
		npc.ItemId = AdventureItems.Violett;
		npc.Scale = 1f;

		GameObject spinacz = Box("Spinacz", null, new Vector3(5f, 1f, 5f), new Vector3(2f, 2f, 2f));
		spinacz.AddComponent<BroadcastCollider>();
		AdventureItem item = spinacz.AddComponent<AdventureItem>();
		item.ItemId = Spinacz;
		item.Id = "Spinacz";
	}

	// The gui as the scene's SuperGui held it: its camera, task queue, amulet, inventory bar, backpack, pause, cloud, hints.
	static SuperGui BuildGui()
	{
		// Placing the gui root at x = 1000 puts it and all its children far outside the floor's
		// -10..10 area.
		Transform t = Make("SuperGui", null, new Vector3(1000f, 0f, 0f)).transform;
		SuperGui gui = t.gameObject.AddComponent<SuperGui>();
		gui.cam = Make("GuiCamera", t, t.position).AddComponent<Camera>();
		gui.cam.orthographic = true;
		gui.InputBlocker = Box("InputBlocker", t, t.position, Vector3.one).GetComponent<Collider>();
		gui.tasks = Make("Tasks", t, t.position).AddComponent<GuiTaskQueue>();
		gui.tasks.gui = gui;
		gui.amulet = State<GuiAmulet>("Amulet", t, gui);
		gui.amulet.Flora = Make("Flora", t, t.position).AddComponent<GuiAmuletPower>();
		gui.amulet.Water = Make("Water", t, t.position).AddComponent<GuiAmuletPower>();
		gui.amulet.Sky = Make("Sky", t, t.position).AddComponent<GuiAmuletPower>();
		GuiInventory inventory = gui.inventory = State<GuiInventory>("Inventory", t, gui);
		inventory.tasks = gui.tasks;
		inventory.button = Button("InventoryButton", t);
		inventory.arrowMats = new[] { new Material(Shader.Find("Diffuse")), new Material(Shader.Find("Diffuse")) };
		inventory.SlotsNode = Make("Slots", t, t.position).transform;
		inventory.mover = Make("Mover", t, t.position).AddComponent<GuiMover>();
		inventory.mover.gui = gui;
		inventory.mover.Target = Make("Target", t, t.position).transform;
		gui.backPack = State<GuiBackpack>("Backpack", t, gui);
		gui.backPack.button = Button("BackpackButton", t);
		gui.pauseShow = State<GuiState>("PauseShow", t, gui);
		gui.pageScript = State<FlyingPage>("FlyingPage", t, gui);
		gui.talkCloud = Make("TalkCloud", t, t.position).AddComponent<TalkCloud>();
		gui.hintManager = Make("HintManager", t, t.position).AddComponent<GuiHintManager>();
		GameObject pause = Make("Pause", t, t.position);
		// The Pause object is made inactive before PauseUI is added, so PauseUI's Awake waits
		// until the object is activated.
		pause.SetActive(false);
		gui.pause = pause.AddComponent<PauseUI>();
		GameObject cursor = Make("Cursor", t, t.position);
		cursor.AddComponent<MeshRenderer>();
		cursor.AddComponent<Sprite>();
		cursor.AddComponent<CursorScript>().cam = gui.cam;
		return gui;
	}

	/// <summary>
	/// Creates a GuiState of type T together with its two marker transforms: Show at the parent's
	/// position and Hide 5 units below it.
	/// </summary>
	static T State<T>(string name, Transform parent, SuperGui gui) where T : GuiState
	{
		T state = Make(name, parent, parent.position).AddComponent<T>();
		state.gui = gui;
		state.Show = Make(name + "Show", parent, parent.position).transform;
		state.Hide = Make(name + "Hide", parent, parent.position + new Vector3(0f, -5f, 0f)).transform;
		return state;
	}

	/// <summary>
	/// Makes a unit box that carries a ButtonBase wired to a BroadcastCollider on the same object.
	/// </summary>
	static ButtonBase Button(string name, Transform parent)
	{
		GameObject go = Box(name, parent, parent.position, Vector3.one);
		ButtonBase button = go.AddComponent<ButtonBase>();
		button.broadCollider = go.AddComponent<BroadcastCollider>();
		return button;
	}
}
