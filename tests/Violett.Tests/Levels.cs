using System;
using System.IO;
using UnityEngine;

namespace Violett.Tests
{
	/// <summary>One cutscene written into a cutscene file (its type tag, header and body).</summary>
	public delegate void Cut(GameBinaryWriter writer);

	/// <summary>The objects of a location level that tests reach into.</summary>
	public sealed class Level
	{
		public AdventureScene Scene;
		public Camera Camera;
		public AdventureNPC Hero;
		public NPCController Controller;
		public SuperGui Gui;
		public BroadcastCollider Walk;
		public Transform Root;
	}

	/// <summary>
	/// Builds a location level in code as its Unity scene held it: a top-down orthographic main camera
	/// (screen up = world +z), the scene, its managers, the gui, the hero and a walk surface on the ground
	/// (y = 0, x and z in -10..10); writes the level's cutscene file with GameBinaryWriter.
	/// </summary>
	public static class Levels
	{
		/// <summary>
		/// These ids are written into the cutscene file. HeroId is also the hero's ItemId, so
		/// cutscenes that name HeroId act on the built hero.
		/// </summary>
		public const int HeroId = 0, HmmId = 9001, NoNoId = 9002, EnterId = 9000;
		/// <summary>
		/// The level built last. The helpers below add to its Root, so they work only after a level
		/// has been built.
		/// </summary>
		public static Level Current;

		/// <summary>Registers and loads the level of the location with the given scene type, after writing its cutscene
		/// file (the scene's OnEnter cutscene that enables the walk surface and the hero, the global Hmm and NoNo, then the
		/// given ones); extra adds the test's objects inside the build. Runs frames until input is enabled.</summary>
		public static Level Load<T>(Location location, Action<Level> extra = null, params Cut[] cutscenes) where T : AdventureScene
		{
			EngineHost.LoadLevel(Register<T>(location, extra, cutscenes));
			// Current was set by Build when the level loaded. A TraceCollider that exists and is
			// enabled counts as input being on.
			EngineHost.RunUntil(() => TraceCollider.Instance != null && TraceCollider.Instance.IsEnabled, 120);
			return Current;
		}

		/// <summary>Writes the location's cutscene file and registers its level, as Load does, without loading it; returns the level name.</summary>
		public static string Register<T>(Location location, Action<Level> extra = null, params Cut[] cutscenes) where T : AdventureScene
		{
			string level = Loading.GetSceneLocation(location);
			WriteCutscenes("Tests/" + location, cutscenes);
			// Build runs only when the level is loaded, so extra runs then and not here.
			EngineHost.RegisterLevel(level, () => Build<T>(location, extra));
			return level;
		}

		/// <summary>Registers the levels "loading" (a camera, the Loading script with its clock and one icon per location)
		/// and "movie" (a camera and the MovieScene script), as their scenes held them.</summary>
		public static void RegisterLoadingAndMovie()
		{
			EngineHost.RegisterLevel("loading", () =>
			{
				Transform cam = LevelCamera("LoadingCamera");
				Loading loading = Child(cam, "Loading", cam.position).AddComponent<Loading>();
				loading.clock = Child(cam, "Clock", cam.position);
				loading.clock.SetActive(false);
				// The array holds Location.Final + 2 entries, indexes 0 to Final + 1, each
				// starting inactive.
				loading.sceneIcons = new GameObject[(int)Location.Final + 2];
				for (int i = 0; i < loading.sceneIcons.Length; i++)
				{
					loading.sceneIcons[i] = Child(cam, "Icon" + i, cam.position);
					loading.sceneIcons[i].SetActive(false);
				}
			});
			EngineHost.RegisterLevel("movie", () => Child(LevelCamera("MovieCamera"), "Movie", Vector3.zero).AddComponent<MovieScene>());
		}

		static Transform LevelCamera(string name)
		{
			// The camera sits 10 units in front of its objects along -z and is orthographic.
			GameObject go = Child(null, name, new Vector3(0f, 0f, -10f));
			go.tag = "MainCamera";
			go.AddComponent<Camera>().orthographic = true;
			return go.transform;
		}

