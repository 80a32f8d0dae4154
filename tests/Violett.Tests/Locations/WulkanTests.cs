/*
 * Tests for the volcano location. Build wires a plain pipe item, a statue with its rotator, a lava
 * shooter whose ball path branches at the first pipe, a cannon with four hole targets, and a
 * ladder curve for Violett. The cannon and ladder tests are driven by a drag on the cannon's
 * button or by playing a cutscene. The pipe and statue tests use a click or a cutscene and then
 * wait on scene variables. Build keeps the statue and the cannon in static fields for the
 * assertions. The evaluator theory loads without cutscenes.
 */
using UnityEngine;
using Xunit;

namespace Violett.Tests
{
	public class WulkanTests : GameTest
	{
		/// <summary>
		/// Cannon, Hole1 and Ladder are item ids, and Hole1 is also read as a variable. Temp2 is
		/// set by cutscenes 31 and 23.
		/// </summary>
		const int Cannon = 2205, Hole1 = 2221, Ladder = 2219, Temp2 = 2238;
		/// <summary>
		/// Wulkan, Posag1 and Pipe1 are item ids that double as variables. BallsFinished and
		/// PosagDirection are variables only.
		/// </summary>
		const int Wulkan = 2200, Posag1 = 2206, Pipe1 = 2214, Temp1 = 2237, BallsFinished = 30291, PosagDirection = 30292;

		// A click on the first movable pipe turns it left (2214 = expression 39: 20); cutscene 19 (the first ball through the
		// pipes) marks Temp1 (expression 3: 10); 40 turns the first statue (WulkanPosag.RotateMe).
		static readonly Cut[] Cutscenes =
		{
			Levels.Root(1, "Pipe_Click", Pipe1, AdventureCutsceneMode.OnClick, null, Levels.Evaluate(2, Pipe1, 39)),
			Levels.Root(19, "Kulka_Meta", Wulkan, AdventureCutsceneMode.Utility, null, Levels.Evaluate(20, Temp1, 3)),
			Levels.Root(40, "Posag_Obrot", Posag1, AdventureCutsceneMode.Utility, null, Levels.Call(41, Posag1, "RotateMe")),
			// 17: the cannon fires (WulkanArmata.Shoot); 31: the first hole hit marks Temp2. 22: the dwarf's ladder (WulkanLadder.MoveToLadder);
			// 23, played on its top, marks Temp2.
			Levels.Root(17, "Armata_Strzal", Cannon, AdventureCutsceneMode.Utility, null, Levels.Call(18, Cannon, "Shoot")),
			Levels.Root(31, "Dziura_Trafiona", Cannon, AdventureCutsceneMode.Utility, null, Levels.Evaluate(32, Temp2, 3)),
			Levels.Root(22, "Drabina", Ladder, AdventureCutsceneMode.Utility, null, Levels.Call(24, Ladder, "MoveToLadder")),
			Levels.Root(23, "Drabina_Gora", Ladder, AdventureCutsceneMode.Utility, null, Levels.Evaluate(25, Temp2, 3)),
		};

		/// <summary>
		/// Set by each Build call. The statue test reads its rotator's local angle.
		/// </summary>
		static WulkanPosag posag;
		/// <summary>
		/// Set by each Build call. The shot test counts its remaining targets.
		/// </summary>
		static WulkanArmata cannon;

