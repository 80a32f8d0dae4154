/*
 * Tests the CzajnikScene location through the test harness. Build assembles a small level of
 * items, parts, one-second placeholder clips and curve paths, and wires the items to each other.
 * Stairs adds the stair item on top of Build for the steam test. Each test loads the level with a
 * few cutscene roots, then plays a cutscene or feeds mouse input, steps engine frames, and checks
 * adventure variables, item states and positions. The second root of each load is built with
 * Levels.Evaluate on Marker, and the tests take Marker reaching 1 as the sign that this root was
 * reached.
 */
using UnityEngine;
using Xunit;

namespace Violett.Tests
{
	public class CzajnikTests : GameTest
	{
		/// <summary>
		/// Item ids serve two purposes: Levels.Item creates the items with them, and the cutscene
		/// calls address the same items by them. Marker is the variable read back after the
		/// follow-up roots.
		/// </summary>
		const int Mucha = 403, Zaparzacz = 404, Butelka = 405, Schody = 406, Kropla = 407, Oko = 410, Marker = 30144;

		/// <summary>
		/// Looks a clip up by name, so the name must match one given to Levels.Part or AddClip on
		/// that object.
		/// </summary>
		static AnimationClip Clip(GameObject go, string name) { return go.animation.GetClip(name); }

		static WayPoint Point(CurvePaths path, Vector3 position)
		{
			// Each waypoint is named after the path's current count before it is added, so the
			// first is "WayPoint0", the second "WayPoint1", and names stay in step with list
			// indices.
			WayPoint point = Levels.Part("WayPoint" + path.waypoints.Count, position).AddComponent<WayPoint>();
			path.waypoints.Add(point);
			return point;
		}