		static Level Build<T>(Location location, Action<Level> extra) where T : AdventureScene
		{
			// Current is set before anything else is built, so that extra and the helpers that add
			// to Current.Root (Item, Clickable, Part, WalkArea) reach this level while the build
			// is still running.
			Level l = Current = new Level { Root = new GameObject("Level").transform };
			GameObject rig = Child(l.Root, "CameraRig", new Vector3(0f, 10f, 0f));
			GameObject cam = Child(rig.transform, "Main Camera", Vector3.zero);
			cam.tag = "MainCamera";
			// Euler(90, 0, 0) turns the camera to look down -y with its up along +z. From 10 above
			// the ground, screen up is world +z.
			cam.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
			l.Camera = cam.AddComponent<Camera>();
			l.Camera.orthographic = true;
			// A size of 10 shows 10 units above and below the centre, so the ground's z range of
			// -10..10 fills the view height.
			l.Camera.orthographicSize = 10f;
			AdventureCamera adventureCamera = cam.AddComponent<AdventureCamera>();
			adventureCamera.orthoConfig = new AdventureCamera.OrthoConfig { orthoSizeMin = 5f, orthoSizeMax = 15f, orthoXMin = -10f, orthoXMax = 10f, orthoYMin = -10f, orthoYMax = 10f };
			adventureCamera.cameraPlane = rig.transform;

			l.Scene = Child(l.Root, location + "Scene", Vector3.zero).AddComponent<T>();
			l.Scene.location = location;
			l.Scene.ItemId = -2;
			l.Scene.adventureCamera = adventureCamera;
			l.Scene.mainCamera = l.Camera;
			// This must match the path WriteCutscenes was given in Register ("Tests/" + location),
			// or the scene reads some other cutscene file.
			l.Scene.cutsceneFilePath = "Tests/" + location;
			l.Scene.playingCameraData = new[] { new CameraData { camera = l.Camera, layerData = new[] { new LayerData { layerMask = -1 } } } };
			l.Scene.fade = FadeObject(cam.transform);
			l.Scene.soundSystem = Child(l.Root, "SoundSystem", Vector3.zero).AddComponent<SoundSystem>();
			Child(l.Root, "CutsceneManager", Vector3.zero).AddComponent<CutsceneManager>();
			Child(l.Root, "TraceCollider", Vector3.zero).AddComponent<TraceCollider>();
			l.Scene.gameUI = l.Gui = BuildGui(l.Root);
			CameraData guiData = new CameraData { camera = l.Gui.cam, layerData = new[] { new LayerData { layerMask = -1 } } };
			// The gui camera's entry goes first and the main camera's entry from the earlier line
			// second; the paused state lists only the gui camera.
			l.Scene.playingCameraData = new[] { guiData, l.Scene.playingCameraData[0] };
			l.Scene.pauseCameraData = new[] { guiData };
			GameObject cursor = Child(l.Gui.transform, "Cursor", l.Gui.transform.position);
			cursor.AddComponent<MeshRenderer>();
			cursor.AddComponent<Sprite>();
			cursor.AddComponent<CursorScript>().cam = l.Gui.cam;

			// A box 1 high centred at y -0.5 has its top face at y = 0 and covers x and z from -10
			// to 10.
			l.Walk = Box(l.Root, "Walk", new Vector3(0f, -0.5f, 0f), new Vector3(20f, 1f, 20f)).AddComponent<BroadcastCollider>();
			l.Scene.surfaces = new[] { new AdventureScene.WalkSurface { name = "Walk", WalkColliders = new[] { l.Walk }, UnderColliders = new BroadcastCollider[0], propertyMeshes = new NavigationMesh[0] } };
			// The navigation area on layer 0 covers the same 20 by 20 as the walk box.
			NavMesh.AddArea(new Bounds(Vector3.zero, new Vector3(20f, 0f, 20f)), 0);

			GameObject hero = Child(l.Root, "Violett", Vector3.zero);
			hero.AddComponent<NavMeshAgent>().stoppingDistance = 0.2f;
			Animator animator = hero.AddComponent<Animator>();
			animator.avatar = Avatar.CreatePlaceholder("Violett");
			animator.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Animators/Violett");
			l.Controller = hero.AddComponent<NPCController>();
			l.Hero = hero.AddComponent<AdventureNPC>();
			l.Hero.ItemId = HeroId;
			l.Hero.Scale = 1f;
			if (extra != null) extra(l);
			return l;
		}

		/// <summary>An AdventureItem with a box collider on the ground at the given place, its id from the adventure asset.</summary>
		public static T Item<T>(int itemId, Vector3 position, Vector3 size) where T : AdventureItem
		{
			GameObject go = Box(Current.Root, "Item" + itemId, position, size);
			go.AddComponent<BroadcastCollider>();
			T item = go.AddComponent<T>();
			item.ItemId = itemId;
			// Id holds the same number as ItemId, in text.
			item.Id = itemId.ToString();
			return item;
		}

