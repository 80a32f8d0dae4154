/*
 * Tests the Budowa location. Build creates its scene objects in code, and each test loads them
 * with a small set of cutscenes, then drives drags, cutscenes and frames through EngineHost. Build
 * wires the scene, plugs, taps, weights, lift and mole, and keeps korki, winda and kret in static
 * fields so the tests can reach them after Levels.Load. The drag tests first play cutscene 30 and
 * wait for it to finish, which puts Violett on the bike, before they touch a plug or a weight.
 * Every test but the evaluator one ends by asserting that nothing threw.
 */
using UnityEngine;
using Xunit;

namespace Violett.Tests
{
	public class BudowaTests : GameTest
	{
		/// <summary>
		/// Kret names the mole item and is also the variable the mole test sets before reloading.
		/// WindaStan and ViolettWinda are only read, as variables the lift test waits on.
		/// </summary>
		const int Kret = 2801, Winda = 2854, WindaStan = 30347, ViolettWinda = 30348;
		/// <summary>
		/// The plugs are built as Korek1 + i, which gives 2809 and 2810. Budowa is both the scene's
		/// ItemId and the target of the cutscene calls into BudowaScene. PipesCamera is only used
		/// as a variable in the evaluator test.
		/// </summary>
		const int Budowa = 2800, Korek1 = 2809, Korek2 = 2810, Korki = 2844, Uchwyty = 2845, PipesCamera = 30346;

		// 30: Violett gets on the bike (BudowaScene.SetCameraOnPipes(0)); 14, played by a plug touched from the bike, lets her drag
		// (BudowaScene.CanDragg(1)).
		static readonly Cut[] Cutscenes =
		{
			Levels.Root(30, "NaRower", Budowa, AdventureCutsceneMode.Utility, null, Levels.Call(31, Budowa, "SetCameraOnPipes", 0)),
			Levels.Root(14, "Korek_Drag", Korki, AdventureCutsceneMode.Utility, null, Levels.Call(15, Budowa, "CanDragg", 1)),
			// 40: the water is counted anew (the wheel turns when it reaches rynna 15) and Violett steps on the lift; 50: the mole walks away.
			Levels.Root(40, "Winda_Wejscie", Winda, AdventureCutsceneMode.Utility, null,
				Levels.Call(41, Budowa, "CalculateWaterFlow", 99), Levels.Call(42, Winda, "ViolettElevatorAttach")),
			Levels.Root(50, "Kret_Odchodzi", Kret, AdventureCutsceneMode.Utility, null, Levels.Call(51, Kret, "Walk", 0)),
		};

		/// <summary>
		/// Each Build overwrites these three fields. The mole test relies on that, because it loads
		/// twice and reads kret after the second load.
		/// </summary>
		static BudowaKorki korki;
		static BudowaWinda winda;
		static BudowaKretMondrala kret;

