using UnityEngine;
using Xunit;

namespace Violett.Tests
{
	public class ZegarTests : GameTest
	{
		const int AntsState = 30268;
		static readonly string[] MeshClips = { "Walk", "WalkZIgla", "WalkZKorkiem", "Idle", "Annoyed", "Obrot" };

		static T Handler<T>(string name, Vector3 at, params string[] clips) where T : AnimationHandler
		{
			GameObject go = Levels.Part(name, at, clips);
			T handler = go.AddComponent<T>();
			handler.HandledAnimation = go.animation;
			return handler;
		}

		// The three locking ants, the cuckoo, the footbridge and the cones as the Zegar scene holds them.
		static void Build(Level l)
		{
			ZegarScene scene = (ZegarScene)l.Scene;
			scene.KeyHints = Levels.Part("KeyHints", Vector3.zero);
			scene.Footbridge = Levels.Part("Kladka", Vector3.zero, "Kladka").animation;
			scene.Footbridge.gameObject.AddComponent<FootbridgeAnimation>();
			scene.LeftCone = Levels.Part("LeftCone", Vector3.zero, ZegarScene.LEFT_CONE_RELEASE, ZegarScene.LEFT_CONE_MOVE).AddComponent<ConeAnimations>();
			scene.RightCone = Levels.Part("RightCone", Vector3.zero, ZegarScene.RIGHT_CONE_RELEASE, ZegarScene.RIGHT_CONE_MOVE).AddComponent<ConeAnimations>();
			CuckooNPC cuckoo = scene.Cuckoo = Levels.Item<CuckooNPC>(1637, new Vector3(8f, 1f, 8f), Vector3.one);
			cuckoo.Parent = scene;
			cuckoo.WormAtBeak = Levels.Part("WormAtBeak", Vector3.zero);
			cuckoo.CuckooAnimation = Handler<CuckooAnimation>("CuckooAnimation", Vector3.zero, "z_1_plan_do_dol", "z_dol_do_gniazda", "z_dol_do_violett", "z_dol_na_1_plan",
				"z_gniazda_do_dol", "z_gniazda_na_1_plan", "z_violett_do_dol", "z_zegara_na_dol");
			cuckoo.CuckooAnimator = Levels.Part("CuckooAnimator", Vector3.zero).AddComponent<CuckooAnimator>();
			cuckoo.CuckooAnimator.gameObject.AddComponent<Animator>();
			scene.LockingAnts = new LockingAntNPC[3];
			for (int i = 0; i < 3; i++)
			{
				Vector3 at = new Vector3(-6f + 6f * i, 1f, -4f);
				LockingAntNPC ant = scene.LockingAnts[i] = Levels.Item<LockingAntNPC>(1610 + i, at, new Vector3(2f, 1f, 2f));
				ant.AntIndex = i;
				ant.Scene = scene;
				ant.CorkAtAnt = Levels.Part("Cork" + i, at);
				ant.StalkAtAnt = Levels.Part("Stalk" + i, at);
				ant.WalkSound = Levels.Sound("AntWalk" + i, 1f);
				ant.MeshAnimations = Handler<AntMeshAnimations>("AntMesh" + i, at, MeshClips);
				ant.MeshAnimations.Parent = ant;
				string n = "Ant" + (i + 1) + "_do_";
				ant.PositionAnimations = Handler<LockingAntPositionAnimations>("AntPosition" + i, at, n + 1, n + 2, n + 3);
				ant.PositionAnimations.Parent = ant;
			}
		}

		[Fact]
		public void Touching_the_first_locking_ant_walks_it_to_the_pass_and_stores_the_ants_states()
		{
			Levels.Load<ZegarScene>(Location.Zegar, Build);
			ZegarScene scene = (ZegarScene)AdventureScene.Instance;
			Assert.Equal(LockingAntState.LOCK, scene.LockingAnts[0].AntState);
			Assert.False(scene.IsPassOpen(0));

			Levels.ClickWorld(new Vector3(-6f, 1f, -4f));
			Assert.Equal(LockingAntState.WALK_TO_PASS, scene.LockingAnts[0].AntState);
			Assert.True(scene.LockingAnts[0].WalkSound.IsPlaying);
			Assert.True(EngineHost.RunUntil(() => scene.LockingAnts[0].AntState == LockingAntState.PASS, 200));
			Assert.True(scene.IsPassOpen(0));
			Assert.Equal((int)LockingAntState.PASS, AdventureManager.Instance.GetVariable(AntsState) & 0xFF);
			AssertNoExceptions();
		}

		[Theory]
		[InlineData(1, 1641, 3, 1)]
		[InlineData(1, 1641, 1, 0)]
		[InlineData(3, 1633, 8, 1)]
		[InlineData(3, 1633, 7, 0)]
		public void The_evaluator_answers_from_the_variables(int expression, int variable, int value, int expected)
		{
			Levels.Load<ZegarScene>(Location.Zegar, Build);
			AdventureManager.Instance.SetVariable(variable, value);
			Assert.Equal(expected, AdventureScene.Instance.sceneEvaluator.EvaluateExpression(expression));
		}
	}
}
