using UnityEngine;
using Xunit;

namespace Violett.Tests
{
	public class WulkanTests : GameTest
	{
		const int Wulkan = 2200, Posag1 = 2206, Pipe1 = 2214, Temp1 = 2237, BallsFinished = 30291, PosagDirection = 30292;

		// A click on the first movable pipe turns it left (2214 = expression 39: 20); cutscene 19 (the first ball through the
		// pipes) marks Temp1 (expression 3: 10); 40 turns the first statue (WulkanPosag.RotateMe).
		static readonly Cut[] Cutscenes =
		{
			Levels.Root(1, "Pipe_Click", Pipe1, AdventureCutsceneMode.OnClick, null, Levels.Evaluate(2, Pipe1, 39)),
			Levels.Root(19, "Kulka_Meta", Wulkan, AdventureCutsceneMode.Utility, null, Levels.Evaluate(20, Temp1, 3)),
			Levels.Root(40, "Posag_Obrot", Posag1, AdventureCutsceneMode.Utility, null, Levels.Call(41, Posag1, "RotateMe")),
		};

		static WulkanPosag posag;

		static void Build(Level l)
		{
			WulkanScene scene = (WulkanScene)l.Scene;
			scene.ItemId = Wulkan;
			scene.follows = new WulkanScene.CamAltTarget[0];
			WulkanFireControl fire = scene.fireControl = Levels.Part("FireControl", Vector3.zero).AddComponent<WulkanFireControl>();
			fire.palnik = new[] { Levels.Part("Palnik", new Vector3(-8f, 0f, 8f), "fire_up", "fire_down") };
			fire.palnikTransform = fire.palnik[0].transform;
			fire.violett = l.Hero.transform;
			fire.particles = new ParticleSystem[0];

			Levels.Item<AdventureItem>(Pipe1, new Vector3(6f, 1f, 6f), new Vector3(2f, 2f, 2f));
			posag = Levels.Item<WulkanPosag>(Posag1, new Vector3(-6f, 1f, -6f), new Vector3(2f, 2f, 2f));
			posag.rotator = Levels.Part("PosagRotator", posag.transform.position).AddComponent<WulkanPosagRotator>();
			posag.rotator.violett = l.Hero;

			// The ball: shot by the good bomb onto the start path, whose end (the first pipe, a V) leads left to the finish.
			WulkanLavaShooter shooter = Levels.Part("LavaShooter", Vector3.zero).AddComponent<WulkanLavaShooter>();
			shooter.bombs = new[] { shooter.goodBomb = Levels.Part("Bomb", new Vector3(0f, 0f, 8f), "shoot") };
			shooter.goodBomb.animation.clip = shooter.goodBomb.animation["shoot"].clip;
			shooter.moverOrginal = Levels.Part("Kulka", new Vector3(0f, 0f, 8f)).AddComponent<CurvePathMover>();
			shooter.startPath = Path("Start", new Vector3(0f, 0f, 8f), new Vector3(0f, 0f, 4f));
			WulkanVShapeOperation v = shooter.startPath.waypoints[1].gameObject.AddComponent<WulkanVShapeOperation>();
			v.item = GameObject.Find("Item" + Pipe1).GetComponent<AdventureItem>();
			WulkanIShapeOperation left = Levels.Part("Left", Vector3.zero).AddComponent<WulkanIShapeOperation>();
			left.path = Path("LeftPath", new Vector3(0f, 0f, 4f), new Vector3(-4f, 0f, 0f));
			left.path.waypoints[1].gameObject.AddComponent<WulkanBallFinishOperation>();
			v.leftOperation = left;
			v.rightOperation = Levels.Part("Right", Vector3.zero).AddComponent<WulkanResetFall>();
		}

		static CurvePaths Path(string name, params Vector3[] points)
		{
			CurvePaths path = Levels.Part(name, points[0]).AddComponent<CurvePaths>();
			for (int i = 0; i < points.Length; i++)
			{
				WayPoint wp = Levels.Part(name + i, points[i]).AddComponent<WayPoint>();
				wp.speed = 10f;
				path.waypoints.Add(wp);
			}
			return path;
		}

		[Fact]
		public void A_ball_shot_by_the_volcano_runs_through_the_turned_pipe_to_the_finish()
		{
			Levels.Load<WulkanScene>(Location.Wulkan, Build, Cutscenes);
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
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(Posag1) == 1, 300));
			EngineHost.Frames(120);
			Assert.Equal(90f, posag.rotator.transform.localEulerAngles.y, 1);
			AssertNoExceptions();
		}

		[Theory]
		[InlineData(38, Pipe1, 20, 1)]
		[InlineData(38, Pipe1, 21, 0)]
		[InlineData(56, 30012, 2, 1)]
		[InlineData(59, 30012, 2, 0)]
		public void The_evaluator_answers_from_the_variables(int expression, int variable, int value, int expected)
		{
			Levels.Load<WulkanScene>(Location.Wulkan, Build);
			AdventureManager.Instance.SetVariable(variable, value);
			Assert.Equal(expected, AdventureScene.Instance.sceneEvaluator.EvaluateExpression(expression));
		}
	}
}