		/// <summary>
		/// Levels.Load calls this with the level being built. The positions are chosen so that the
		/// tests' screen drags and clicks land on the intended plug, tap or ladder.
		/// </summary>
		static void Build(Level l)
		{
			BudowaScene scene = (BudowaScene)l.Scene;
			// The scene's ItemId becomes Budowa, the same id the cutscene Call nodes above
			// address, such as SetCameraOnPipes and CanDragg.
			scene.ItemId = Budowa;
			scene.npcController = l.Controller;
			scene.adventureCamera.cameraPlane = l.Camera.transform.parent;
			scene.cameraTarget = new Transform[5];
			// Five camera targets, all at (0, 0, 2).
			for (int i = 0; i < 5; i++) scene.cameraTarget[i] = Levels.Part("CameraTarget" + i, new Vector3(0f, 0f, 2f)).transform;
			// One sound object serves as both the waterfall sound and the pedalling sound.
			scene.waterFallSound = scene.pedalowanieSound = Levels.Sound("WaterFallSound", 1f);
			scene.water = new GameObject[17];
			// Seventeen segments, Water0 to Water16, each built by Water() with hide and fall
			// clips. The hole ids in dziuraId (1 to 16) all fall inside this range.
			for (int i = 0; i < 17; i++) scene.water[i] = Water("Water" + i);
			scene.waterRynna = new[] { Water("WaterRynna0"), Water("WaterRynna1") };
			scene.waterRura15 = Levels.Part("WaterRura15", Vector3.zero, "Take 001");
			scene.kolowrotek = Levels.Part("Kolowrotek", Vector3.zero, "Take 001");
			// The wheel gets an empty particle array rather than particle systems.
			scene.kolowrotekParticle = new ParticleSystem[0];
			scene.rynna = Levels.Part("Rynna", Vector3.zero).transform;
			scene.rynna_child = Levels.Part("RynnaChild", Vector3.zero);
			scene.kurtynaOrigin = Levels.Part("Kurtyna", Vector3.zero);
			// The coroutine component on the curtain points back at the scene it works for.
			scene.kurtynaOrigin.AddComponent<BudowaWaterCoroutine>().budowa = scene;
			scene.mlotek = Levels.Part("Mlotek", Vector3.zero, "hit").AddComponent<CurvePathMover>();
			// The hammer is created with its "hit" clip and a path mover, then left inactive.
			scene.mlotek.gameObject.SetActive(false);

			// Korki: two plugs and nine holes in a row along x (the pipes' plane is x-y).
			korki = scene.korki = Levels.Item<BudowaKorki>(Korki, new Vector3(0f, -5f, 8f), Vector3.one);
			korki.scene = scene;
			korki.korekSocket = new Transform[9];
			// dziuraId[i] goes with korekSocket[i] by index, so both arrays must keep nine entries
			// in the same order.
			korki.dziuraId = new[] { 1, 3, 5, 7, 8, 10, 12, 14, 16 };
			// Hole i sits at x = -8 + 2i, so hole 0 is at -8, hole 1 at -6 and hole 8 at 8.
			for (int i = 0; i < 9; i++) korki.korekSocket[i] = Levels.Part("Dziura" + i, new Vector3(-8f + 2f * i, 1f, 0f)).transform;
			korki.korekScr = new BudowaKorek[2];
			korki.korek = new GameObject[2];
			for (int i = 0; i < 2; i++)
			{
				// The first plug stands taller, so that a click on the hole they share picks it.
				BudowaKorek korek = korki.korekScr[i] = Levels.Item<BudowaKorek>(Korek1 + i, Vector3.zero, new Vector3(1f, 2f - i, 1f));
				korki.korek[i] = korek.gameObject;
				// The drag tests need this flag on each plug's collider, and on each weight's
				// below.
				korek.GetComponent<BroadcastCollider>().Drag = true;
				korek.main = korki;
				korek._id = i;
				// Each plug adds its own NPCHeadController to the hero. The weights all reuse the
				// first plug's controller.
				korek.lookAt = l.Hero.gameObject.AddComponent<NPCHeadController>();
				korek.defaultPos = Levels.Part("KorekDefault" + i, Vector3.zero).transform;
				korek.renderQeue = korek.gameObject.AddComponent<MaterialRenderQueue>();
				// An empty Animation component is added to each plug.
				korek.gameObject.AddComponent<Animation>();
			}

			// Uchwyty: ten taps, the weights hang on the first.
			BudowaUchwyty uchwyty = scene.uchwyty = Levels.Item<BudowaUchwyty>(Uchwyty, new Vector3(0f, -5f, -8f), Vector3.one);
			uchwyty.scene = scene;
			uchwyty.kran = new GameObject[10];
			uchwyty.kranSocket = new Transform[10];
			for (int i = 0; i < 10; i++)
			{
				// Tap i sits at x = -9 + 2i, from -9 to 9, on a row shifted by one unit from the
				// holes.
				uchwyty.kran[i] = Levels.Part("Kran" + i, new Vector3(-9f + 2f * i, 0f, -4f), "up", "down");
				uchwyty.kranSocket[i] = uchwyty.kran[i].transform;
			}
			// Three weights (the first the tallest), all on the first tap at the start; each flies home along its path when dropped off a tap.
			uchwyty.ruryId = new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
			uchwyty.odwaznik = new GameObject[3];
			uchwyty.odwaznikScr = new BudowaOdwaznik[3];
			for (int i = 0; i < 3; i++)
			{
				// The weight ids run 2846 to 2848, just after Uchwyty's 2845. Their heights come
				// out as 2, 1.5 and 1.
				BudowaOdwaznik odwaznik = uchwyty.odwaznikScr[i] = Levels.Item<BudowaOdwaznik>(2846 + i, Vector3.zero, new Vector3(1f, 2f - 0.5f * i, 1f));
				uchwyty.odwaznik[i] = odwaznik.gameObject;
				// The four clips are idle, down, show and idle_dragg.
				Levels.Clips(odwaznik.gameObject, "idle", "down", "show", "idle_dragg");
				odwaznik.GetComponent<BroadcastCollider>().Drag = true;
				odwaznik.main = uchwyty;
				odwaznik._id = i;
				odwaznik.lookAt = korki.korekScr[0].lookAt;
				odwaznik.defaultPos = Levels.Part("OdwaznikDefault" + i, Vector3.zero).transform;
				odwaznik.renderQeue = odwaznik.gameObject.AddComponent<MaterialRenderQueue>();
				odwaznik.pathMover = odwaznik.gameObject.AddComponent<CurvePathMover>();
				// Each weight gets a path object of its own, which its CurvePathMover follows.
				odwaznik.path = Levels.Part("OdwaznikPath" + i, Vector3.zero).AddComponent<CurvePaths>();
			}
			// Only the first weight gets an OnAnimationEvent.
			uchwyty.odwaznik[0].AddComponent<OnAnimationEvent>();

			// The lift: its up and down clips end with events 0 and 1; navmesh layer 10 is the lift's.
			NavMesh.SetLayerName(10, "Layer10");
			winda = Levels.Item<BudowaWinda>(Winda, new Vector3(8f, 1f, 8f), Vector3.one);
			winda.main = scene;
			winda.violettNPC = l.Hero;
			winda._audio = Levels.Sound("WindaSound", 1f);
			winda.winda = Levels.Part("WindaPlatform", new Vector3(8f, 0f, 8f));
			winda.winda.AddComponent<OnAnimationEvent>();
			Animation lift = winda.winda.AddComponent<Animation>();
			for (int i = 0; i < 2; i++)
			{
				// Each clip is stored under its own name, so the lift's Animation holds windaUp
				// and windaDown.
				AnimationClip clip = AnimationClip.CreatePlaceholder(i == 0 ? "windaUp" : "windaDown", 1f);
				clip.AddEvent(new AnimationEvent { time = 1f, functionName = "PlayEvent", intParameter = i });
				lift.AddClip(clip, clip.name);
			}

			// The mole: its mover's walk clips end with event 0 (idle again), the walk away starts with event 12.
			kret = Levels.Item<BudowaKretMondrala>(Kret, new Vector3(-8f, 1f, 8f), Vector3.one);
			// The mole body has Walk and Idle4. The mole test waits for Idle4 after the walk away.
			Levels.Clips(kret.gameObject, "Walk", "Idle4");
			kret.mover = Levels.Part("KretMover", kret.transform.position).transform;
			// The mover carries the mole's four movement clips. The two events below are added
			// only to WalkAway.
			kret.moveAnimation = Levels.Clips(kret.mover.gameObject, "WalkAway", "WalkReturn", "RotateToViolett", "RotateToDefault");
			kret.mover.gameObject.AddComponent<OnAnimationEvent>();
			kret.moveAnimation.GetClip("WalkAway").AddEvent(new AnimationEvent { time = 0.1f, functionName = "PlayEvent", intParameter = 12 });
			kret.moveAnimation.GetClip("WalkAway").AddEvent(new AnimationEvent { time = 1f, functionName = "PlayEvent", intParameter = 0 });
			// This is the clickable ladder at (-8, 1, 4). The mole test checks its enabled state
			// against the Kret variable.
			kret.ladderCollider = Levels.Clickable("KretDrabina", new Vector3(-8f, 1f, 4f), Vector3.one).collider;
		}

