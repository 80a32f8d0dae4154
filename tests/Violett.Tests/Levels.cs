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
		public const int HeroId = 0, HmmId = 9001, NoNoId = 9002, EnterId = 9000;
		public static Level Current;

		/// <summary>Registers and loads the level of the location with the given scene type, after writing its cutscene
		/// file (the scene's OnEnter cutscene that enables the walk surface and the hero, the global Hmm and NoNo, then the
		/// given ones); extra adds the test's objects inside the build. Runs frames until input is enabled.</summary>
		public static Level Load<T>(Location location, Action<Level> extra = null, params Cut[] cutscenes) where T : AdventureScene
		{
			string level = location == Location.Slimaki ? "slimak" : location.ToString().ToLower();
			WriteCutscenes("Tests/" + location, cutscenes);
			EngineHost.RegisterLevel(level, () => Build<T>(location, extra));
			EngineHost.LoadLevel(level);
			EngineHost.RunUntil(() => TraceCollider.Instance != null && TraceCollider.Instance.IsEnabled, 120);
			return Current;
		}

		static Level Build<T>(Location location, Action<Level> extra) where T : AdventureScene
		{
			Level l = Current = new Level { Root = new GameObject("Level").transform };
			GameObject rig = Child(l.Root, "CameraRig", new Vector3(0f, 10f, 0f));
			GameObject cam = Child(rig.transform, "Main Camera", Vector3.zero);
			cam.tag = "MainCamera";
			cam.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
			l.Camera = cam.AddComponent<Camera>();
			l.Camera.orthographic = true;
			l.Camera.orthographicSize = 10f;
			AdventureCamera adventureCamera = cam.AddComponent<AdventureCamera>();
			adventureCamera.orthoConfig = new AdventureCamera.OrthoConfig { orthoSizeMin = 5f, orthoSizeMax = 15f, orthoXMin = -10f, orthoXMax = 10f, orthoYMin = -10f, orthoYMax = 10f };

			l.Scene = Child(l.Root, location + "Scene", Vector3.zero).AddComponent<T>();
			l.Scene.location = location;
			l.Scene.ItemId = -2;
			l.Scene.adventureCamera = adventureCamera;
			l.Scene.mainCamera = l.Camera;
			l.Scene.cutsceneFilePath = "Tests/" + location;
			l.Scene.playingCameraData = new[] { new CameraData { camera = l.Camera, layerData = new[] { new LayerData { layerMask = -1 } } } };
			l.Scene.fade = FadeObject(cam.transform);
			l.Scene.soundSystem = Child(l.Root, "SoundSystem", Vector3.zero).AddComponent<SoundSystem>();
			Child(l.Root, "CutsceneManager", Vector3.zero).AddComponent<CutsceneManager>();
			Child(l.Root, "TraceCollider", Vector3.zero).AddComponent<TraceCollider>();
			l.Scene.gameUI = l.Gui = BuildGui(l.Root);
			GameObject cursor = Child(l.Gui.transform, "Cursor", l.Gui.transform.position);
			cursor.AddComponent<MeshRenderer>();
			cursor.AddComponent<Sprite>();
			cursor.AddComponent<CursorScript>().cam = l.Gui.cam;

			l.Walk = Box(l.Root, "Walk", new Vector3(0f, -0.5f, 0f), new Vector3(20f, 1f, 20f)).AddComponent<BroadcastCollider>();
			l.Scene.surfaces = new[] { new AdventureScene.WalkSurface { name = "Walk", WalkColliders = new[] { l.Walk }, UnderColliders = new BroadcastCollider[0], propertyMeshes = new NavigationMesh[0] } };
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
			item.Id = itemId.ToString();
			return item;
		}

		/// <summary>Clicks a screen point: mouse down for one frame, up the next.</summary>
		public static void Click(Vector3 screenPoint)
		{
			Input.SetMousePosition(screenPoint);
			Input.SetMouseButton(0, true);
			EngineHost.Frame();
			Input.SetMouseButton(0, false);
			EngineHost.Frame();
		}

		/// <summary>Clicks the screen point where the main camera sees a world point.</summary>
		public static void ClickWorld(Vector3 world) { Click(Camera.main.WorldToScreenPoint(world)); }

		// ---- cutscene files ----

		/// <summary>Writes Adventure/{file} in the Resources folder: the scene's OnEnter, the globals and the given roots
		/// in the preload block, an empty second block.</summary>
		public static void WriteCutscenes(string file, params Cut[] roots)
		{
			string path = Path.Combine(EngineHost.ResourcesPath, "Adventure", file + ".bytes");
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			Cut[] all = new Cut[roots.Length + 3];
			all[0] = Root(EnterId, "Enter", -1, AdventureCutsceneMode.OnEnter, null, Node(CutsceneType.SetActiveWalkMesh, EnterId + 1, 0, w => w.Write(0)), Node(CutsceneType.SetHero, EnterId + 2, 0, w => w.Write(HeroId)));
			all[1] = Root(HmmId, AdventureScene.VIOLETT_HMM, -1, AdventureCutsceneMode.Utility, null, Node(CutsceneType.AvatarAnimation, HmmId + 10, CutsceneFlags.Blocker, w => { w.Write(HeroId); w.Write(NPCClip.Violett_Hmm); }));
			all[2] = Root(NoNoId, AdventureScene.VIOLETT_NONO, -1, AdventureCutsceneMode.Utility, null, Node(CutsceneType.AvatarAnimation, NoNoId + 10, CutsceneFlags.Blocker, w => { w.Write(HeroId); w.Write(NPCClip.Violett_Nope1); }));
			roots.CopyTo(all, 3);
			using (GameBinaryWriter w = new GameBinaryWriter(File.Create(path)))
			{
				w.Write(all.Length);
				foreach (Cut c in all) c(w);
				w.Write(0);
			}
		}

		/// <summary>A cutscene of the given type: its tag, id and flags, then its own fields.</summary>
		public static Cut Node(CutsceneType type, int id, CutsceneFlags flags, Action<GameBinaryWriter> body = null)
		{
			return w => { w.Write((int)type); w.Write(id); w.Write((int)flags); if (body != null) body(w); };
		}

		public static Cut Group(int id, CutsceneFlags flags, Cut[] requirements, params Cut[] cutscenes)
		{
			return Node(CutsceneType.GroupCutscene, id, flags | CutsceneFlags.GroupCutscene, w => Children(w, requirements, cutscenes));
		}

		public static Cut Root(int id, string name, int itemId, AdventureCutsceneMode mode, Cut[] requirements, params Cut[] cutscenes)
		{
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

		/// <summary>A requirement: the evaluator's expressions of these ids must all hold.</summary>
		public static Cut Requires(int id, params int[] expressionIds)
		{
			return Node(CutsceneType.Requirements, id, 0, w => w.Write(expressionIds));
		}

		static void Children(GameBinaryWriter w, Cut[] requirements, Cut[] cutscenes)
		{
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
				clip.AddEvent(new AnimationEvent { time = 0.5f, functionName = "OnFinished", intParameter = i });
				animation.AddClip(clip, names[i]);
			}
			return go.AddComponent<Fade>();
		}

		static T State<T>(Transform parent, string name, SuperGui gui) where T : GuiState
		{
			GameObject go = Child(parent, name, parent.position);
			T state = go.AddComponent<T>();
			state.gui = gui;
			state.Show = Child(parent, name + "Show", parent.position).transform;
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
			GameObject go = Child(root, "SuperGui", new Vector3(1000f, 0f, 0f));
			Transform t = go.transform;
			SuperGui gui = go.AddComponent<SuperGui>();
			gui.cam = Child(t, "GuiCamera", t.position + new Vector3(0f, 0f, -10f)).AddComponent<Camera>();
			gui.cam.orthographic = true;
			gui.InputBlocker = Box(t, "InputBlocker", t.position, Vector3.one).GetComponent<Collider>();
			gui.tasks = Child(t, "Tasks", t.position).AddComponent<GuiTaskQueue>();
			gui.tasks.gui = gui;

			gui.amulet = State<GuiAmulet>(t, "Amulet", gui);
			gui.amulet.Flora = Power(gui.amulet.transform, "Flora");
			gui.amulet.Water = Power(gui.amulet.transform, "Water");
			gui.amulet.Sky = Power(gui.amulet.transform, "Sky");

			GuiInventory inventory = gui.inventory = State<GuiInventory>(t, "Inventory", gui);
			inventory.tasks = gui.tasks;
			inventory.button = Button(inventory.transform, "InventoryButton");
			inventory.arrowMats = new[] { new Material(Shader.Find("Diffuse")), new Material(Shader.Find("Diffuse")) };
			inventory.SlotsNode = Child(inventory.transform, "Slots", t.position).transform;
			inventory.mover = Child(inventory.transform, "Mover", t.position).AddComponent<GuiMover>();
			inventory.mover.gui = gui;
			inventory.mover.Target = Child(inventory.mover.transform, "Target", t.position).transform;
			inventory.dummy = Slot<GuiDummy>(inventory.transform, "Dummy", gui);
			for (int i = 0; i < 8; i++)
			{
				GuiItem item = Slot<GuiItem>(inventory.SlotsNode, "Slot" + i, gui);
				item.button = Button(item.transform, "Button");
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