		/// <summary>Clicks a screen point: mouse down for one frame, up the next.</summary>
		public static void Click(Vector3 screenPoint)
		{
			// The button is held for exactly one frame before it is released on the next.
			Input.SetMousePosition(screenPoint);
			Input.SetMouseButton(0, true);
			EngineHost.Frame();
			Input.SetMouseButton(0, false);
			EngineHost.Frame();
		}

		/// <summary>Clicks the screen point where the main camera sees a world point.</summary>
		public static void ClickWorld(Vector3 world) { Click(Camera.main.WorldToScreenPoint(world)); }

		/// <summary>A scene object under the level root with a box collider that takes input (a BroadcastCollider).</summary>
		public static BroadcastCollider Clickable(string name, Vector3 position, Vector3 size)
		{
			return Box(Current.Root, name, position, size).AddComponent<BroadcastCollider>();
		}

		/// <summary>Inside a level build: a flat walkable area on the ground on a navigation layer, its walk collider
		/// added to the first walk surface.</summary>
		public static void WalkArea(string name, Vector3 center, Vector3 size, int layer)
		{
			// The area is flat (height 0) at the centre's height. The collider below sits 0.5
			// lower and is 1 high, so its top face meets the area.
			NavMesh.AddArea(new Bounds(center, new Vector3(size.x, 0f, size.z)), layer);
			AdventureScene.WalkSurface surface = Current.Scene.surfaces[0];
			Array.Resize(ref surface.WalkColliders, surface.WalkColliders.Length + 1);
			surface.WalkColliders[surface.WalkColliders.Length - 1] = Clickable(name, center + new Vector3(0f, -0.5f, 0f), new Vector3(size.x, 1f, size.z));
		}

		/// <summary>A trigger box under the level root on the Ignore Raycast layer, with the given component.</summary>
		public static T Trigger<T>(string name, Vector3 position, Vector3 size) where T : Component
		{
			GameObject go = Box(Current.Root, name, position, size);
			go.GetComponent<BoxCollider>().isTrigger = true;
			// Layer 2 is Unity's built-in Ignore Raycast layer, so raycasts skip this box.
			go.layer = 2;
			return go.AddComponent<T>();
		}

		/// <summary>Gives an object an Animation holding the named clips (1 second each), as Part does.</summary>
		public static Animation Clips(GameObject go, params string[] clips)
		{
			Animation animation = go.AddComponent<Animation>();
			foreach (string clip in clips) animation.AddClip(AnimationClip.CreatePlaceholder(clip, 1f), clip);
			return animation;
		}

		/// <summary>A SoundPlayer with an AudioSource holding a clip of the given length.</summary>
		public static SoundPlayer Sound(string name, float length)
		{
			SoundPlayer player = Part(name, Vector3.zero).AddComponent<SoundPlayer>();
			player.audioSource = player.gameObject.AddComponent<AudioSource>();
			player.audioSource.clip = AudioClip.CreatePlaceholder(name, length);
			return player;
		}

		/// <summary>Adds the hint book to the gui: its ask button (with the sphere collider the final level resizes) far from
		/// the screen's middle; with pages, that many hint page buttons side by side low on the screen and ten hint uses.</summary>
		public static GuiHints Hints(int pages = 0)
		{
			Transform t = Current.Gui.transform;
			GuiHints hints = Current.Gui.hints = State<GuiHints>(t, "Hints", Current.Gui);
			hints.askButton = Button(hints.transform, "AskButton");
			// With the gui camera's half-height of 30, a point 100 below the gui's centre lies off
			// screen.
			hints.askButton.transform.position = t.position + new Vector3(0f, -100f, 0f);
			hints.askButton.gameObject.AddComponent<SphereCollider>();
			hints.hintButtons = new Button[pages];
			for (int i = 0; i < pages; i++)
			{
				// x = -20 + 5·i with buttons 3 wide: page 1 sits at -20, page 3 at -10.
				GameObject go = Box(hints.transform, "hint_" + (i + 1) + "_button", t.position + new Vector3(-20f + 5f * i, -20f, -1f), new Vector3(3f, 3f, 1f));
				hints.hintButtons[i] = go.AddComponent<Button>();
				hints.hintButtons[i].broadCollider = go.AddComponent<BroadcastCollider>();
				hints.hintButtons[i].background = Child(go.transform, "Background", go.transform.position).AddComponent<MeshRenderer>();
			}
			// The ten hint-use slots exist only when there are pages; with zero pages the array is
			// empty.
			hints.hintUseBar = new GameObject[pages > 0 ? 10 : 0];
			for (int i = 0; i < hints.hintUseBar.Length; i++) (hints.hintUseBar[i] = Child(hints.transform, "HintUse" + i, t.position)).AddComponent<MeshRenderer>();
			hints.levelBarGameobj = Child(hints.transform, "LevelBar", t.position);
			hints.levelBar = hints.levelBarGameobj.transform;
			hints.parent = Child(hints.transform, "HintsParent", t.position).transform;
			return hints;
		}

