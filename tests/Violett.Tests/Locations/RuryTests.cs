/*
 * Rury tests build one scene in Load: a second walkable pipe box beside the level's walk collider,
 * and a ControllerRury on the hero with eleven empty active-layer entries. They add a firefly
 * following the hero, the manager with its ladder and one ladder socket, and a swipeable rope.
 * Three of the four cutscenes only write a temp variable and the fourth calls the manager. Tests
 * tell which one ran by reading Temp1 to Temp3 or the controller's Violett_Position.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Violett.Tests
{
	public class RuryTests : GameTest
	{
		const int Manager = 3601, LinaHakId = 3604, Position = 30406, Ladder = 30410, Temp1 = 30413, Temp2 = 30414, Temp3 = 30415;

		// 21 + pipe: the walk mesh of pipe 0 (Temp1 = 1, expression 9); 43: over the ladder from pipe 0 to 1 (Temp2 = 1);
		// 37: the rope swings from pipe 9 (Temp3 = 1); 70 puts Violett on pipe 9 (the manager's ViolettPosition).
		static readonly Cut[] Cutscenes =
		{
			Levels.Root(21, "Rura_0", -1, AdventureCutsceneMode.Utility, null, Levels.Evaluate(210, Temp1, 9)),
			Levels.Root(43, "Drabina_0_1", -1, AdventureCutsceneMode.Utility, null, Levels.Evaluate(430, Temp2, 9)),
			Levels.Root(37, "Lina_9", -1, AdventureCutsceneMode.Utility, null, Levels.Evaluate(370, Temp3, 9)),
			Levels.Root(70, "Na_rurze_9", -1, AdventureCutsceneMode.Utility, null, Levels.Call(700, Manager, "ViolettPosition", 9)),
		};

		static void Load()
		{
			Levels.Load<RuryScene>(Location.Rury, l =>
			{
				RuryScene scene = (RuryScene)l.Scene;
				// The box is 4 by 0.5 by 4, centred at (6,0.25,0), so its top is at y = 0.5 and
				// covers x from 4 to 8. The click at (6,0.5,0) lands on it.
				GameObject pipe = Levels.Part("Rura_1", new Vector3(6f, 0.25f, 0f));
				pipe.AddComponent<BoxCollider>().size = new Vector3(4f, 0.5f, 4f);
				// Surface 0 walks on the level's walk collider and on the pipe. The pipe's
				// BroadcastCollider sits on the same object as its box.
				scene.surfaces[0].WalkColliders = new[] { l.Walk, pipe.AddComponent<BroadcastCollider>() };
				ControllerRury controller = scene.controller = l.Hero.gameObject.AddComponent<ControllerRury>();
				controller.colliderList = new List<Collider> { l.Walk.collider, pipe.collider };
				// There are eleven entries, one per position index 0 to 10, each with an empty
				// moves array. Positions 9 and 10 come up in the tests.
				controller.activeLayers = new ControllerRury.ActiveLayers[11];
				for (int i = 0; i < 11; i++) controller.activeLayers[i] = new ControllerRury.ActiveLayers { moves = new int[0] };
				SwietlikTheFollower follower = scene.follower = Levels.Part("Swietlik", new Vector3(-9f, 2f, 0f)).AddComponent<SwietlikTheFollower>();
				follower.followTarget = l.Hero.transform;
				follower.hole = Levels.Part("Hole", Vector3.zero);

				ViolettNPCManager manager = Levels.Item<ViolettNPCManager>(Manager, new Vector3(-9f, 1f, 9f), Vector3.one);
				manager.controller = controller;
				manager.follower = follower;
				manager.broadcastCollider = manager.GetComponent<BroadcastCollider>();
				manager.ladder = Levels.Part("Drabina", Vector3.zero);
				// There is one socket at (2,0,0); the test expects the ladder to stand there right
				// after loading.
				manager.ladderSocket = new[] { new ViolettNPCManager.LadderSocket { socket = Levels.Part("Socket0", new Vector3(2f, 0f, 0f)).transform } };

				LinaHak rope = Levels.Item<LinaHak>(LinaHakId, new Vector3(-6f, 1f, 6f), new Vector3(2f, 2f, 2f));
				Animation animation = rope.gameObject.AddComponent<Animation>();
				// The rope gets three 1 second placeholder clips, added under their own names.
				foreach (string clip in new[] { "ProstaLina", "BujanieLinyStrong", "Rozwijanie" }) animation.AddClip(AnimationClip.CreatePlaceholder(clip, 1f), clip);
				rope.controller = controller;
				rope.leftItem = Levels.Item<AdventureItem>(3629, new Vector3(-9f, 1f, -9f), Vector3.one);
				rope.rightItem = Levels.Item<AdventureItem>(3630, new Vector3(-7f, 1f, -9f), Vector3.one);
				rope.gestureType = GestureType.Swipe;
				// The rope's only angle entry sets RuryTempVariable_04 to 1.
				rope.angleData = new List<AdventureItem.AngleData> { new AdventureItem.AngleData { variable = "RuryTempVariable_04", varValue = 1 } };
			}, Cutscenes);
		}

		[Fact]
		public void Violett_walks_her_pipe_with_the_firefly_crosses_by_the_ladder_and_swings_the_rope()
		{
			// NoSwipe is set before Load, so it is already in force while the scene starts.
			ViolettPlayerPrefs.NoSwipe = true;
			Load();
			Level l = Levels.Current;
			RuryScene scene = (RuryScene)l.Scene;
			// entering: the manager puts Violett on her pipe (its walk mesh cutscene) and the ladder on its socket
			Assert.Equal(1, AdventureManager.Instance.GetVariable(Temp1));
			Assert.Equal(new Vector3(2f, 0f, 0f), l.Scene.GetAdventureItem<ViolettNPCManager>(Manager).ladder.transform.position);
			Assert.True(scene.follower.hole.activeSelf);

			// This point is on the level's walk collider; the hero has to end within 0.5 of x =
			// -6.
			Levels.ClickWorld(new Vector3(-6f, 0f, -3f));
			Assert.True(EngineHost.RunUntil(() => l.Controller.state == NPCController.State.Idle, 600));
			Assert.InRange(l.Hero.transform.position.x, -6.5f, -5.5f);
			// The 120 extra frames give the firefly time to catch up to the hero's x.
			EngineHost.Frames(120);
			Assert.InRange(scene.follower.transform.position.x, -6.5f, -5.5f);

			// The click on the pipe top plays the ladder cutscene 43. That cutscene holds only an
			// Evaluate, so the controller is still Idle right after.
			Levels.ClickWorld(new Vector3(6f, 0.5f, 0f));
			Assert.Equal(1, AdventureManager.Instance.GetVariable(Temp2));
			Assert.Equal(NPCController.State.Idle, l.Controller.state);

			AdventureScene.Instance.PlayCutscene(70);
			EngineHost.Frame();
			Assert.Equal(9, scene.controller.Violett_Position);
			// The rope item is 2 units on a side and centred at (-6,1,6), so a click at y = 2 hits
			// its top. With Violett on pipe 9, the click plays cutscene 37.
			Levels.ClickWorld(new Vector3(-6f, 2f, 6f));
			Assert.Equal(1, AdventureManager.Instance.GetVariable(Temp3));
			AssertNoExceptions();
		}

		/// <summary>
		/// Each row sets one variable and checks one expression.
		/// </summary>
		[Theory]
		[InlineData(6, Position, 10, 1)]     // Violett on pipe 10
		[InlineData(6, Position, 9, 0)]
		[InlineData(25, 30408, 1, 1)]        // Violett holds the rope between pipes 9 and 10
		[InlineData(25, 30408, 0, 0)]
		[InlineData(36, 3603, 1, 1)]         // the rope is in its place
		[InlineData(36, 3603, 0, 0)]
		public void The_evaluator_answers_from_the_variables(int expression, int variable, int value, int expected)
		{
			Load();
			AdventureManager.Instance.SetVariable(variable, value);
			Assert.Equal(expected, AdventureScene.Instance.sceneEvaluator.EvaluateExpression(expression));
		}
	}
}
