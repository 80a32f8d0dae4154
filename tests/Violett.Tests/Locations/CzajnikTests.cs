using UnityEngine;
using Xunit;

namespace Violett.Tests
{
	public class CzajnikTests : GameTest
	{
		const int Mucha = 403, Zaparzacz = 404, Butelka = 405, Kropla = 407, Oko = 410, Marker = 30144;

		static AnimationClip Clip(GameObject go, string name) { return go.animation.GetClip(name); }

		static WayPoint Point(CurvePaths path, Vector3 position)
		{
			WayPoint point = Levels.Part("WayPoint" + path.waypoints.Count, position).AddComponent<WayPoint>();
			path.waypoints.Add(point);
			return point;
		}

		// The teapot's lid catcher, the swinging bottle, the eye, the fly on the glue, the drop and the hero's path mover.
		static void Build(Level l)
		{
			CzajnikScene scene = (CzajnikScene)l.Scene;
			scene.ctrl = l.Controller;
			l.Hero.gameObject.AddComponent<CurvePathMover>().looker = l.Hero.gameObject.AddComponent<CurvePathLooker>();
			scene.curve = Levels.Part("Curve", Vector3.zero).AddComponent<CurvePaths>();
			scene.curve_stairs = Levels.Part("CurveStairs", Vector3.zero).AddComponent<CurvePaths>();
			GameObject cien = Levels.Part("Cien", Vector3.zero);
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
			foreach (string clip in new[] { "Fight", "Walk", "Fly", "Stay" }) muchaAnimation.AddClip(AnimationClip.CreatePlaceholder(clip, 1f), clip);
			mucha.clipFight = Clip(muchaModel, "Fight"); mucha.clipWalk = Clip(muchaModel, "Walk"); mucha.clipFly = Clip(muchaModel, "Fly"); mucha.clipStay = Clip(muchaModel, "Stay");
			mucha.audiofly = mucha.audioflyBootle = AudioClip.CreatePlaceholder("mucha", 1f);
			mucha.parent = Levels.Part("Lep", new Vector3(-6f, 1f, 6f)).transform;
			mucha.fly = mucha.transform;
			mucha.lep = Levels.Part("LepModel", Vector3.zero, "LepIdle1", "LepIdle2", "Lep_Pull");
			mucha.button = Levels.Part("MuchaButton", Vector3.zero).AddComponent<ButtonBase>();
			mucha.button.broadCollider = mucha.GetComponent<BroadcastCollider>();
			mucha.eye = oko;
			mucha.violett = l.Hero.transform;
			mucha.nodes.Add(mucha.fly_Bootle_Escape_Path = Levels.Part("FlyNode", new Vector3(-4f, 1f, 6f)).AddComponent<CzajnikFlyNode>());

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
			butla.fakeViolett = butla.fakeViolettAnimator = Levels.Part("FakeViolett", Vector3.zero, "Swing");
			butla.violettClipSwing = butla.violettClipIdle = Clip(butla.fakeViolett, "Swing");
			butla.spoonPlacement = Levels.Part("Spoon", new Vector3(4f, 0f, -3f)).transform;
			butla.sfxLoop = Levels.Part("SfxLoop", Vector3.zero).AddComponent<SoundPlayer>();
			butla.sfxLoop.audioSource = butla.sfxLoop.gameObject.AddComponent<AudioSource>();
			butla.mobileLychaCollider = Levels.Part("MobileLycha", Vector3.zero);
			butla.mobileLychaCollider.AddComponent<BoxCollider>();

			CzajnikZaparzacz zaparzacz = butla.zaparzacz = Levels.Item<CzajnikZaparzacz>(Zaparzacz, new Vector3(6f, 1f, -4f), Vector3.one);
			GameObject chomp = Levels.Part("ZaparzaczModel", Vector3.zero, "Idle", "Chomp", "ChompGrab", "ChompDrop");
			zaparzacz.Graphics = new[] { chomp };
			zaparzacz.Idles = new[] { Clip(chomp, "Idle") };
			zaparzacz.clipChomp = Clip(chomp, "Chomp"); zaparzacz.clipChompGrab = Clip(chomp, "ChompGrab"); zaparzacz.clipChompDrop = Clip(chomp, "ChompDrop");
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
			Levels.Load<CzajnikScene>(Location.Czajnik, Build,
				Levels.Root(60, "Puzzle", -1, AdventureCutsceneMode.Utility, null, Levels.Call(61, Kropla, "ChangeState"), Levels.Call(62, Mucha, "PullLep"), Levels.Call(63, Zaparzacz, "Grab")),
				Levels.Root(5, "Grabbed", -1, AdventureCutsceneMode.Utility, null, Levels.Evaluate(6, Marker, 12)));
			CzajnikButla butla = AdventureScene.Instance.GetAdventureItem<CzajnikButla>(Butelka);
			CzajnikZaparzacz zaparzacz = butla.zaparzacz;
			butla.time = 1f;
			butla.force = 0f;
			AdventureScene.Instance.PlayCutscene(60);
			EngineHost.Frames(20);
			Assert.Equal(1, AdventureManager.Instance.GetVariable(30152));
			Assert.Contains(butla.zaparzacz.fly.kropla.additionalFlyPath, zaparzacz.fly.nodes);
			Assert.Equal(CzajnikMucha.MuchaState.pulling, zaparzacz.fly.state);
			Assert.True(zaparzacz.Holding);
			Assert.Equal(1, AdventureManager.Instance.GetVariable(30151));
			Assert.Equal(1, AdventureManager.Instance.GetVariable(Marker));
			Assert.Contains(Levels.Current.Hero.transform, zaparzacz.oko.targets);
			Assert.True(zaparzacz.korek.activeSelf);
			AssertNoExceptions();
		}

		[Fact]
		public void Entering_rolls_the_hero_along_the_path_through_its_operations_then_gives_control_back()
		{
			Level level = Levels.Load<CzajnikScene>(Location.Czajnik, Build,
				Levels.Root(70, "Start", -1, AdventureCutsceneMode.Utility, null, Levels.Call(71, -2, "StartScene")),
				Levels.Root(3, "Intro", -1, AdventureCutsceneMode.Utility, null, Levels.Evaluate(4, Marker, 12)));
			AdventureScene.Instance.PlayCutscene(70);
			EngineHost.Frame();
			Assert.Equal(1, AdventureManager.Instance.GetVariable(30154));
			Assert.Equal(NPCController.State.Deffered, level.Controller.state);
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(30154) == 0, 1200));
			Assert.True(Vector3.Distance(level.Hero.transform.position, new Vector3(4f, 0f, 1f)) < 0.1f);
			Assert.True(GameObject.Find("Cien").activeSelf);
			Assert.Equal(NPCController.State.Idle, level.Controller.state);
			Assert.Equal(1, AdventureManager.Instance.GetVariable(Marker));
			AssertNoExceptions();
		}

		[Theory]
		[InlineData(1, 30154, 0, 1)]
		[InlineData(1, 30154, 1, 0)]
		[InlineData(10, 411, 7, 1)]
		[InlineData(7, 30156, 4, 0)]
		public void The_evaluator_answers_from_the_variables(int expression, int variable, int value, int expected)
		{
			Levels.Load<CzajnikScene>(Location.Czajnik);
			AdventureManager.Instance.SetVariable(variable, value);
			Assert.Equal(expected, BaseSceneEvaluator.CreateEvaluator(Location.Czajnik).EvaluateExpression(expression));
			AssertNoExceptions();
		}
	}
}