		/// <summary>A scene object under the level root; with clip names it gets a renderer and an Animation holding
		/// those clips (1 second each).</summary>
		public static GameObject Part(string name, Vector3 position, params string[] clips)
		{
			GameObject go = Child(Current.Root, name, position);
			if (clips.Length == 0) return go;
			go.AddComponent<MeshRenderer>();
			Animation animation = go.AddComponent<Animation>();
			foreach (string clip in clips) animation.AddClip(AnimationClip.CreatePlaceholder(clip, 1f), clip);
			return go;
		}

		/// <summary>Presses the mouse at one screen point, moves it to another over some frames with the button held, releases.</summary>
		public static void Drag(Vector3 from, Vector3 to, int steps = 10)
		{
			Input.SetMousePosition(from);
			Input.SetMouseButton(0, true);
			EngineHost.Frame();
			for (int i = 1; i <= steps; i++)
			{
				// Position i is at i/steps of the way, so with 10 steps it moves 10% per frame and
				// ends exactly on to. With 0 steps the loop is skipped and the release happens at
				// from.
				Input.SetMousePosition(Vector3.Lerp(from, to, (float)i / steps));
				EngineHost.Frame();
			}
			Input.SetMouseButton(0, false);
			EngineHost.Frame();
		}

		/// <summary>A curve path under the level root through the given points, a waypoint (speed 10) at each.</summary>
		public static CurvePaths CurvePath(string name, params Vector3[] points)
		{
			// The path object sits on the first point, so points must not be empty.
			CurvePaths path = Part(name, points[0]).AddComponent<CurvePaths>();
			for (int i = 0; i < points.Length; i++)
			{
				WayPoint wp = Part(name + i, points[i]).AddComponent<WayPoint>();
				wp.speed = 10f;
				path.waypoints.Add(wp);
			}
			return path;
		}

		// ---- cutscene files ----

		/// <summary>Writes Adventure/{file} in the Resources folder: the scene's OnEnter, the globals and the given roots
		/// in the preload block, an empty second block.</summary>
		public static void WriteCutscenes(string file, params Cut[] roots)
		{
			string path = Path.Combine(EngineHost.ResourcesPath, "Adventure", file + ".bytes");
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			Cut[] all = new Cut[roots.Length + 3];
			// Writing 0 to SetActiveWalkMesh selects the first entry of surfaces, the "Walk"
			// surface built in Build. SetHero writes HeroId, the same id Build gives the hero's
			// ItemId.
			all[0] = Root(EnterId, "Enter", -1, AdventureCutsceneMode.OnEnter, null, Node(CutsceneType.SetActiveWalkMesh, EnterId + 1, 0, w => w.Write(0)), Node(CutsceneType.SetHero, EnterId + 2, 0, w => w.Write(HeroId)));
			all[1] = Root(HmmId, AdventureScene.VIOLETT_HMM, -1, AdventureCutsceneMode.Utility, null, Node(CutsceneType.AvatarAnimation, HmmId + 10, CutsceneFlags.Blocker, w => { w.Write(HeroId); w.Write(NPCClip.Violett_Hmm); }));
			all[2] = Root(NoNoId, AdventureScene.VIOLETT_NONO, -1, AdventureCutsceneMode.Utility, null, Node(CutsceneType.AvatarAnimation, NoNoId + 10, CutsceneFlags.Blocker, w => { w.Write(HeroId); w.Write(NPCClip.Violett_Nope1); }));
			roots.CopyTo(all, 3);
			using (GameBinaryWriter w = new GameBinaryWriter(File.Create(path)))
			{
				// Layout: the root count, then each root in turn, then a zero count for the second
				// block. The count must include the three built-in roots.
				w.Write(all.Length);
				foreach (Cut c in all) c(w);
				w.Write(0);
			}
		}

