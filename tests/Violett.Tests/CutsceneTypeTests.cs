/*
 * Builds cutscene roots out of nodes whose bodies are written field by field with
 * GameBinaryWriter, loads them into a Poczatek level that Scene prepares, and plays root 10 until
 * it stops. It then checks the effect of each cutscene type on items, objects, the hero, the
 * camera, sound and adventure state. Each theory row pairs a case name with the steps that go into
 * root 10's blocking group, and the test method switches on that name for its own checks. Play
 * sets the static started time that Elapsed reads, so timing checks count from the request to
 * play. Node 99 sets Marker after the group, so Marker reading 1 shows the root reached its end,
 * and each test ends with AssertNoExceptions.
 */
using System;
using System.IO;
using UnityEngine;
using Violett.Core.Environment;
using Violett.Sound;
using Xunit;
using static Violett.Tests.Levels;

namespace Violett.Tests
{
	/// <summary>Every cutscene type the CutsceneManager builds, read from a file written with
	/// GameBinaryWriter, plays in a level inside a group of a root with a requirement, does its effect, and the root ends.</summary>
	public class CutsceneTypeTests : GameTest
	{
		/// <summary>
		/// Spinacz and Kartka are the item ids Scene places, and Skinned is the id in the
		/// Palnik_test prefab and the skin steps. Temp1 and Marker are adventure variable ids read
		/// back through Var, and the tests expect both at 0 unless a step sets them.
		/// </summary>
		const int Spinacz = 203, Kartka = 202, Skinned = 1401, Temp1 = 30143, Marker = 30144;
		/// <summary>
		/// Shorthand for the Blocker flag, which Wait uses by default and which root 10's group and
		/// the blocking steps pass.
		/// </summary>
		const CutsceneFlags B = CutsceneFlags.Blocker;

		/// <summary>
		/// Every node helper goes through N, which hands the flags to Node ahead of the body
		/// writer. The body may be null for types with no fields, as in 'abort' and 'cancel use'.
		/// </summary>
		static Cut N(CutsceneType type, int id, Action<GameBinaryWriter> body, CutsceneFlags flags = 0) { return Node(type, id, flags, body); }
		/// <summary>
		/// Writes the four ints that lead the Wait, Walk, Sound and Idle bodies: the sync id (-1
		/// unless given), then three -1s. 'synced walk' and 'elevator' pass 21, the id of the Wait
		/// step placed before them.
		/// </summary>
		static void Sync(GameBinaryWriter w, int syncId = -1) { w.Write(syncId); w.Write(-1); w.Write(-1); w.Write(-1); }
		/// <summary>
		/// The tests expect expression 3 to give 10, as Temp1 reads after root 30 or 'requirement
		/// step', and expression 5 to give 1, as Marker reads after node 99.
		/// </summary>
		static Cut Set(int id, int variable, int expression) { return N(CutsceneType.Evaluate, id, w => { w.Write(variable); w.Write(expression); }); }
		/// <summary>
		/// Blocking unless flags are given. 'wait' and 'elevator' pass 0, so Wait 21 runs without
		/// the Blocker flag while the next node refers to it by id.
		/// </summary>
		static Cut Wait(int id, float seconds, CutsceneFlags flags = B) { return N(CutsceneType.WaitForSeconds, id, w => { Sync(w); w.Write(seconds); }, flags); }
		/// <summary>
		/// Item and object toggles share one layout: the target (an item id here, a scene path in
		/// Objects), then the state, then a fixed true. Every row passes false and expects the
		/// target switched off.
		/// </summary>
		static Cut Items(CutsceneType type, int id, int item, bool state) { return N(type, id, w => { w.Write(item); w.Write(state); w.Write(true); }); }
		static Cut Objects(CutsceneType type, int id, string path, bool state) { return N(type, id, w => { w.Write(path); w.Write(state); w.Write(true); }); }
		/// <summary>
		/// The caller writes the target field (item id, scene path or NPC id). These rows fall to
		/// the default check of at least 1 s elapsed, which is the 1f that Clip gives every
		/// placeholder.
		/// </summary>
		static Cut Anim(CutsceneType type, int id, Action<GameBinaryWriter> target, string clip)
		{
			return N(type, id, w => { target(w); w.Write((int)SequencePlayMode.Play); w.Write(1); w.Write(clip); w.Write(0); }, B);
		}
		/// <summary>
		/// The set name "idle" matches the NPCIdleSettings entry that Scene gives the hero, whose
		/// only animation is "wave".
		/// </summary>
		static Cut Idle(CutsceneType type, int id) { return N(type, id, w => { Sync(w); w.Write(true); w.Write(1); w.Write(HeroId); w.Write(false); w.Write("idle"); }, B); }

