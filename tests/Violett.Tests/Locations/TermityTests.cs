using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Violett.Tests
{
	public class TermityTests : GameTest
	{
		const int Zawor0 = 3002, Spluwaczka0 = 3008, ZaworyMinigra = 3014, Glejt = 3017, ViolettLayer = 30025, WaterSeen = 30358;

		// Cutscene 20 (the valves touched out of the minigame) starts it: ZaworyMinigra.InGameMode(1) and 3014 = 1 (expression 19);
		// cutscene 77 (the first hose starting) marks its water seen (expression 19).
		static readonly Cut[] Cutscenes =
		{
			Levels.Root(20, "Zawory_Start", ZaworyMinigra, AdventureCutsceneMode.Utility, null,
				Levels.Call(21, ZaworyMinigra, "InGameMode", 1), Levels.Evaluate(22, ZaworyMinigra, 19)),
			Levels.Root(77, "Woda_0", Spluwaczka0, AdventureCutsceneMode.Utility, null, Levels.Evaluate(78, WaterSeen, 19)),
		};

		static TermityZawor valve;

		static void Build(Level l)
		{
			TermityScene scene = (TermityScene)l.Scene;
			TermityMinigraZawory zawory = scene.zawory = Levels.Item<TermityMinigraZawory>(ZaworyMinigra, new Vector3(-6f, 1f, 6f), new Vector3(2f, 2f, 2f));
			zawory.ruryCollider = zawory.GetComponent<BroadcastCollider>();
			zawory.sceneCollider = Levels.Item<AdventureItem>(3000, new Vector3(0f, 0.05f, 0f), new Vector3(20f, 0.1f, 20f)).GetComponent<BroadcastCollider>();
			zawory.followTarget = new Transform[7];
			for (int i = 0; i < 7; i++) zawory.followTarget[i] = new GameObject("Follow" + i).transform;
			zawory.advCamera = l.Scene.adventureCamera;
			zawory.advCamera.cameraPlane = l.Camera.transform.parent;
			zawory.violett = l.Hero.gameObject;
			zawory.controller = scene.npcController = l.Controller;
			zawory.violettLookAt = l.Hero.gameObject.AddComponent<NPCHeadController>();

			valve = Levels.Item<TermityZawor>(Zawor0, new Vector3(6f, 1f, 6f), new Vector3(2f, 2f, 2f));
			valve.angles = new[] { 0f, 90f, 180f, 270f };
			valve.speed = 900f;
			valve.main = zawory;
			scene.noItems = new List<BaseAdventureItem> { valve, zawory };

			// Pipes: three starts (0-2) lead to the valve's node 3, whose state 1 opens the line to the hose's end 4.
			TermityRury rury = new GameObject("Rury").AddComponent<TermityRury>();
			rury.nodes = new TermityRury.PipeNode[6];
			for (int i = 0; i < 6; i++) rury.nodes[i] = new TermityRury.PipeNode { isStart = i < 3, isEnd = i > 3, lines = new int[0] };
			rury.nodes[3].valve = valve;
			rury.nodes[3].lines = new[] { 3, 4, 3, 3 };
			rury.lines = new[] { Line(0, 3), Line(1, 3), Line(2, 3), Line(3, 5), Line(3, 4) };

			TermitySpluwaczka hose = Levels.Item<TermitySpluwaczka>(Spluwaczka0, new Vector3(6f, 1f, -6f), new Vector3(2f, 2f, 2f));
			hose.nodeId = 4;
			hose.pipes = rury;
			hose.main = zawory;
			hose.water = Levels.Part("Water", Vector3.zero, "strumien_start", "strumien_idle", "strumien_stop");
			hose.water.AddComponent<MaterialRenderQueue>();
			hose.water.AddComponent<OnAnimationEvent>();
			hose.bajoro = new GameObject[0];
			hose.particle = new[] { Particle(), Particle() };
			hose.waterSound = Levels.Sound("WaterSound", 1f);
			zawory.valve = new[] { valve };
			zawory.psikawka = new[] { hose };
		}

		static TermityRury.PipeLine Line(params int[] nodes) { return new TermityRury.PipeLine { nodes = nodes }; }

		static ParticleSystem Particle()
		{
			GameObject go = new GameObject("Particle");
			go.AddComponent<MaterialRenderQueue>();
			return go.AddComponent<ParticleSystem>();
		}

		[Fact]
		public void Turning_a_valve_in_the_minigame_opens_the_water_to_its_hose()
		{
			Levels.Load<TermityScene>(Location.Termity, Build, Cutscenes);
			AdventureManager.Instance.SetVariable(ViolettLayer, (int)ItemType.ITEM_KOLO_ZEBATE);
			AdventureManager.Instance.SetVariable(Glejt, 13);

			Levels.ClickWorld(valve.transform.position + Vector3.up);
			Assert.True(EngineHost.RunUntil(() => !CutsceneManager.Instance.IsPlaying, 300));
			Assert.True(((TermityScene)AdventureScene.Instance).zawory.IsPlaying);
			Assert.Equal(1, AdventureManager.Instance.GetVariable(ZaworyMinigra));

			Levels.ClickWorld(valve.transform.position + Vector3.up);
			Assert.True(EngineHost.RunUntil(() => valve.ValveState == 1, 300));
			Assert.Equal(1, AdventureManager.Instance.GetVariable(Zawor0));
			Assert.Equal((int)TermitySpluwaczka.AnimationState.ANIM_HOSE_OPEN, AdventureManager.Instance.GetVariable(Spluwaczka0));
			Assert.Equal(1, AdventureManager.Instance.GetVariable(WaterSeen));
			AssertNoExceptions();
		}

		[Theory]
		[InlineData(0, ViolettLayer, 64, 1)]
		[InlineData(0, ViolettLayer, 512, 0)]
		[InlineData(16, ViolettLayer, 512, 1)]
		[InlineData(22, ZaworyMinigra, 1, 1)]
		[InlineData(22, ZaworyMinigra, 0, 0)]
		public void The_evaluator_answers_from_the_variables(int expression, int variable, int value, int expected)
		{
			Levels.Load<TermityScene>(Location.Termity, Build);
			AdventureManager.Instance.SetVariable(variable, value);
			Assert.Equal(expected, AdventureScene.Instance.sceneEvaluator.EvaluateExpression(expression));
		}
	}
}