		static void Build(Level l)
		{
			WulkanScene scene = (WulkanScene)l.Scene;
			scene.ItemId = Wulkan;
			// No camera follow targets are configured.
			scene.follows = new WulkanScene.CamAltTarget[0];
			WulkanFireControl fire = scene.fireControl = Levels.Part("FireControl", Vector3.zero).AddComponent<WulkanFireControl>();
			fire.palnik = new[] { Levels.Part("Palnik", new Vector3(-8f, 0f, 8f), "fire_up", "fire_down") };
			// The burner's transform doubles as the fire control's burner point.
			fire.palnikTransform = fire.palnik[0].transform;
			fire.violett = l.Hero.transform;
			fire.particles = new ParticleSystem[0];

			// A plain item. Its click plays cutscene 1, which sets its variable, and the V-shaped
			// pipe operation reads that variable.
			Levels.Item<AdventureItem>(Pipe1, new Vector3(6f, 1f, 6f), new Vector3(2f, 2f, 2f));
			posag = Levels.Item<WulkanPosag>(Posag1, new Vector3(-6f, 1f, -6f), new Vector3(2f, 2f, 2f));
			// The rotator is a separate object at the statue's position, and the statue test
			// checks its local angle rather than the statue's own.
			posag.rotator = Levels.Part("PosagRotator", posag.transform.position).AddComponent<WulkanPosagRotator>();
			posag.rotator.violett = l.Hero;

			// The ball: shot by the good bomb onto the start path, whose end (the first pipe, a V) leads left to the finish.
			WulkanLavaShooter shooter = Levels.Part("LavaShooter", Vector3.zero).AddComponent<WulkanLavaShooter>();
			shooter.bombs = new[] { shooter.goodBomb = Levels.Part("Bomb", new Vector3(0f, 0f, 8f), "shoot") };
			// Making shoot the default clip lets a plain Play call on the bomb run it.
			shooter.goodBomb.animation.clip = shooter.goodBomb.animation["shoot"].clip;
			// The template ball that the shooter moves along its paths.
			shooter.moverOrginal = Levels.Part("Kulka", new Vector3(0f, 0f, 8f)).AddComponent<CurvePathMover>();
			shooter.startPath = Levels.CurvePath("Start", new Vector3(0f, 0f, 8f), new Vector3(0f, 0f, 4f));
			// The switch sits on the start path's end waypoint. It finds the pipe item by the
			// "Item" + id name that Levels.Item gives it.
			WulkanVShapeOperation v = shooter.startPath.waypoints[1].gameObject.AddComponent<WulkanVShapeOperation>();
			v.item = GameObject.Find("Item" + Pipe1).GetComponent<AdventureItem>();
			WulkanIShapeOperation left = Levels.Part("Left", Vector3.zero).AddComponent<WulkanIShapeOperation>();
			// With Pipe1 at 20 the ball goes left along this path. Its end waypoint carries the
			// finish operation, and the first test waits for BallsFinished to reach 1 and for
			// cutscene 19 to set Temp1 to 10.
			left.path = Levels.CurvePath("LeftPath", new Vector3(0f, 0f, 4f), new Vector3(-4f, 0f, 0f));
			left.path.waypoints[1].gameObject.AddComponent<WulkanBallFinishOperation>();
			v.leftOperation = left;
			// The other branch resets the ball instead of finishing it.
			v.rightOperation = Levels.Part("Right", Vector3.zero).AddComponent<WulkanResetFall>();

			// The cannon stands where Violett does; its button lies east of it. It aims north along x = -4 (no gravity on the
			// ball); the first hole lies on the ball's path, the second off it but in line with the world's origin and the ball, the
			// others far from it.
			cannon = Levels.Item<WulkanArmata>(Cannon, new Vector3(0f, 1f, -8f), new Vector3(0.5f, 0.5f, 0.5f));
			cannon.violett = l.Hero.transform;
			cannon.placement = Levels.Part("Placement", Vector3.zero).transform;
			cannon.cam = l.Camera;
			// A fixed multiplier applied to the shot's power.
			cannon.buletPowerMult = 50f;
			cannon.button = Levels.Clickable("CannonButton", new Vector3(4f, 1f, -8f), new Vector3(2f, 2f, 2f)).gameObject.AddComponent<ButtonBase>();
			cannon.button.broadCollider = cannon.button.GetComponent<BroadcastCollider>();
			// Drag is enabled and InsideDrag is off. The shot test drags from the button's top to
			// a point 2 units east of it, in screen coordinates.
			cannon.button.broadCollider.Drag = true;
			cannon.button.broadCollider.InsideDrag = false;
			cannon.lufa = Levels.Part("Lufa", new Vector3(-4f, 1f, 0f)).transform;
			// Barrel at (-4, 1, 0) and target at (-4, 1, 8) aim the shot north along x = -4.
			cannon.target = Levels.Part("Cel", new Vector3(-4f, 1f, 8f)).transform;
			cannon.smoke = Levels.Part("Smoke", Vector3.zero, "smoke");
			cannon.smoke.animation.clip = cannon.smoke.animation["smoke"].clip;
			cannon.powerLine = Levels.Part("PowerLine", Vector3.zero).AddComponent<LineRenderer>();
			// The bullet template waits far below the scene.
			GameObject ball = Levels.Part("Kula", new Vector3(0f, -50f, 0f));
			// Without gravity the ball flies straight along the barrel's line.
			ball.AddComponent<Rigidbody>().useGravity = false;
			cannon.BuletPrefab = ball;
			// Only the first hole, (-4, 1, 6), lies on that line. The shot test expects only Hole1
			// to reach 10 while Hole1 + 1 stays 0.
			Vector3[] holes = { new Vector3(-4f, 1f, 6f), new Vector3(-8f, 2f, 8f), new Vector3(8f, 5f, -8f), new Vector3(-8f, 5f, -8f) };
			cannon.targets = new System.Collections.Generic.List<WulkanTarget>();
			for (int i = 0; i < 4; i++)
			{
				WulkanTarget hole = Levels.Item<WulkanTarget>(Hole1 + i, holes[i], new Vector3(0.2f, 0.2f, 0.2f));
				// Each hole counts as hit within 0.5 units.
				hole.distance = 0.5f;
				// The hit clip is each hole's default, so playing the hole's animation without a
				// name runs it.
				Levels.Clips(hole.gameObject, "hit").clip = hole.animation["hit"].clip;
				// The shot test expects a hit hole to leave this list, going from 4 targets to 3.
				cannon.targets.Add(hole);
			}

			// The dwarf's ladder: up from where Violett stands to (0, 4, 0) and back.
			l.Hero.gameObject.AddComponent<CurvePathMover>().manualUpdate = true;
			WulkanLadder ladder = Levels.Item<WulkanLadder>(Ladder, new Vector3(8f, 1f, -2f), Vector3.one);
			ladder.ctrl = l.Controller;
			ladder.curve = Levels.CurvePath("LadderUp", Vector3.zero, new Vector3(0f, 4f, 0f));
			ladder.curve2 = Levels.CurvePath("LadderDown", new Vector3(0f, 4f, 0f), Vector3.zero);
		}