		/// <summary>A cutscene of the given type: its tag, id and flags, then its own fields.</summary>
		public static Cut Node(CutsceneType type, int id, CutsceneFlags flags, Action<GameBinaryWriter> body = null)
		{
			// Every node starts with the same three ints (type, id, flags) before its own body, so
			// the order of the body's writes must match what the reader expects for that type.
			return w => { w.Write((int)type); w.Write(id); w.Write((int)flags); if (body != null) body(w); };
		}

		public static Cut Group(int id, CutsceneFlags flags, Cut[] requirements, params Cut[] cutscenes)
		{
			return Node(CutsceneType.GroupCutscene, id, flags | CutsceneFlags.GroupCutscene, w => Children(w, requirements, cutscenes));
		}

		public static Cut Root(int id, string name, int itemId, AdventureCutsceneMode mode, Cut[] requirements, params Cut[] cutscenes)
		{
			// A root writes its requirements and children first, then its name, item id, mode, a
			// bool and a string. Mode is written as a short, so its width must match the reader.
			return Node(CutsceneType.RootCutscene, id, CutsceneFlags.RootCutscene, w =>
			{
				Children(w, requirements, cutscenes);
				w.Write(name);
				w.Write(itemId);
				w.Write((short)mode);
				w.Write(false);
				w.Write("");
			});
		}

		/// <summary>An Evaluate cutscene: sets the variable to the value of the evaluator's expression.</summary>
		public static Cut Evaluate(int id, int variable, int expressionId)
		{
			return Node(CutsceneType.Evaluate, id, 0, w => { w.Write(variable); w.Write(expressionId); });
		}

		/// <summary>An ItemInvokeMethod cutscene: calls the item's public method(string, int) by name.</summary>
		public static Cut Call(int id, int itemId, string method, int intParam = 0, string stringParam = "")
		{
			// The item id and an empty string come before the method name, and the string
			// parameter is written before the int, not in argument order.
			return Node(CutsceneType.ItemInvokeMethod, id, 0, w => { w.Write(itemId); w.Write(""); w.Write(method); w.Write(stringParam); w.Write(intParam); });
		}

		/// <summary>A requirement: the evaluator's expressions of these ids must all hold.</summary>
		public static Cut Requires(int id, params int[] expressionIds)
		{
			return Node(CutsceneType.Requirements, id, 0, w => w.Write(expressionIds));
		}

		/// <summary>A Wait cutscene: plays until the evaluator's expressions of these ids all hold.</summary>
		public static Cut WaitFor(int id, CutsceneFlags flags, params int[] expressionIds)
		{
			// Unlike Requires, the ids here follow an empty int array and are written as a count
			// and single ints, not with Write(int[]).
			return Node(CutsceneType.Wait, id, flags, w => { w.Write(new int[0]); w.Write(expressionIds.Length); foreach (int e in expressionIds) w.Write(e); });
		}

		static void Children(GameBinaryWriter w, Cut[] requirements, Cut[] cutscenes)
		{
			// A null requirement list is written as a count of zero.
			requirements = requirements ?? new Cut[0];
			w.Write(requirements.Length);
			foreach (Cut c in requirements) c(w);
			w.Write(cutscenes.Length);
			foreach (Cut c in cutscenes) c(w);
		}

		// ---- scene parts ----

		static GameObject Child(Transform parent, string name, Vector3 position)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent;
			go.transform.position = position;
			return go;
		}

		static GameObject Box(Transform parent, string name, Vector3 position, Vector3 size)
		{
			GameObject go = Child(parent, name, position);
			go.AddComponent<BoxCollider>().size = size;
			return go;
		}

		static Fade FadeObject(Transform parent)
		{
			GameObject go = Child(parent, "Fade", parent.position);
			go.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Diffuse"));
			Animation animation = go.AddComponent<Animation>();
			string[] names = { "fadeIn", "fadeOut" };
			for (int i = 0; i < 2; i++)
			{
				AnimationClip clip = AnimationClip.CreatePlaceholder(names[i], 0.5f);
				// The event fires at 0.5 s, the end of the clip, with 0 for fadeIn and 1 for
				// fadeOut.
				clip.AddEvent(new AnimationEvent { time = 0.5f, functionName = "OnFinished", intParameter = i });
				animation.AddClip(clip, names[i]);
			}
			go.AddComponent<AnimationPlayer>();
			return go.AddComponent<Fade>();
		}