		// The teapot's lid catcher, the swinging bottle, the eye, the fly on the glue, the drop and the hero's path mover.
		static void Build(Level l)
		{
			// The cast holds only because Build is passed to loads made with CzajnikScene as the
			// scene type.
			CzajnikScene scene = (CzajnikScene)l.Scene;
			scene.ctrl = l.Controller;
			l.Hero.gameObject.AddComponent<CurvePathMover>().looker = l.Hero.gameObject.AddComponent<CurvePathLooker>();
			scene.curve = Levels.Part("Curve", Vector3.zero).AddComponent<CurvePaths>();
			scene.curve_stairs = Levels.Part("CurveStairs", Vector3.zero).AddComponent<CurvePaths>();
			GameObject cien = Levels.Part("Cien", Vector3.zero);
			// The path starts at the origin. The hero then passes the start operation at x=2 and
			// ends on the sound operation at (4,0,1), which is the spot the entering test checks
			// within 0.1.
			Point(scene.curve, Vector3.zero);
			CzajnikStartOperation start = Point(scene.curve, new Vector3(2f, 0f, 0f)).gameObject.AddComponent<CzajnikStartOperation>();
			start.mover = l.Hero.GetComponent<CurvePathMover>();
			start.cien = cien;
			CzajnikSoundOperation sound = Point(scene.curve, new Vector3(4f, 0f, 1f)).gameObject.AddComponent<CzajnikSoundOperation>();
			sound.particle = sound.gameObject.AddComponent<ParticleSystem>();
			sound.soundstring = "2/upadek";
			sound.cien = cien;

			CzajnikOko oko = Levels.Item<CzajnikOko>(Oko, new Vector3(0f, 3f, 6f), Vector3.one);
			oko.targets.Add(Levels.Part("OkoTarget", new Vector3(0f, 0f, 8f)).transform);

			CzajnikMucha mucha = Levels.Item<CzajnikMucha>(Mucha, new Vector3(-6f, 1f, 6f), Vector3.one);
			GameObject muchaModel = mucha.gameObject;
			muchaModel.AddComponent<AudioSource>();
			Animation muchaAnimation = muchaModel.AddComponent<Animation>();
			// Each clip is added under its own name, so Clip on the next line finds all four.
			foreach (string clip in new[] { "Fight", "Walk", "Fly", "Stay" }) muchaAnimation.AddClip(AnimationClip.CreatePlaceholder(clip, 1f), clip);
			mucha.clipFight = Clip(muchaModel, "Fight"); mucha.clipWalk = Clip(muchaModel, "Walk"); mucha.clipFly = Clip(muchaModel, "Fly"); mucha.clipStay = Clip(muchaModel, "Stay");
			mucha.audiofly = mucha.audioflyBootle = AudioClip.CreatePlaceholder("mucha", 1f);
			mucha.parent = Levels.Part("Lep", new Vector3(-6f, 1f, 6f)).transform;
			mucha.fly = mucha.transform;
			mucha.lep = Levels.Part("LepModel", Vector3.zero, "LepIdle1", "LepIdle2", "Lep_Pull");
			mucha.button = Levels.Part("MuchaButton", Vector3.zero).AddComponent<ButtonBase>();
			// The button takes the item's own BroadcastCollider. GetComponent yields null if the
			// item has none.
			mucha.button.broadCollider = mucha.GetComponent<BroadcastCollider>();
			mucha.eye = oko;
			mucha.violett = l.Hero.transform;
			// The escape node is both the named escape path and the only node in the list at the
			// start. The first test later finds the drop's additionalFlyPath added to this same
			// list.
			mucha.nodes.Add(mucha.fly_Bootle_Escape_Path = Levels.Part("FlyNode", new Vector3(-4f, 1f, 6f)).AddComponent<CzajnikFlyNode>());

			// The chained assignment makes the same drop reachable as mucha.kropla. The first test
			// relies on this when it walks butla.zaparzacz.fly.kropla.
			CzajnikKropla kropla = mucha.kropla = Levels.Item<CzajnikKropla>(Kropla, new Vector3(6f, 1f, 6f), Vector3.one);
			GameObject krop = Levels.Part("KroplaModel", Vector3.zero, "Idle", "Fall", "FallIdle", "FallAgain");
			kropla.Graphics = new[] { krop };
			kropla.clipIdle = Clip(krop, "Idle"); kropla.clipFall = Clip(krop, "Fall"); kropla.clipFallIdle = Clip(krop, "FallIdle"); kropla.clipFallAgain = Clip(krop, "FallAgain");
			kropla.fly = mucha;
			kropla.splash = Levels.Part("Splash", Vector3.zero).transform;
			kropla.additionalFlyPath = Levels.Part("KroplaNode", new Vector3(6f, 1f, 4f)).AddComponent<CzajnikFlyNode>();

			CzajnikButla butla = Levels.Item<CzajnikButla>(Butelka, new Vector3(4f, 1f, -4f), Vector3.one);
			butla.gameObject.AddComponent<Animation>().AddClip(AnimationClip.CreatePlaceholder("Swing", 1f), "Swing");
			butla.swingClip = Clip(butla.gameObject, "Swing");
			butla.czajnik = scene;
			butla.button = Levels.Part("ButlaButton", Vector3.zero).AddComponent<ButtonBase>();
			butla.button.broadCollider = butla.GetComponent<BroadcastCollider>();
			butla.violett = l.Hero.gameObject;
			// One object serves as both fakeViolett and its animator. On the next line both of its
			// clips point to the single Swing clip.
			butla.fakeViolett = butla.fakeViolettAnimator = Levels.Part("FakeViolett", Vector3.zero, "Swing");
			butla.violettClipSwing = butla.violettClipIdle = Clip(butla.fakeViolett, "Swing");
			butla.spoonPlacement = Levels.Part("Spoon", new Vector3(4f, 0f, -3f)).transform;
			butla.sfxLoop = Levels.Part("SfxLoop", Vector3.zero).AddComponent<SoundPlayer>();
			butla.sfxLoop.audioSource = butla.sfxLoop.gameObject.AddComponent<AudioSource>();
			butla.mobileLychaCollider = Levels.Part("MobileLycha", Vector3.zero);
			butla.mobileLychaCollider.AddComponent<BoxCollider>();

			// Reached by the first test through butla.zaparzacz, so this link must stay.
			CzajnikZaparzacz zaparzacz = butla.zaparzacz = Levels.Item<CzajnikZaparzacz>(Zaparzacz, new Vector3(6f, 1f, -4f), Vector3.one);
			GameObject chomp = Levels.Part("ZaparzaczModel", Vector3.zero, "Idle", "Chomp", "ChompGrab", "ChompDrop");
			zaparzacz.Graphics = new[] { chomp };
			zaparzacz.Idles = new[] { Clip(chomp, "Idle") };
			zaparzacz.clipChomp = Clip(chomp, "Chomp"); zaparzacz.clipChompGrab = Clip(chomp, "ChompGrab"); zaparzacz.clipChompDrop = Clip(chomp, "ChompDrop");
			// Both render-queue fields share one component.
			zaparzacz.matRenderQ = zaparzacz.materialQueue = chomp.AddComponent<MaterialRenderQueue>();
			zaparzacz.korek = Levels.Part("Korek", Vector3.zero);
			zaparzacz.szyjka = Levels.Part("Szyjka", Vector3.zero);
			zaparzacz.butelka = butla;
			zaparzacz.fly = mucha;
			zaparzacz.oko = oko;
		}