		// Utility roots the flow cutscenes start, stop or queue: 30 sets Temp1 to 10, 40 waits 5 s first.
		static readonly Cut[] Others = { Root(30, "Other", -1, AdventureCutsceneMode.Utility, null, Set(31, Temp1, 3)),
			Root(40, "Long", -1, AdventureCutsceneMode.Utility, null, Wait(41, 5f), Set(42, Temp1, 3)) };

		/// <summary>The objects every family works on: items Spinacz (sprite, clip, socket) and Kartka, the object Prop
		/// (clip, renderer, collider), the hero's idle, look-at and look scripts, and a tower elevator.</summary>
		static void Scene(Level l)
		{
			// Spinacz gets a material so 'render queue' can read renderQueue from its renderer,
			// and frames so that 'frame' with "open" is expected to give index 1.
			AdventureItem spinacz = Item<AdventureItem>(Spinacz, new Vector3(5f, 1f, 5f), new Vector3(2f, 2f, 2f));
			spinacz.gameObject.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Diffuse"));
			spinacz.gameObject.AddComponent<Sprite>().frames = new[] { "closed", "open" };
			Clip(spinacz.gameObject, "swing");
			// The Hand socket sits 2 units above Spinacz's origin. 'attach' expects Kartka at
			// (5,3,5), which is Spinacz's (5,1,5) plus this offset; 'detach' expects Kartka back
			// at its starting (-5,1,-5).
			GameObject hand = new GameObject("Hand");
			hand.transform.parent = spinacz.transform;
			hand.transform.localPosition = new Vector3(0f, 2f, 0f);
			spinacz.sockets = new[] { new NamedSocket { name = "Hand", socket = hand.transform } };
			Item<AdventureItem>(Kartka, new Vector3(-5f, 1f, -5f), new Vector3(1f, 1f, 1f));

			// Prop at (-6,0,6) carries a collider, a renderer and a "spin" clip for the object
			// rows. 'rotate' expects the hero to face this spot, and 'look at' and 'follow' name
			// it.
			GameObject prop = new GameObject("Prop");
			prop.transform.position = new Vector3(-6f, 0f, 6f);
			prop.AddComponent<BoxCollider>();
			prop.AddComponent<MeshRenderer>();
			Clip(prop, "spin");

			// The hero's "wave" clip serves both 'animation npc' and the idle settings. Of the two
			// look objects, 'look' expects only "Kask" to stay findable.
			Clip(l.Hero.gameObject, "wave");
			l.Hero.gameObject.AddComponent<NPCIdleController>().settings = new[] { new NPCIdleSettings { name = "idle", animations = new[] { "wave" } } };
			l.Hero.gameObject.AddComponent<NPCLookAtController>();
			l.Hero.gameObject.AddComponent<ViolettLookScript>().looks = new[] { new GameObject("Default"), new GameObject("Kask") };
			l.Scene.adventureCamera.ZAxisMovePossible = true;
			// Naming layer 3 lets the 'walk layer' step refer to it as "Water"; the case then
			// expects bit 3 (value 8) cleared in the hero agent's walkableMask.
			NavMesh.SetLayerName(3, "Water");
			// Walk steps send the hero toward "WalkTarget", whose only node lies at (6,0,-6).
			GameObject node = new GameObject("Node");
			node.transform.position = new Vector3(6f, 0f, -6f);
			new GameObject("WalkTarget").AddComponent<ViolettNavmeshPath>().nodes.Add(node);

			// The 'elevator' step finds this elevator by the name "Winda", and it drives the hero.
			WiezaWinda winda = Item<WiezaWinda>(9100, new Vector3(8f, 1f, -8f), Vector3.one);
			winda.name = "Winda";
			winda.violettNPC = l.Hero;
		}

		static void Clip(GameObject go, string name)
		{
			go.AddComponent<Animation>().AddClip(AnimationClip.CreatePlaceholder(name, 1f), name);
		}