		/// <summary>
		/// Builds one water segment with water_hide and water_fall clips and a
		/// BudowaWaterDeactivator. It is used for the 17 pipe segments and the two gutter segments.
		/// </summary>
		static GameObject Water(string name)
		{
			GameObject water = Levels.Part(name, Vector3.zero, "water_hide", "water_fall");
			water.AddComponent<BudowaWaterDeactivator>();
			return water;
		}

		[Fact]
		public void Dragging_a_plug_from_the_bike_to_another_hole_moves_the_water()
		{
			Levels.Load<BudowaScene>(Location.Budowa, Build, Cutscenes);
			BudowaScene scene = (BudowaScene)AdventureScene.Instance;
			// On a fresh load the water stands at positions 3, 10 and 14.
			Assert.Equal(new[] { 3, 10, 14 }, scene.waterPoz);
			CutsceneManager.Instance.PlayCutscene(30);
			// Up to 300 frames for the bike cutscene to end.
			Assert.True(EngineHost.RunUntil(() => !CutsceneManager.Instance.IsPlaying, 300));
			Assert.True(scene.IsViolettOnBike);

			Camera cam = Camera.main;
			// The drag goes from one unit above hole 0 to one unit above hole 1, aiming at the
			// plug standing in the hole rather than at the hole itself.
			Levels.Drag(cam.WorldToScreenPoint(korki.korekSocket[0].position + Vector3.up), cam.WorldToScreenPoint(korki.korekSocket[1].position + Vector3.up), 30);
			// This holds only if cutscene 14, started by touching the plug, has run its
			// CanDragg(1) call.
			Assert.True(scene.CanViolettDragg);
			Assert.Equal(1, AdventureManager.Instance.GetVariable(Korek1));
			Assert.Equal(1, korki.korekState[0]);
			// Moving the first plug changes the first water position from 3 to 5.
			Assert.Equal(5, scene.waterPoz[0]);
			// 120 more frames let the water animations run, so that any exception they throw is
			// caught by the final check.
			EngineHost.Frames(120);
			AssertNoExceptions();
		}