		[Fact]
		public void The_drop_falls_the_fly_pulls_the_glue_and_the_catcher_grabs_the_swung_bottle()
		{
			// Cutscene 60 calls, in order, ChangeState on the drop, PullLep on the fly and Grab on
			// the catcher. Root 5 is the follow-up that sets Marker.
			Levels.Load<CzajnikScene>(Location.Czajnik, Build,
				Levels.Root(60, "Puzzle", -1, AdventureCutsceneMode.Utility, null, Levels.Call(61, Kropla, "ChangeState"), Levels.Call(62, Mucha, "PullLep"), Levels.Call(63, Zaparzacz, "Grab")),
				Levels.Root(5, "Grabbed", -1, AdventureCutsceneMode.Utility, null, Levels.Evaluate(6, Marker, 12)));
			CzajnikButla butla = AdventureScene.Instance.GetAdventureItem<CzajnikButla>(Butelka);
			CzajnikZaparzacz zaparzacz = butla.zaparzacz;
			// Pins the bottle's swing value at 1 and its force at 0 before the cutscene, so Grab
			// works from a fixed bottle state.
			butla.time = 1f;
			butla.force = 0f;
			AdventureScene.Instance.PlayCutscene(60);
			EngineHost.Frames(20);
			// Variables 30152 and 30151 are checked as they stand: both must be 1 after the 20
			// frames.
			Assert.Equal(1, AdventureManager.Instance.GetVariable(30152));
			Assert.Contains(butla.zaparzacz.fly.kropla.additionalFlyPath, zaparzacz.fly.nodes);
			Assert.Equal(CzajnikMucha.MuchaState.pulling, zaparzacz.fly.state);
			Assert.True(zaparzacz.Holding);
			Assert.Equal(1, AdventureManager.Instance.GetVariable(30151));
			Assert.Equal(1, AdventureManager.Instance.GetVariable(Marker));
			// The hero's transform must now sit among the eye's targets, next to OkoTarget.
			Assert.Contains(Levels.Current.Hero.transform, zaparzacz.oko.targets);
			Assert.True(zaparzacz.korek.activeSelf);
			AssertNoExceptions();
		}