		/// <summary>Loads the level with the root 10 (requirement: expression 5 holds) that plays the steps in a blocking
		/// group and then sets Marker; plays it to its end.</summary>
		static RootCutscene Play(params Cut[] steps)
		{
			// Root 10 holds the steps in blocking group 11, followed by node 99, behind the
			// requirement node 9 on expression 5. Utility roots 30 and 40 are loaded alongside so
			// that flow steps can start, stop or queue them.
			Cut root = Root(10, "Test", -1, AdventureCutsceneMode.Utility, new[] { Requires(9, 5) }, Group(11, B, null, steps), Set(99, Marker, 5));
			Load<PoczatekScene>(Location.Poczatek, Scene, root, Others[0], Others[1]);
			// Taken after loading and just before the request, so Elapsed leaves out the load
			// time.
			started = Time.time;
			RootCutscene played = AdventureScene.Instance.PlayCutscene(10);
			// RunUntil gets a limit of 900. If root 10 is still playing when RunUntil gives up,
			// the test fails here rather than in the later checks.
			Assert.True(EngineHost.RunUntil(() => !played.IsPlaying, 900));
			// Returned for 'break' and 'fastforward', which read IsBreakable and CanFastForward
			// from the root.
			return played;
		}

		static float started;
		/// <summary>
		/// Game time since Play last set started, so it also counts frames run after the root
		/// stopped, such as the extra frame in the flow test.
		/// </summary>
		static float Elapsed { get { return Time.time - started; } }
		static int Var(int id) { return AdventureManager.Instance.GetVariable(id); }
		static BaseAdventureItem ItemOf(int id) { return AdventureScene.Instance.GetAdventureItem(id); }
		/// <summary>
		/// 'object active' expects this to be null once Prop is switched off.
		/// </summary>
		static GameObject Prop { get { return GameObject.Find("Prop"); } }

		/// <summary>
		/// 'stop' starts root 40, which waits 5 s before its Set, and stops it at once, so that Set
		/// never runs.
		/// </summary>
		public static TheoryData<string, Cut[]> Flow = new TheoryData<string, Cut[]>
		{
			{ "wait", new[] { Wait(21, 0.5f, 0), N(CutsceneType.Wait, 22, w => { w.Write(new[] { 21 }); w.Write(1); w.Write(5); }, B) } },
			{ "requirement step", new[] { Requires(21, 5), Set(22, Temp1, 3) } },
			{ "randomize", new[] { N(CutsceneType.Randomize, 21, w => { w.Write(Temp1); w.Write(7); w.Write(8); }) } },
			{ "abort", new[] { N(CutsceneType.AbortCutscene, 21, null), Set(22, Temp1, 3) } },
			{ "play", new[] { N(CutsceneType.PlayCutscene, 21, w => w.Write(30)) } },
			{ "stop", new[] { N(CutsceneType.PlayCutscene, 21, w => w.Write(40)), N(CutsceneType.StopCutscene, 22, w => w.Write(40)) } },
			{ "queue", new[] { N(CutsceneType.QueueCutscene, 21, w => w.Write(30)) } },
			{ "break", new[] { N(CutsceneType.SetBreak, 21, w => w.Write(true)) } },
			{ "fastforward", new[] { N(CutsceneType.SetFastForward, 21, w => w.Write(true)) } },
			{ "debuglog", new[] { N(CutsceneType.DebugLog, 21, w => w.Write("logged by a cutscene")) } },
		};

		[Theory]
		[MemberData(nameof(Flow))]
		public void Flow_cutscenes_steer_their_root_and_the_others(string type, Cut[] steps)
		{
			// Set before every row so that 'debuglog' can find its text in EngineHost.Log.
			DebuggerLog.AllowDebugLogCutscene = true;
			RootCutscene root = Play(steps);
			// One more frame after the root stops, before the checks. 'play' and 'queue' expect
			// root 30 to have set Temp1 and left the queue by then.
			EngineHost.Frame();
			// 'abort' ends root 10 before node 99, so it expects 0 here and also 0 for Temp1 from
			// the Set it skipped.
			Assert.Equal(type == "abort" ? 0 : 1, Var(Marker));
			switch (type)
			{
				// Wait node 22 holds on Wait 21, so the root lasts at least 0.5 s.
				case "wait": Assert.True(Elapsed >= 0.5f); break;
				case "randomize": Assert.Equal(7, Var(Temp1)); break;
				case "abort": Assert.Equal(0, Var(Temp1)); break;
				// 'requirement step' runs the Set on expression 3 itself, which gives the same 10
				// that root 30 gives in 'play' and 'queue'.
				case "play": case "queue": case "requirement step": Assert.Equal(10, Var(Temp1)); Assert.False(CutsceneManager.Instance.IsInQueue(30)); break;
				case "stop": Assert.Equal(0, Var(Temp1)); Assert.False(CutsceneManager.Instance.IsPlayingCut(40)); break;
				case "break": Assert.True(root.IsBreakable); break;
				case "fastforward": Assert.True(root.CanFastForward); break;
				case "debuglog": Assert.Contains(EngineHost.Log, m => m.Contains("logged by a cutscene")); break;
			}
			AssertNoExceptions();
		}