		static T State<T>(Transform parent, string name, SuperGui gui) where T : GuiState
		{
			GameObject go = Child(parent, name, parent.position);
			T state = go.AddComponent<T>();
			state.gui = gui;
			state.Show = Child(parent, name + "Show", parent.position).transform;
			// Unless a caller moves them, Hide is 5 units below Show.
			state.Hide = Child(parent, name + "Hide", parent.position + Vector3.down * 5f).transform;
			return state;
		}

		static ButtonBase Button(Transform parent, string name)
		{
			GameObject go = Box(parent, name, parent.position, Vector3.one);
			ButtonBase button = go.AddComponent<ButtonBase>();
			button.broadCollider = go.AddComponent<BroadcastCollider>();
			return button;
		}

		static SuperGui BuildGui(Transform root)
		{
			// At x = 1000 the gui lies far outside the level's -10..10 ground, so the main camera
			// never sees it and only the gui camera does.
			GameObject go = Child(root, "SuperGui", new Vector3(1000f, 0f, 0f));
			Transform t = go.transform;
			SuperGui gui = go.AddComponent<SuperGui>();
			// The gui camera sits 10 behind the gui and looks along +z; with size 30 it sees 30
			// units above and below the gui's centre.
			gui.cam = Child(t, "GuiCamera", t.position + new Vector3(0f, 0f, -10f)).AddComponent<Camera>();
			gui.cam.orthographic = true;
			gui.cam.orthographicSize = 30f;
			gui.InputBlocker = Box(t, "InputBlocker", t.position, Vector3.one).GetComponent<Collider>();
			gui.tasks = Child(t, "Tasks", t.position).AddComponent<GuiTaskQueue>();
			gui.tasks.gui = gui;

			gui.amulet = State<GuiAmulet>(t, "Amulet", gui);
			gui.amulet.Flora = Power(gui.amulet.transform, "Flora");
			gui.amulet.Water = Power(gui.amulet.transform, "Water");
			gui.amulet.Sky = Power(gui.amulet.transform, "Sky");

			GuiInventory inventory = gui.inventory = State<GuiInventory>(t, "Inventory", gui);
			inventory.tasks = gui.tasks;
			// Show at -24 lies inside the gui camera's view (half-height 30); Hide at -40 lies
			// below it.
			inventory.Show.position = t.position + new Vector3(0f, -24f, 0f);
			inventory.Hide.position = t.position + new Vector3(0f, -40f, 0f);
			// The inventory gets a collider that starts disabled.
			inventory.gameObject.AddComponent<BoxCollider>().enabled = false;
			inventory.button = Button(inventory.transform, "InventoryButton");
			inventory.arrowMats = new[] { new Material(Shader.Find("Diffuse")), new Material(Shader.Find("Diffuse")) };
			inventory.SlotsNode = Child(inventory.transform, "Slots", t.position + new Vector3(0f, -100f, 0f)).transform;
			inventory.mover = Child(inventory.transform, "Mover", t.position).AddComponent<GuiMover>();
			inventory.mover.gui = gui;
			inventory.mover.Target = Child(inventory.transform, "MoverTarget", t.position).transform;
			inventory.dummy = Slot<GuiDummy>(inventory.transform, "Dummy", gui);
			for (int i = 0; i < 8; i++)
			{
				GuiItem item = Slot<GuiItem>(inventory.SlotsNode, "Slot" + i, gui);
				item.gameObject.AddComponent<BoxCollider>().size = new Vector3(10f, 10f, 1f);
				item.button = item.gameObject.AddComponent<ButtonBase>();
				item.button.broadCollider = item.gameObject.AddComponent<BroadcastCollider>();
				// Slots take drags, with InsideDrag off.
				item.button.broadCollider.Drag = true;
				item.button.broadCollider.InsideDrag = false;
				inventory.slots.Add(item);
			}

			gui.backPack = State<GuiBackpack>(t, "Backpack", gui);
			gui.backPack.button = Button(gui.backPack.transform, "BackpackButton");
			gui.pauseShow = State<GuiState>(t, "PauseShow", gui);
			gui.pageScript = State<FlyingPage>(t, "FlyingPage", gui);
			gui.talkCloud = Child(t, "TalkCloud", t.position).AddComponent<TalkCloud>();
			gui.hintManager = Child(t, "HintManager", t.position).AddComponent<GuiHintManager>();
			GameObject pause = Child(t, "Pause", t.position);
			pause.SetActive(false);
			gui.pause = pause.AddComponent<PauseUI>();
			return gui;
		}

