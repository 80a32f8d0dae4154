/*
 * Tests for the termite location. Each test loads the scene through Levels.Load with Build, which
 * wires a small scene: a valve minigame, one valve and one hose on a tiny pipe graph, a ladder
 * manager with one ladder, and a guard. The scripted cutscenes are loaded alongside it. The tests
 * then drive the scene by world clicks or direct cutscene plays and wait for frames to pass with
 * EngineHost.RunUntil. Build keeps the valve and the guard in static fields so the test bodies can
 * reach them after loading. The evaluator theory loads without cutscenes and reads expressions
 * straight after setting one variable.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Violett.Tests
{
	public class TermityTests : GameTest
	{
		/// <summary>
		/// Drabina2, Straznik and DrabinyManager serve as item ids in Build, and Drabina2 is also
		/// set as a variable. StraznikRotuje is only a variable, and the guard theory waits for it
		/// to drop from 1 to 0.
		/// </summary>
		const int Drabina2 = 3019, Straznik = 3015, DrabinyManager = 3041, StraznikRotuje = 30369;
		/// <summary>
		/// Zawor0, Spluwaczka0 and ZaworyMinigra are both item ids and variables. ViolettLayer,
		/// Glejt and WaterSeen are only read or set as variables.
		/// </summary>
		const int Zawor0 = 3002, Spluwaczka0 = 3008, ZaworyMinigra = 3014, Glejt = 3017, ViolettLayer = 30025, WaterSeen = 30358;

		// Cutscene 20 (the valves touched out of the minigame) starts it: ZaworyMinigra.InGameMode(1) and 3014 = 1 (expression 19);
		// cutscene 77 (the first hose starting) marks its water seen (expression 19).
		static readonly Cut[] Cutscenes =
		{
			Levels.Root(20, "Zawory_Start", ZaworyMinigra, AdventureCutsceneMode.Utility, null,
				Levels.Call(21, ZaworyMinigra, "InGameMode", 1), Levels.Evaluate(22, ZaworyMinigra, 19)),
			Levels.Root(77, "Woda_0", Spluwaczka0, AdventureCutsceneMode.Utility, null, Levels.Evaluate(78, WaterSeen, 19)),
			Levels.Root(66, "Drabina_2_Click", Drabina2, AdventureCutsceneMode.OnClick, null, Levels.Call(67, DrabinyManager, "RecalculateLayers", 1)),
			Levels.Root(40, "Straznik_Obrot", Straznik, AdventureCutsceneMode.Utility, null, Levels.Call(41, Straznik, "Rotate", 0)),
			Levels.Root(42, "Straznik_Rozmowa", Straznik, AdventureCutsceneMode.Utility, null, Levels.Call(43, Straznik, "Rotate", 4)),
		};

		/// <summary>
		/// Build sets this on every call, so it always refers to the guard of the most recently
		/// loaded level.
		/// </summary>
		static TermityStraznik guard;

		/// <summary>
		/// Also set anew by each Build call. The first test clicks this valve's position and polls
		/// its ValveState.
		/// </summary>
		static TermityZawor valve;

		/// <summary>
		/// The minigame is created first because the valve and the hose both point back to it
		/// through main. Its valve and psikawka arrays are filled only after those two objects
		/// exist.
		/// </summary>
		static void Build(Level l)
		{
			TermityScene scene = (TermityScene)l.Scene;
			// Assigned to scene.zawory as well, which is where the first test reads IsPlaying back
			// through AdventureScene.Instance.
			TermityMinigraZawory zawory = scene.zawory = Levels.Item<TermityMinigraZawory>(ZaworyMinigra, new Vector3(-6f, 1f, 6f), new Vector3(2f, 2f, 2f));
			zawory.ruryCollider = zawory.GetComponent<BroadcastCollider>();
			// A thin, floor-sized item whose BroadcastCollider serves as the minigame's scene-wide
			// collider, separate from the minigame item's own collider.
			zawory.sceneCollider = Levels.Item<AdventureItem>(3000, new Vector3(0f, 0.05f, 0f), new Vector3(20f, 0.1f, 20f)).GetComponent<BroadcastCollider>();
			zawory.followTarget = new Transform[7];
			// Seven empty transforms, so that every followTarget slot holds an object.
			for (int i = 0; i < 7; i++) zawory.followTarget[i] = new GameObject("Follow" + i).transform;
			zawory.advCamera = l.Scene.adventureCamera;
			// The adventure camera's plane is the parent of the level camera's transform.
			zawory.advCamera.cameraPlane = l.Camera.transform.parent;
			zawory.violett = l.Hero.gameObject;
			// The minigame and the scene share the level's one NPC controller.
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
			// Nodes 0 to 2 are starts and nodes 4 and 5 are ends (i > 3). Node 3 is neither, and
			// every node starts with an empty lines array.
			for (int i = 0; i < 6; i++) rury.nodes[i] = new TermityRury.PipeNode { isStart = i < 3, isEnd = i > 3, lines = new int[0] };
			rury.nodes[3].valve = valve;
			// Indexed by valve state, so state 1 picks rury.lines[4] = Line(3, 4), which reaches
			// the hose at node 4. States 0, 2 and 3 pick rury.lines[3] = Line(3, 5), which ends at
			// node 5, where no hose sits.
			rury.nodes[3].lines = new[] { 3, 4, 3, 3 };
			rury.lines = new[] { Line(0, 3), Line(1, 3), Line(2, 3), Line(3, 5), Line(3, 4) };

			TermitySpluwaczka hose = Levels.Item<TermitySpluwaczka>(Spluwaczka0, new Vector3(6f, 1f, -6f), new Vector3(2f, 2f, 2f));
			// Ties the hose to end node 4, the node reached only when the valve is in state 1.
			hose.nodeId = 4;
			hose.pipes = rury;
			hose.main = zawory;
			// The water part carries three clips: start, idle and stop.
			hose.water = Levels.Part("Water", Vector3.zero, "strumien_start", "strumien_idle", "strumien_stop");
			hose.water.AddComponent<MaterialRenderQueue>();
			hose.water.AddComponent<OnAnimationEvent>();
			hose.bajoro = new GameObject[0];
			// The hose has no bajoro objects and two particle systems, each built by Particle.
			hose.particle = new[] { Particle(), Particle() };
			hose.waterSound = Levels.Sound("WaterSound", 1f);
			zawory.valve = new[] { valve };
			zawory.psikawka = new[] { hose };

			// Ladders: ladder n (variable 3017 + n) joins layer n - 1 with the one above; navmesh layers "Layer1".."Layer7" are 1..7.
			TermityDrabinyManager ladders = Levels.Item<TermityDrabinyManager>(DrabinyManager, new Vector3(0f, -5f, 0f), Vector3.one);
			ladders.violett = l.Hero;
			ladders.ladder = new TermityDrabinyManager.LadderIds[5];
			// Ladder slot i gets the single id i + 1, so slot 0 holds id 1, the id that the
			// Drabina2 item carries below.
			for (int i = 0; i < 5; i++) ladders.ladder[i] = new TermityDrabinyManager.LadderIds { id = new[] { i + 1 } };
			// Names navmesh layers 1 to 7 as "Layer1" to "Layer7". The ladder theory masks the
			// walk mask with 0x7e, which keeps only bits 1 to 6.
			for (int i = 1; i < 8; i++) NavMesh.SetLayerName(i, "Layer" + i);
			Levels.Item<TermityDrabina>(Drabina2, new Vector3(-6f, 1f, -6f), new Vector3(2f, 2f, 2f)).ladderId = 1;

			guard = Levels.Item<TermityStraznik>(Straznik, new Vector3(0f, 1f, -8f), Vector3.one);
			// Walk loops, so it is still playing when the guard theory checks it one frame after
			// the turn.
			Levels.Clips(guard.gameObject, "Walk", "Idle1")["Walk"].wrapMode = WrapMode.Loop;
			guard.normalRot = Levels.Part("NormalRot", Vector3.zero).transform;
			guard.reverseRot = Levels.Part("ReverseRot", Vector3.zero).transform;
			// normalRot stays at 0 degrees and reverseRot faces 180 degrees, the angle row 40 of
			// the guard theory expects.
			guard.reverseRot.rotation = Quaternion.Euler(0f, 180f, 0f);
			// All three talk rotations share one transform turned to 90 degrees, the angle row 42
			// expects.
			guard.talk_prawo = guard.talk_lewo = guard.talk_normal = Levels.Part("TalkRot", Vector3.zero).transform;
			guard.talk_normal.rotation = Quaternion.Euler(0f, 90f, 0f);
		}

		/// <summary>
		/// Wraps the given node indices as one pipe line; Line(3, 4), for example, runs from the
		/// valve node to the hose node.
		/// </summary>
		static TermityRury.PipeLine Line(params int[] nodes) { return new TermityRury.PipeLine { nodes = nodes }; }

		/// <summary>
		/// Each particle system gets its own object, which carries a MaterialRenderQueue alongside
		/// it.
		/// </summary>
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

			// The first click, outside the minigame, plays cutscene 20, which puts the minigame in
			// game mode and sets ZaworyMinigra to 1. The second click, made while the minigame
			// plays, turns the valve.
			Levels.ClickWorld(valve.transform.position + Vector3.up);
			// RunUntil's result is asserted, so the test fails if the cutscene is still playing
			// once the limit runs out.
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

		// A click on the second ladder lets its manager open the navmesh layers the ladders standing down reach from layer 2.
		[Theory]
		[InlineData(1, 1 << 1 | 1 << 2 | 1 << 3)]
		[InlineData(0, 1 << 1 | 1 << 2)]
		public void A_click_on_a_ladder_opens_the_layers_it_joins(int ladder2State, int expectedLayers)
		{
			Levels.Load<TermityScene>(Location.Termity, Build, Cutscenes);
			// With 1 the open layers are 1, 2 and 3; with 0 they are only 1 and 2.
			AdventureManager.Instance.SetVariable(Drabina2, ladder2State);
			// A point just above the Drabina2 item, which sits at (-6, 1, -6) with a 2-unit scale.
			Levels.ClickWorld(new Vector3(-6f, 2f, -6f));
			// Masking with 0x7e drops bit 0 and every bit above 6, so only layers 1 to 6 take part
			// in the comparison.
			Assert.Equal(expectedLayers, Levels.Current.Controller.GetWalkMask() & 0x7e);
			AssertNoExceptions();
		}

		// The guard turns from his normal way to the reversed one (cutscene 40), or to the talk and then idles (42).
		[Theory]
		[InlineData(40, 180f, "Walk")]
		[InlineData(42, 90f, "Idle1")]
		public void The_guard_turns_when_a_cutscene_tells_him(int cutscene, float angle, string clip)
		{
			Levels.Load<TermityScene>(Location.Termity, Build, Cutscenes);
			Assert.Equal(0f, guard.transform.eulerAngles.y, 1);
			// Set to 1 before playing, so waiting for it to return to 0 marks the end of the turn.
			AdventureManager.Instance.SetVariable(StraznikRotuje, 1);
			CutsceneManager.Instance.PlayCutscene(cutscene);
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(StraznikRotuje) == 0, 300));
			Assert.Equal(angle, guard.transform.eulerAngles.y, 1);
			// One more frame passes before the animation check.
			EngineHost.Frame();
			Assert.True(guard.animation.IsPlaying(clip));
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
			// Loaded without cutscenes, since the evaluator alone is under test.
			Levels.Load<TermityScene>(Location.Termity, Build);
			AdventureManager.Instance.SetVariable(variable, value);
			Assert.Equal(expected, AdventureScene.Instance.sceneEvaluator.EvaluateExpression(expression));
		}
	}
}