		[Fact]
		public void A_queued_cutscene_taken_off_the_queue_does_not_play()
		{
			// With no steps, root 10 has already ended here, so nothing else is playing while the
			// queue is checked.
			Play();
			CutsceneManager.Instance.QueueCutscene(30);
			CutsceneManager.Instance.RemoveQueuedCutscene(30);
			// Two frames in which 30 could have started; Temp1 staying 0 shows that its Set never
			// ran.
			EngineHost.Frames(2);
			Assert.False(CutsceneManager.Instance.IsInQueue(30));
			Assert.Equal(0, Var(Temp1));
		}

		[Fact]
		public void A_preload_cutscene_of_an_item_brings_in_its_skin_while_the_level_loads()
		{
			// Writes the item prefab as JSON under the resources path, with a BaseAdventureItem
			// whose ItemId is Skinned, so the skin name Palnik_test resolves to a file.
			string prefab = Path.Combine(EngineHost.ResourcesPath, "Prefabs", "Items", "Palnik_test.json");
			Directory.CreateDirectory(Path.GetDirectoryName(prefab));
			File.WriteAllText(prefab, "{\"type\":\"GameObject\",\"name\":\"Palnik_test\",\"components\":[{\"type\":\"BaseAdventureItem\",\"ItemId\":" + Skinned + "}]}");
			// Root 50 is OnPreload and passes Spinacz where Play's root passes -1. It is never
			// asked to play, so Marker reading 1 right after Load means it ran while the level
			// loaded, and the Skinned item then carries the prefab's name.
			Load<PoczatekScene>(Location.Poczatek, Scene, Root(50, "Preload", Spinacz, AdventureCutsceneMode.OnPreload, new[] { Requires(49, 5) },
				Group(51, B, null, N(CutsceneType.SetSkinCut, 52, w => { w.Write(Skinned); w.Write("Palnik_test"); }), N(CutsceneType.PreloadCut, 53, w => w.Write(Skinned))), Set(54, Marker, 5)));
			Assert.Equal(1, Var(Marker));
			Assert.Equal("Palnik_test", ItemOf(Skinned).name);
			AssertNoExceptions();
		}

		/// <summary>
		/// Items are named by id, and the scene object by its path "Prop".
		/// </summary>
		public static TheoryData<string, Cut[]> ItemsAndObjects = new TheoryData<string, Cut[]>
		{
			{ "item active", new[] { Items(CutsceneType.SetItemActive, 21, Spinacz, false) } },
			{ "item visible", new[] { Items(CutsceneType.SetItemVisible, 21, Spinacz, false) } },
			{ "item collider", new[] { Items(CutsceneType.SetItemCollider, 21, Spinacz, false) } },
			{ "object active", new[] { Objects(CutsceneType.SetObjectActive, 21, "Prop", false) } },
			{ "object visible", new[] { Objects(CutsceneType.SetObjectVisible, 21, "Prop", false) } },
			{ "object collider", new[] { Objects(CutsceneType.SetObjectCollider, 21, "Prop", false) } },
			{ "item sample", new[] { N(CutsceneType.ItemSample, 21, w => { w.Write("swing"); w.Write(Spinacz); w.Write((byte)ClipParameters.Start); w.Write(0.25f); }) } },
			{ "object sample", new[] { N(CutsceneType.SceneObjectSample, 21, w => { w.Write("spin"); w.Write("Prop"); w.Write((byte)ClipParameters.NormalizedStart); w.Write(0.25f); }) } },
			{ "frame", new[] { N(CutsceneType.SetFrame, 21, w => { w.Write("open"); w.Write((byte)ObjectFindType.Item); w.Write(Spinacz); }) } },
			{ "render queue", new[] { N(CutsceneType.SetRenderQueue, 21, w => { w.Write(Spinacz); w.Write(3100); }) } },
			{ "attach", new[] { N(CutsceneType.Attach, 21, w => { w.Write(Kartka); w.Write(Spinacz); w.Write("Hand"); }), Wait(22, 0.2f) } },
			{ "detach", new[] { N(CutsceneType.Attach, 21, w => { w.Write(Kartka); w.Write(Spinacz); w.Write("Hand"); }), N(CutsceneType.Detach, 22, w => w.Write(Kartka)), Wait(23, 0.2f) } },
			{ "placement", new[] { N(CutsceneType.SetPlacement, 21, w => { w.Write(Spinacz); w.Write((byte)3); w.Write(new Vector3(1f, 2f, 3f)); w.Write(Quaternion.Euler(0f, 90f, 0f)); }) } },
			{ "invoke method", new[] { N(CutsceneType.ItemInvokeMethod, 21, w => { w.Write(Spinacz); w.Write(""); w.Write("SetCursorIvoke"); w.Write(""); w.Write((int)AdventureItemHintIcon.Arrow); }) } },
			{ "animation item", new[] { Anim(CutsceneType.AnimationItem, 21, w => w.Write(Spinacz), "swing") } },
			{ "animation object", new[] { Anim(CutsceneType.AnimationSceneObject, 21, w => w.Write("Prop"), "spin") } },
			{ "animation npc", new[] { Anim(CutsceneType.AnimationNPC, 21, w => w.Write(HeroId), "wave") } },
		};