		/// <summary>Fills the gui's pause menu as the scene held it and switches it on: its 17 buttons (3 = pause, 0 = Continue,
		/// 1 = Save, 2 = Options, 13 = Load ...) each with a "button_show" clip and a click clip played by AnimationPlayers,
		/// side by side along the top of the gui camera's view. Call inside a level build.</summary>
		public static PauseUI PauseMenu(Level l)
		{
			PauseUI pause = l.Gui.pause;
			Transform t = pause.transform;
			pause.cameraUI = l.Gui.cam;
			pause.rightButtons = Child(t, "RightButtons", t.position);
			pause.optionsButtons = Child(t, "OptionsButtons", t.position);
			// The ray stopper sits at z +5, behind the buttons at z -1. At 80 by 60 it covers the
			// gui camera's full view height of 60.
			pause.rayStoper = Box(t, "RayStoper", t.position + new Vector3(0f, 0f, 5f), new Vector3(80f, 60f, 1f)).GetComponent<Collider>();
			pause.pauseSprite = Child(t, "PauseSprite", t.position).AddComponent<Sprite>();
			pause.halfFade = Child(t, "HalfFade", t.position);
			pause.halfFade.AddComponent<MeshRenderer>();
			GameObject loadSave = Child(t, "LoadSave", t.position);
			loadSave.SetActive(false);
			pause.guiLoadSave = loadSave.AddComponent<GuiLoadSave>();
			pause.guiLoadSave.arrows = new[] { Child(loadSave.transform, "Arrow0", t.position), Child(loadSave.transform, "Arrow1", t.position) };
			pause.guiLoadSave.titleText = new SpriteText[0];
			SlotList(pause.guiLoadSave);
			pause.button = new System.Collections.Generic.List<Button>();
			pause.player = new AnimationPlayer[17];
			pause.buttonClick = new AnimationPlayer[17];
			for (int i = 0; i < 17; i++)
			{
				// Buttons 0, 1, 2, 12 and 13 go under rightButtons, 3 and 14 straight under the
				// pause object, and all the others under optionsButtons. Hiding either group hides
				// only its own buttons.
				Transform parent = i == 0 || i == 1 || i == 2 || i == 12 || i == 13 ? pause.rightButtons.transform : i == 3 || i == 14 ? t : pause.optionsButtons.transform;
				// Buttons are 3 wide with a step of 4, so x runs from -32 (button 0) to 32 (button
				// 16) with a gap of 1. A y of 25 keeps them inside the gui camera's half-height of
				// 30.
				GameObject go = Box(parent, "PauseButton" + i, t.position + new Vector3(-32f + 4f * i, 25f, -1f), new Vector3(3f, 3f, 1f));
				Button button = go.AddComponent<Button>();
				button.broadCollider = go.AddComponent<BroadcastCollider>();
				button.text = Child(go.transform, "Text", go.transform.position).AddComponent<SpriteText>();
				button.text.gameObject.AddComponent<MeshRenderer>();
				button.background = Child(go.transform, "Background", go.transform.position).AddComponent<MeshRenderer>();
				button.background.gameObject.AddComponent<Sprite>();
				Animation animation = go.AddComponent<Animation>();
				foreach (string clip in new[] { "button_show", "lang_change", "lang_change2", "flag_change", "flag_change2" })
					animation.AddClip(AnimationClip.CreatePlaceholder(clip, 0.2f), clip);
				pause.player[i] = go.AddComponent<AnimationPlayer>();
				GameObject click = Child(go.transform, "Click", go.transform.position);
				click.AddComponent<Animation>().AddClip(AnimationClip.CreatePlaceholder("click", 0.2f), "click");
				// Setting the default clip lets the AnimationPlayer play "click" without naming
				// it.
				click.animation.clip = click.animation.GetClip("click");
				pause.buttonClick[i] = click.AddComponent<AnimationPlayer>();
				pause.button.Add(button);
			}
			// Buttons 5 and 11 serve as the music and sfx sliders, so they take drags as the
			// inventory slots do.
			pause.musicSlider = pause.button[5];
			pause.sfxSlider = pause.button[11];
			foreach (ButtonBase slider in new[] { pause.musicSlider, pause.sfxSlider }) { slider.broadCollider.Drag = true; slider.broadCollider.InsideDrag = false; }
			pause.kulki = new GameObject[0];
			pause.kulkiSfx = new GameObject[0];
			pause.hintCheckbox = Child(pause.optionsButtons.transform, "HintCheckbox", t.position);
			// Pause was created inactive in BuildGui. Unity runs Awake on components added to an
			// inactive object only when it is activated, so PauseUI starts here with its fields
			// already filled.
			pause.gameObject.SetActive(true);
			return pause;
		}