		[Fact]
		public void A_ball_shot_by_the_volcano_runs_through_the_turned_pipe_to_the_finish()
		{
			Levels.Load<WulkanScene>(Location.Wulkan, Build, Cutscenes);
			// A point just above the pipe item at (6, 1, 6); the click plays cutscene 1, which
			// sets Pipe1 to 20.
			Levels.ClickWorld(new Vector3(6f, 2f, 6f));
			Assert.Equal(20, AdventureManager.Instance.GetVariable(Pipe1));
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(BallsFinished) == 1, 900));
			Assert.Equal(10, AdventureManager.Instance.GetVariable(Temp1));
			AssertNoExceptions();
		}

		[Fact]
		public void A_statue_turns_when_its_cutscene_calls_it_and_keeps_its_direction()
		{
			Levels.Load<WulkanScene>(Location.Wulkan, Build, Cutscenes);
			AdventureManager.Instance.SetVariable(PosagDirection, 1);
			CutsceneManager.Instance.PlayCutscene(40);
			// The Posag1 variable becoming 1 marks the turn as started. The extra 120 frames let
			// the rotator settle at 90 degrees.
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(Posag1) == 1, 300));
			EngineHost.Frames(120);
			Assert.Equal(90f, posag.rotator.transform.localEulerAngles.y, 1);
			AssertNoExceptions();
		}

		[Fact]
		public void A_shot_dragged_from_the_cannon_falls_into_a_hole()
		{
			Levels.Load<WulkanScene>(Location.Wulkan, Build, Cutscenes);
			Camera cam = Camera.main;
			// The drag runs between the screen projections of two world points, so it follows
			// whatever the main camera sees.
			Levels.Drag(cam.WorldToScreenPoint(new Vector3(4f, 2f, -8f)), cam.WorldToScreenPoint(new Vector3(6f, 2f, -8f)));
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(Hole1) == 10, 300));
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(Temp2) == 10, 60));
			// Only the hit hole leaves the list.
			Assert.Equal(3, cannon.targets.Count);
			Assert.Equal(0, AdventureManager.Instance.GetVariable(Hole1 + 1));
			AssertNoExceptions();
		}

		[Fact]
		public void Violett_climbs_the_dwarfs_ladder_and_comes_back_down()
		{
			Levels.Load<WulkanScene>(Location.Wulkan, Build, Cutscenes);
			Transform hero = Levels.Current.Hero.transform;
			CutsceneManager.Instance.PlayCutscene(22);
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(Temp2) == 10, 300));
			// Temp2 is set by cutscene 23 at the top of the curve, where Violett stands at height
			// 4 and the controller is still Deffered.
			Assert.Equal(4f, hero.position.y, 1);
			Assert.Equal(NPCController.State.Deffered, Levels.Current.Controller.state);
			// Once the controller returns to Idle, Violett is back at height 0.
			Assert.True(EngineHost.RunUntil(() => Levels.Current.Controller.state == NPCController.State.Idle, 300));
			Assert.Equal(0f, hero.position.y, 1);
			AssertNoExceptions();
		}

		[Theory]
		[InlineData(38, Pipe1, 20, 1)]
		[InlineData(38, Pipe1, 21, 0)]
		[InlineData(56, 30012, 2, 1)]
		[InlineData(59, 30012, 2, 0)]
		public void The_evaluator_answers_from_the_variables(int expression, int variable, int value, int expected)
		{
			// Loaded with Build but without cutscenes, since only the evaluator is read.
			Levels.Load<WulkanScene>(Location.Wulkan, Build);
			AdventureManager.Instance.SetVariable(variable, value);
			Assert.Equal(expected, AdventureScene.Instance.sceneEvaluator.EvaluateExpression(expression));
		}
	}
}