		[Theory]
		[MemberData(nameof(ItemsAndObjects))]
		public void Item_and_object_cutscenes_change_them(string type, Cut[] steps)
		{
			Play(steps);
			Assert.Equal(1, Var(Marker));
			// Reached through the item rather than by name, so the GameObject is still there after
			// 'item active' switches it off.
			GameObject spinacz = ItemOf(Spinacz).gameObject;
			Transform kartka = ItemOf(Kartka).transform;
			switch (type)
			{
				case "item active": Assert.False(spinacz.activeSelf); break;
				case "item visible": Assert.False(spinacz.renderer.enabled); break;
				case "item collider": Assert.False(spinacz.collider.enabled); break;
				case "object active": Assert.Null(Prop); break;
				case "object visible": Assert.False(Prop.renderer.enabled); break;
				case "object collider": Assert.False(Prop.collider.enabled); break;
				// 'item sample' sets the clip time in seconds and 'object sample' sets the
				// normalized time; with 1 s clips, both mean a quarter of the way through.
				case "item sample": Assert.Equal(0.25f, spinacz.animation["swing"].time, 3); break;
				case "object sample": Assert.Equal(0.25f, Prop.animation["spin"].normalizedTime, 3); break;
				// Index 1 is "open" in the frames that Scene gave the sprite.
				case "frame": Assert.Equal(1, spinacz.GetComponent<Sprite>().frameIdx); break;
				case "render queue": Assert.Equal(3100, spinacz.renderer.material.renderQueue); break;
				case "attach": Assert.Equal(new Vector3(5f, 3f, 5f), kartka.position); break;
				case "detach": Assert.Equal(new Vector3(-5f, 1f, -5f), kartka.position); break;
				// Expects both the written position and the 90 degree yaw to be applied.
				case "placement": Assert.Equal(new Vector3(1f, 2f, 3f), spinacz.transform.position); Assert.Equal(90f, spinacz.transform.eulerAngles.y, 2); break;
				case "invoke method": Assert.True(CursorScript.Instance.IsLocked); break;
				default: Assert.True(Elapsed >= 1f); break;
			}
			AssertNoExceptions();
		}