		[Fact]
		public void Entering_rolls_the_hero_along_the_path_through_its_operations_then_gives_control_back()
		{
			// Root 70 calls StartScene on id -2. Root 3 is the follow-up that sets Marker.
			Level level = Levels.Load<CzajnikScene>(Location.Czajnik, Build,
				Levels.Root(70, "Start", -1, AdventureCutsceneMode.Utility, null, Levels.Call(71, -2, "StartScene")),
				Levels.Root(3, "Intro", -1, AdventureCutsceneMode.Utility, null, Levels.Evaluate(4, Marker, 12)));
			AdventureScene.Instance.PlayCutscene(70);
			EngineHost.Frame();
			// After one frame the roll has begun: 30154 is 1 and the controller is held in
			// Deffered.
			Assert.Equal(1, AdventureManager.Instance.GetVariable(30154));
			Assert.Equal(NPCController.State.Deffered, level.Controller.state);
			// RunUntil gives up after 1200 frames and returns false. 30154 dropping back to 0
			// marks the end of the roll.
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(30154) == 0, 1200));
			Assert.True(Vector3.Distance(level.Hero.transform.position, new Vector3(4f, 0f, 1f)) < 0.1f);
			// GameObject.Find returns only active objects. If Cien were off, this line would throw
			// on null rather than fail the assertion.
			Assert.True(GameObject.Find("Cien").activeSelf);
			Assert.Equal(NPCController.State.Idle, level.Controller.state);
			Assert.Equal(1, AdventureManager.Instance.GetVariable(Marker));
			AssertNoExceptions();
		}

		// The stairs: the climb from the hero's place, the shadow going off on the first step, the steam on the second and the
		// fall at the top, then the fall path down to the floor.
		static CzajnikSchody Stairs(Level l)
		{
			CzajnikSchody schody = Levels.Item<CzajnikSchody>(Schody, new Vector3(0f, 1f, -8f), Vector3.one);
			schody.ctrl = l.Controller;
			// stepSapce is set as named.
			schody.stepSapce = 0.2f;
			schody.particle = new[] { Levels.Part("Para0", Vector3.zero).AddComponent<ParticleSystem>(), Levels.Part("Para1", Vector3.zero).AddComponent<ParticleSystem>() };
			// Emission starts off, so the wait on particle[0] sees only what the stair operations
			// turn on.
			foreach (ParticleSystem para in schody.particle) para.enableEmission = false;
			SoundPlayer sfx = schody.gameObject.AddComponent<SoundPlayer>();
			sfx.audioSource = schody.gameObject.AddComponent<AudioSource>();
			sfx.audioSource.clip = AudioClip.CreatePlaceholder("upadek", 0.5f);
			// Waypoint 1 turns the shadow off, 2 holds the first steam operation, and 3 holds the
			// second at (0,2,-6). That top point is where the fall curve starts, and the fall ends
			// on the floor at (3,0,-6).
			schody.curveUp = Levels.CurvePath("StairsUp", Vector3.zero, new Vector3(0f, 0f, -2f), new Vector3(0f, 1f, -4f), new Vector3(0f, 2f, -6f));
			schody.curveUp.waypoints[1].gameObject.AddComponent<CzajnikShadowOffOperation>().cien = Levels.Part("StairsShadow", Vector3.zero);
			schody.curveUp.waypoints[2].gameObject.AddComponent<CzajnikSteamAtackOperation>().schody = schody;
			schody.curveUp.waypoints[3].gameObject.AddComponent<CzajnikSteamAtackOperation2>().schody = schody;
			schody.curve = Levels.CurvePath("StairsFall", new Vector3(0f, 2f, -6f), new Vector3(3f, 0f, -6f));
			return schody;
		}

		// The steam blows the hero off the top of the stairs unless the catcher lets the bottle be and the fly sits in it.
		[Theory]
		[InlineData(0, 0, true)]
		[InlineData(1, 1, true)]
		[InlineData(0, 1, false)]
		public void Climbing_the_stairs_the_steam_blows_the_hero_down_unless_the_fly_is_caught(int holding, int flyInBottle, bool steam)
		{
			CzajnikSchody schody = null;
			// The setup lambda captures schody so the test can reach the stair item after loading.
			Level level = Levels.Load<CzajnikScene>(Location.Czajnik, l => { Build(l); schody = Stairs(l); },
				Levels.Root(80, "Schody", -1, AdventureCutsceneMode.Utility, null, Levels.Call(81, Schody, "StairsGoUp")));
			// Traced through the cases: holding 0 with flyInBottle 1 expects no steam, so the hero
			// stays at the top (0,2,-6) and in Deffered. 0,0 and 1,1 both expect the fall.
			AdventureManager.Instance.SetVariable(30151, holding);
			AdventureManager.Instance.SetVariable(30150, flyInBottle);
			AdventureScene.Instance.PlayCutscene(80);
			EngineHost.Frame();
			Assert.Equal(NPCController.State.Deffered, level.Controller.state);
			// When steam is false, the wait must run out its 200 frames and return false.
			Assert.Equal(steam, EngineHost.RunUntil(() => schody.particle[0].enableEmission, 200));
			Assert.False(schody.curveUp.waypoints[1].GetComponent<CzajnikShadowOffOperation>().cien.activeSelf);
			Assert.False(schody.particle[1].enableEmission);
			if (steam)
			{
				// After the fall the controller returns to Idle within 300 frames, the hero lies
				// near (3,0,-6), and particle[0] emission is off again.
				Assert.True(EngineHost.RunUntil(() => level.Controller.state == NPCController.State.Idle, 300));
				Assert.True(Vector3.Distance(level.Hero.transform.position, new Vector3(3f, 0f, -6f)) < 0.1f);
				Assert.False(schody.particle[0].enableEmission);
			}
			else
			{
				Assert.True(Vector3.Distance(level.Hero.transform.position, new Vector3(0f, 2f, -6f)) < 0.1f);
				Assert.Equal(NPCController.State.Deffered, level.Controller.state);
			}
			AssertNoExceptions();
		}

		// Pressing the bottle with the spoon near the hero plays the grab; pulling down swings the bottle; letting go drops the spoon.
		[Fact]
		public void Holding_the_bottle_and_pulling_down_swings_it_and_letting_go_drops_the_spoon()
		{
			Levels.Load<CzajnikScene>(Location.Czajnik, l =>
			{
				Build(l);
				// Finds the bottle by "Item" plus its id, then starts it in dropedSpoon with
				// dragging on and InsideDrag off.
				CzajnikButla b = GameObject.Find("Item" + Butelka).GetComponent<CzajnikButla>();
				b.gestureType = GestureType.Pinch;
				b.GetComponent<BroadcastCollider>().Drag = true;
				b.GetComponent<BroadcastCollider>().InsideDrag = false;
				b.state = CzajnikButla.h.dropedSpoon;
				b.maxSpoonDist = 6f;
				b.violettStr = 0.02f;
				b.velocity = 1f;
			},
				Levels.Root(28, "Lycha", -1, AdventureCutsceneMode.Utility, null, Levels.Call(281, Butelka, "ChangeState", 1)),
				Levels.Root(29, "Puszcza", -1, AdventureCutsceneMode.Utility, null, Levels.Evaluate(291, Marker, 12)),
				Levels.Root(30, "Upuszcza", -1, AdventureCutsceneMode.Utility, null, Levels.Call(301, Butelka, "ChangeState", 0)));
			CzajnikScene scene = (CzajnikScene)AdventureScene.Instance;
			CzajnikButla butla = AdventureScene.Instance.GetAdventureItem<CzajnikButla>(Butelka);
			// The mouse is pressed on the bottle's screen point and held for 25 frames. By then
			// the scene must report macamLyche and the bottle grabedSpoon.
			Vector3 at = Camera.main.WorldToScreenPoint(butla.transform.position);
			Input.SetMousePosition(at);
			Input.SetMouseButton(0, true);
			EngineHost.Frames(25);
			Assert.True(scene.macamLyche);
			Assert.Equal(CzajnikButla.h.grabedSpoon, butla.state);
			float highest = 0f;
			// Each frame moves the pointer 20 pixels further down, 200 pixels after the tenth.
			// Because the swing value can fall back, the largest value seen is kept, including
			// over the 10 frames after the loop.
			for (int i = 1; i <= 10; i++)
			{
				Input.SetMousePosition(at - new Vector3(0f, 20f * i, 0f));
				EngineHost.Frame();
				highest = Mathf.Max(highest, butla.time);
			}
			EngineHost.Frames(10);
			highest = Mathf.Max(highest, butla.time);
			Assert.True(highest > 0.35f);
			// The Swing clip is scrubbed by time as a fraction of its length, to 3 decimals. With
			// the 1-second placeholder and time 0.4, the clip time is 0.4.
			Assert.Equal(butla.animation["Swing"].length * butla.time, butla.animation["Swing"].time, 3);
			// Releasing the button must run the follow-up within 3 frames, set the dropingSpoon
			// state within 60, and clear macamLyche.
			Input.SetMouseButton(0, false);
			EngineHost.Frames(3);
			Assert.Equal(1, AdventureManager.Instance.GetVariable(Marker));
			Assert.True(EngineHost.RunUntil(() => butla.state == CzajnikButla.h.dropingSpoon, 60));
			Assert.False(scene.macamLyche);
			AssertNoExceptions();
		}

		[Theory]
		[InlineData(1, 30154, 0, 1)]
		[InlineData(1, 30154, 1, 0)]
		[InlineData(10, 411, 7, 1)]
		[InlineData(7, 30156, 4, 0)]
		public void The_evaluator_answers_from_the_variables(int expression, int variable, int value, int expected)
		{
			// Loads without Build, so only the base level exists. The evaluator is created fresh
			// for the location on each case.
			Levels.Load<CzajnikScene>(Location.Czajnik);
			AdventureManager.Instance.SetVariable(variable, value);
			Assert.Equal(expected, BaseSceneEvaluator.CreateEvaluator(Location.Czajnik).EvaluateExpression(expression));
			AssertNoExceptions();
		}
	}
}