		[Fact]
		public void Dragging_a_weight_from_the_bike_onto_another_tap_opens_that_tap()
		{
			Levels.Load<BudowaScene>(Location.Budowa, Build, Cutscenes);
			BudowaUchwyty uchwyty = ((BudowaScene)AdventureScene.Instance).uchwyty;
			CutsceneManager.Instance.PlayCutscene(30);
			Assert.True(EngineHost.RunUntil(() => !CutsceneManager.Instance.IsPlaying, 300));

			Camera cam = Camera.main;
			// The drag goes from one unit above tap 0, where all three weights start, to one unit
			// above tap 1.
			Levels.Drag(cam.WorldToScreenPoint(uchwyty.kranSocket[0].position + Vector3.up), cam.WorldToScreenPoint(uchwyty.kranSocket[1].position + Vector3.up), 30);
			Assert.Equal(1, uchwyty.odwaznikState[0]);
			Assert.Equal(1, AdventureManager.Instance.GetVariable(2811));
			// After the drag the test expects variable 2811 to read 1, 2818 to read 8 and 2819 to
			// read 7.
			Assert.Equal(8, AdventureManager.Instance.GetVariable(2818));
			Assert.Equal(7, AdventureManager.Instance.GetVariable(2819));
			// The dropped weight is reparented under tap 1's transform.
			Assert.Equal(uchwyty.kran[1].transform, uchwyty.odwaznik[0].transform.parent);
			EngineHost.Frames(120);
			AssertNoExceptions();
		}

		// A plug or a weight let go before Violett can drag (her readying cutscene 14 still plays) stops that cutscene.
		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void A_touch_let_go_before_Violett_can_drag_stops_her_readying(bool plug)
		{
			// Only the bike cutscene is kept. Cutscene 14 is replaced by a blocker that waits on
			// expression 191 instead of calling CanDragg, so Violett stays unable to drag while it
			// plays.
			Levels.Load<BudowaScene>(Location.Budowa, Build, Cutscenes[0],
				Levels.Root(14, "Korek_Drag", Korki, AdventureCutsceneMode.Utility, null, Levels.WaitFor(15, CutsceneFlags.Blocker, 191)));
			BudowaScene scene = (BudowaScene)AdventureScene.Instance;
			CutsceneManager.Instance.PlayCutscene(30);
			Assert.True(EngineHost.RunUntil(() => !CutsceneManager.Instance.IsPlaying, 300));

			Vector3 at = Camera.main.WorldToScreenPoint((plug ? korki.korekSocket[0] : scene.uchwyty.kranSocket[0]).position + Vector3.up);
			// A drag that starts and ends at the same point over two steps, so the touch is
			// pressed and let go without moving.
			Levels.Drag(at, at, 2);
			Assert.False(scene.CanViolettDragg);
			// Letting go has to stop the readying cutscene itself, not just leave it waiting.
			Assert.False(CutsceneManager.Instance.IsPlaying);
			AssertNoExceptions();
		}