		/// <summary>
		/// HeroId is the hero's item id, which ItemOf later casts to AdventureNPC.
		/// </summary>
		public static TheoryData<string, Cut[]> HeroAndNpcs = new TheoryData<string, Cut[]>
		{
			{ "set hero", new[] { N(CutsceneType.SetHero, 21, w => w.Write(-1)) } },
			{ "hero global", new[] { N(CutsceneType.SetHeroGlobal, 21, w => { w.Write(Spinacz); w.Write((int)(HeroGlobalCutsceneFlags.AllowViolettHmmCutscene | HeroGlobalCutsceneFlags.AllowViolettNoNoCutscene)); w.Write(false); w.Write(false); }) } },
			{ "walk layer", new[] { N(CutsceneType.WalkLayer, 21, w => { w.Write(HeroId); w.Write("Water"); w.Write(false); }) } },
			{ "rotate", new[] { N(CutsceneType.RotateTo, 21, w => { w.Write(HeroId); w.Write("Prop"); w.Write(true); }, B) } },
			{ "look at item", new[] { N(CutsceneType.LookAtItem, 21, w => { w.Write(HeroId); w.Write(Spinacz); w.Write(true); }) } },
			{ "look at object", new[] { N(CutsceneType.LookAtObject, 21, w => { w.Write(HeroId); w.Write("Prop"); w.Write(true); }) } },
			{ "stop npc", new[] { N(CutsceneType.Walk, 21, w => { Sync(w); w.Write(HeroId); w.Write((byte)0); w.Write(0.1f); w.Write(0.1f); w.Write("WalkTarget"); w.Write(""); w.Write(false); }), Wait(22, 0.3f), N(CutsceneType.StopNPC, 23, w => { w.Write(HeroId); w.Write(true); }) } },
			{ "synced walk", new[] { Wait(21, 0.1f), N(CutsceneType.Walk, 22, w => { Sync(w, 21); w.Write(HeroId); w.Write((byte)0); w.Write(0.1f); w.Write(0.1f); w.Write("WalkTarget"); w.Write(""); w.Write(false); }, B), Wait(23, 0.5f) } },
			{ "start idle", new[] { Idle(CutsceneType.StartNPCIdle, 21) } },
			{ "stop idle", new[] { Idle(CutsceneType.StartNPCIdle, 21), Idle(CutsceneType.StopNPCIdle, 22) } },
			{ "random talk", new[] { N(CutsceneType.ViolettRandomTalk, 21, w => { w.Write(HeroId); w.Write(0); }, B) } },
			{ "look", new[] { N(CutsceneType.SetViolettLook, 21, w => w.Write((int)ViolettNPCConfigurableLook.Kask)) } },
		};

		[Theory]
		[MemberData(nameof(HeroAndNpcs))]
		public void Hero_and_npc_cutscenes_drive_them(string type, Cut[] steps)
		{
			Play(steps);
			Assert.Equal(1, Var(Marker));
			AdventureNPC hero = (AdventureNPC)ItemOf(HeroId);
			switch (type)
			{
				// SetHero with -1 is expected to leave no current hero.
				case "set hero": Assert.Null(AdventureScene.Instance.CurrentHero); break;
				// Only the flagged fields are expected to change: the Hmm and NoNo fields become
				// false, while allowViolettUseWithHmmCutscene, which is not flagged, stays true.
				case "hero global": Assert.False(ItemOf(Spinacz).allowViolettHmmCutscene); Assert.False(ItemOf(Spinacz).allowViolettNoNoCutscene); Assert.True(ItemOf(Spinacz).allowViolettUseWithHmmCutscene); break;
				// Masking with 1 << 3 checks the layer that Scene named "Water".
				case "walk layer": Assert.Equal(0, hero.GetComponent<NavMeshAgent>().walkableMask & (1 << 3)); break;
				// The hero must face within 10 degrees of the direction to (-6,0,6), which is
				// Prop's position.
				case "rotate": Assert.True(Vector3.Angle(hero.transform.forward, new Vector3(-6f, 0f, 6f) - hero.transform.position) < 10f); break;
				case "look at item": Assert.Same(ItemOf(Spinacz).transform, hero.LookAtCtrl.Target); break;
				case "look at object": Assert.Same(Prop.transform, hero.LookAtCtrl.Target); break;
				// Stopped after 0.3 s of walking toward (6,0,-6), the hero is expected to be idle
				// and partway along x, between 0.1 and 3.
				case "stop npc": Assert.Equal(NPCController.State.Idle, hero.NPCController.state); Assert.InRange(hero.transform.position.x, 0.1f, 3f); break;
				// The walk syncs on node 21. Once the root ends, the hero is expected to be idle
				// with x within 0.1 of 0.
				case "synced walk": Assert.Equal(NPCController.State.Idle, hero.NPCController.state); Assert.InRange(hero.transform.position.x, -0.1f, 0.1f); break;
				case "start idle": Assert.Equal(NPCIdleState.Idle, hero.IdleState); break;
				case "stop idle": Assert.Equal(NPCIdleState.NoIdle, hero.IdleState); break;
				case "random talk": Assert.True(Elapsed >= 1f); break;
				// Variable 30021 is expected to hold the chosen look, and of Scene's two look
				// objects only Kask stays findable.
				case "look": Assert.Equal((int)ViolettNPCConfigurableLook.Kask, Var(30021)); Assert.True(GameObject.Find("Kask") != null && GameObject.Find("Default") == null); break;
			}
			AssertNoExceptions();
		}
	