		/// <summary>Fills the pause menu's slot list: the sliding Sloty with one slot (the list clones the others), its
		/// selection, separators, slider and the Yes/No question, each with the clips their scripts play.</summary>
		static void SlotList(GuiLoadSave list)
		{
			Transform t = list.transform;
			list.Sloty = Child(t, "Sloty", t.position);
			list.selection = Child(t, "Selection", t.position).transform;
			list.selection.gameObject.AddComponent<MeshRenderer>();
			list.separator1 = Child(list.Sloty.transform, "Separator1", t.position);
			list.separator2 = Child(list.Sloty.transform, "Separator2", t.position);
			list.slotSliderParent = Button(t, "SlotSlider");
			list.slotSliderParent.transform.position = t.position + new Vector3(0f, 0f, 8f);
			GameObject slot = Box(list.Sloty.transform, "SLOT_0", t.position, new Vector3(16f, 4f, 1f));
			// The collider's centre is shifted 10 to the left of the slot's position.
			slot.GetComponent<BoxCollider>().center = new Vector3(-10f, 0f, 0f);
			slot.AddComponent<ButtonBase>().broadCollider = slot.AddComponent<BroadcastCollider>();
			slot.GetComponent<BroadcastCollider>().Drag = true;
			slot.GetComponent<BroadcastCollider>().InsideDrag = false;
			Clips(slot, "slot_focus");
			GameObject content = Child(slot.transform, "Content", t.position);
			content.AddComponent<MeshRenderer>();
			GuiSlotData data = slot.AddComponent<GuiSlotData>();
			data.slotSprite = content.AddComponent<Sprite>();
			data.locationText = Text(content.transform, "Location");
			data.dateText = Text(content.transform, "Date");
			list.slotData = new[] { data };
			GuiLoadGame question = list.loadGame = Child(t, "LoadGame", t.position).AddComponent<GuiLoadGame>();
			question.menu = list;
			question.upSprite = Child(question.transform, "Up", t.position);
			question.downSprite = Child(question.transform, "Down", t.position);
			question.dataText = Text(question.transform, "Question");
			question.buttonYes = YesNo(question.transform, "Yes");
			question.buttonNo = YesNo(question.transform, "No");
		}

		static SpriteText Text(Transform parent, string name)
		{
			GameObject go = Child(parent, name, parent.position);
			go.AddComponent<MeshRenderer>();
			return go.AddComponent<SpriteText>();
		}

		static Button YesNo(Transform parent, string name)
		{
			GameObject go = Box(parent, name, parent.position + new Vector3(0f, -2f, -1f), new Vector3(3f, 2f, 1f));
			Button button = go.AddComponent<Button>();
			button.broadCollider = go.AddComponent<BroadcastCollider>();
			Clips(go, "yesno_click");
			go.AddComponent<AnimationPlayer>();
			return button;
		}

		static GuiAmuletPower Power(Transform parent, string name)
		{
			GuiAmuletPower power = Child(parent, name, parent.position).AddComponent<GuiAmuletPower>();
			power.states = new[] { Child(power.transform, "NotFound", parent.position), Child(power.transform, "Found", parent.position), Child(power.transform, "InAmulet", parent.position) };
			power.bar = Child(power.transform, "Bar", parent.position).transform;
			return power;
		}

		static T Slot<T>(Transform parent, string name, SuperGui gui) where T : GuiSlot
		{
			GameObject go = Child(parent, name, parent.position);
			T slot = go.AddComponent<T>();
			slot.gui = gui;
			for (int i = 0; i < 3; i++)
			{
				GameObject counter = Child(go.transform, "Counter" + i, parent.position);
				counter.AddComponent<MeshRenderer>();
				counter.AddComponent<Sprite>();
			}
			return slot;
		}
	}
}