		[Fact]
		public void The_lift_turned_by_the_water_carries_Violett_down_and_lets_her_off()
		{
			Levels.Load<BudowaScene>(Location.Budowa, Build, Cutscenes);
			BudowaScene scene = (BudowaScene)AdventureScene.Instance;
			// Before the water setup the lift is off.
			Assert.False(scene.IsWindaOn);
			// Water from rynna 10 to 15: tap 8 closed, a plug in hole 7, tap 9 open, the second gutter turned (2816 = 21).
			scene.uchwyty.kranState[8] = 7;
			scene.uchwyty.kranState[9] = 8;
			korki.korekState[0] = 7;
			AdventureManager.Instance.SetVariable(2816, 21);
			CutsceneManager.Instance.PlayCutscene(40);
			// Cutscene 40 recounts the water with the states set above. The test waits up to 300
			// frames for ViolettWinda to reach 16.
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(ViolettWinda) == 16, 300));
			Assert.True(scene.IsWindaOn);
			// While Violett rides the lift, her controller stays in the Deffered state.
			Assert.Equal(NPCController.State.Deffered, Levels.Current.Controller.state);
			// The platform is shifted by -3 in z. One frame later the hero's z must read -3 to one
			// decimal place, so she moves with the platform.
			winda.winda.transform.position += new Vector3(0f, 0f, -3f);
			EngineHost.Frame();
			Assert.Equal(-3f, Levels.Current.Hero.transform.position.z, 1);

			// The lift state is expected to pass through 2, then 1.
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(WindaStan) == 2, 900));
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(WindaStan) == 1, 600));
			// Once ViolettWinda reaches 17 the lift state is back at 0 and the controller is Idle
			// again.
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(ViolettWinda) == 17, 600));
			Assert.Equal(0, AdventureManager.Instance.GetVariable(WindaStan));
			Assert.Equal(NPCController.State.Idle, Levels.Current.Controller.state);
			AssertNoExceptions();
		}

		[Theory]
		[InlineData(0, true)]
		[InlineData(9, false)]
		public void The_mole_walks_away_from_the_ladder_when_a_cutscene_sends_him(int sluzbista, bool ladderOpen)
		{
			Levels.Load<BudowaScene>(Location.Budowa, Build, Cutscenes);
			Assert.True(kret.ladderCollider.enabled);
			AdventureManager.Instance.SetVariable(Kret, sluzbista);
			// The second load is what brings the new Kret value into the ladder collider. With 0
			// the ladder stays enabled; with 9 it is disabled, so the test expects the variable to
			// survive the reload.
			Levels.Load<BudowaScene>(Location.Budowa, Build, Cutscenes);
			Assert.Equal(ladderOpen, kret.ladderCollider.enabled);

			CutsceneManager.Instance.PlayCutscene(50);
			Assert.True(EngineHost.RunUntil(() => kret.moveAnimation.IsPlaying("WalkAway"), 60));
			// While the mole walks away, its own collider is off.
			Assert.False(kret.collider.enabled);
			Assert.True(EngineHost.RunUntil(() => kret.animation.IsPlaying("Idle4"), 120));
			AssertNoExceptions();
		}

		[Theory]
		[InlineData(191, PipesCamera, 16, 1)]
		[InlineData(191, PipesCamera, 0, 0)]
		[InlineData(189, 2818, 8, 1)]
		[InlineData(1, 2807, 13, 0)]
		public void The_evaluator_answers_from_the_variables(int expression, int variable, int value, int expected)
		{
			// No cutscenes are loaded, because the evaluator reads only variables. Expression 191
			// gives 1 with PipesCamera at 16 and 0 with it at 0.
			Levels.Load<BudowaScene>(Location.Budowa, Build);
			AdventureManager.Instance.SetVariable(variable, value);
			Assert.Equal(expected, AdventureScene.Instance.sceneEvaluator.EvaluateExpression(expression));
		}
	}
}