		public static TheoryData<string, Cut[]> CameraAndSound = new TheoryData<string, Cut[]>
		{
			{ "zoom in", new[] { N(CutsceneType.CameraZoomIn, 21, w => { w.Write(""); w.Write(0f); w.Write(2f); w.Write(true); }, B) } },
			{ "zoom out", new[] { N(CutsceneType.CameraZoomOut, 21, w => { w.Write(2f); w.Write(true); }, B) } },
			{ "look at", new[] { N(CutsceneType.CameraLookAt, 21, w => { w.Write("Prop"); w.Write(8f); w.Write(2f); w.Write(true); w.Write(true); }, B) } },
			{ "follow", new[] { N(CutsceneType.CameraFollowTarget, 21, w => { w.Write("Prop"); w.Write(2f); w.Write(true); }) } },
			{ "displacement", new[] { N(CutsceneType.SetCameraDisplacement, 21, w => w.Write(new Vector3(0f, 0f, 1f))) } },
			{ "sound", new[] { N(CutsceneType.Sound, 21, w => { Sync(w); w.Write("tick"); w.Write(true); w.Write((int)SoundSystem.SoundPlayFlags.Sfx); }, B) } },
			{ "stop sound", new[] { N(CutsceneType.Sound, 21, w => { Sync(w); w.Write("tick"); w.Write(false); w.Write(0); }), N(CutsceneType.StopSound, 22, w => w.Write("tick")) } },
			{ "music", new[] { N(CutsceneType.SetMusic, 21, w => w.Write("2-17")) } },
		};

		[Theory]
		[MemberData(nameof(CameraAndSound))]
		public void Camera_and_sound_cutscenes_move_the_camera_and_play_sounds(string type, Cut[] steps)
		{
			// Writes a 1 s AudioClip resource named tick under Sounds/SFX. The blocking 'sound'
			// step therefore lasts at least 1 s, while 'stop sound' stops the clip before 0.5 s
			// have passed.
			string clip = Path.Combine(EngineHost.ResourcesPath, "Sounds", "SFX", "tick.json");
			Directory.CreateDirectory(Path.GetDirectoryName(clip));
			File.WriteAllText(clip, "{\"type\":\"AudioClip\",\"length\":1}");
			Play(steps);
			Assert.Equal(1, Var(Marker));
			AdventureCamera camera = AdventureScene.Instance.adventureCamera;
			switch (type)
			{
				case "zoom in": case "zoom out": Assert.False(camera.IsZooming); Assert.True(Elapsed >= 0.9f); break;
				// The orthographic size is expected to reach the 8 written in the step once the
				// approach ends.
				case "look at": Assert.False(camera.IsAproachingAt); Assert.Equal(8f, Levels.Current.Camera.orthographicSize, 2); break;
				case "follow": Assert.Same(Prop.transform, camera.followTarget); break;
				case "displacement": Assert.Equal(new Vector3(0f, 0f, 1f), camera.cameraDisplacement); break;
				case "sound": Assert.True(Elapsed >= 1f); break;
				// The stop arrives while tick still plays, so no "not currently playing" message
				// is expected.
				case "stop sound": Assert.True(Elapsed < 0.5f); Assert.DoesNotContain(EngineHost.Log, m => m.Contains("not currently playing")); break;
				case "music":
					// Plays tick twelve times as Sfx and changes the music volume. It then checks
					// that the music player still holds 2-17 on loop, at MusicVolume times
					// MasterVolume.
					for (int i = 0; i < 12; i++) SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "tick");
					SoundSystem.Instance.MusicVolume = 0.1f;
					SoundPlayer music = SoundSystem.Instance.MusicPlayer;
					Assert.True(music.IsPlayingClip("2-17") && music.audioSource.loop);
					Assert.Equal(0.1f * SoundSystem.Instance.MasterVolume, music.audioSource.volume, 3);
					break;
			}
			AssertNoExceptions();
		}

		public static TheoryData<string, Cut[]> GameState = new TheoryData<string, Cut[]>
		{
			{ "inventory set", new[] { N(CutsceneType.InventorySet, 21, w => { w.Write(Spinacz); w.Write("spinacz"); w.Write(3); }) } },
			{ "inventory remove", new[] { N(CutsceneType.InventorySet, 21, w => { w.Write(Spinacz); w.Write("spinacz"); w.Write(3); }), N(CutsceneType.InventoryRemove, 22, w => { w.Write(4); w.Write(Spinacz); }) } },
			{ "cancel use", new[] { N(CutsceneType.InventoryCancelUse, 21, null) } },
			{ "increment power", new[] { N(CutsceneType.IncrementPower, 21, w => { w.Write((int)AdventureManager.PowerType.Water); w.Write(2); }) } },
			{ "enable power", new[] { N(CutsceneType.EnablePower, 21, w => { w.Write((int)AdventureManager.PowerType.Flora); w.Write(1); }) } },
			{ "hint", new[] { N(CutsceneType.SetHint, 21, w => { w.Write(Spinacz); w.Write((int)(HintCutsceneFlags.CursorInfo | HintCutsceneFlags.AllowUseHint)); w.Write((int)AdventureItemHintIcon.Arrow); w.Write(false); }) } },
			{ "page", new[] { N(CutsceneType.ShowPage, 21, w => w.Write(3), B) } },
			{ "area", new[] { N(CutsceneType.SetAreaAcitve, 21, w => { w.Write(0); w.Write(false); }) } },
			{ "walk mesh", new[] { N(CutsceneType.SetActiveWalkMesh, 21, w => w.Write(-1)) } },
			{ "skin", new[] { N(CutsceneType.SetSkinCut, 21, w => { w.Write(Skinned); w.Write("Palnik_test"); }) } },
			{ "elevator", new[] { Wait(21, 0.5f, 0), N(CutsceneType.WiezaElevator, 22, w => { Sync(w, 21); w.Write("Winda"); }, B) } },
			{ "location", new[] { N(CutsceneType.SetLocation, 21, w => { w.Write((int)Location.Kuchnia); w.Write((int)Location.Poczatek); }) } },
		};

		[Theory]
		[MemberData(nameof(GameState))]
		public void Game_state_cutscenes_change_the_adventure(string type, Cut[] steps)
		{
			Play(steps);
			Assert.Equal(1, Var(Marker));
			// Fetched for every row but read only by the inventory rows.
			GuiItem held = Levels.Current.Gui.inventory.GetInventoryItem(Spinacz);
			switch (type)
			{
				// InventorySet with 3 is expected to give a count of 10, and InventoryRemove with
				// 4 after it leaves 6.
				case "inventory set": Assert.Equal(10, held.count); break;
				case "inventory remove": Assert.Equal(6, held.count); break;
				case "cancel use": Assert.Null(Levels.Current.Gui.inventory.itemHeld); break;
				case "increment power": Assert.Equal(2, AdventureScene.Instance.GetPower(AdventureManager.PowerType.Water)); break;
				case "enable power": Assert.Equal(1, Var(30011)); break;
				// With AllowUseHint among the flags and false written, allowUseHint is expected
				// false; allowHelpHint, which is not flagged, stays true, and the icon becomes
				// Arrow.
				case "hint": Assert.Equal(AdventureItemHintIcon.Arrow, ItemOf(Spinacz).hint); Assert.False(ItemOf(Spinacz).allowUseHint); Assert.True(ItemOf(Spinacz).allowHelpHint); break;
				// The blocking ShowPage step lasts at least 4 s and makes bestiary page 3
				// available.
				case "page": Assert.True(ViolettPlayerPrefs.IsBestiaryPageAvailable(3)); Assert.True(Elapsed >= 4f); break;
				// SetActiveWalkMesh with -1 is expected to switch off the level's walk collider.
				case "walk mesh": Assert.False(Levels.Current.Walk.collider.enabled); break;
				case "skin": Assert.Equal("Palnik_test", AdventureManager.Instance.GetItemData(Skinned).skinName); break;
				// The elevator syncs on Wait 21, so at least its 0.5 s pass.
				case "elevator": Assert.True(Elapsed >= 0.5f); break;
				// Of the two locations written, Kuchnia is expected to become the current one.
				case "location": Assert.Equal(Location.Kuchnia, AdventureManager.Instance.currentLocation); break;
			}
			AssertNoExceptions();
		}
	}
}
