using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Violett.Tests
{
	public class StalagnatTests : GameTest
	{
		const int Cylinder = 3410, Gargulec = 3441, MoznaUkladanke = 30388, UkladankaGramy = 30389;

		// 22 turns the rings (the cylinder's StartRotating), 24 stops the puzzle (UkladankaGramy = 0, expression 41),
		// 26 is the solved puzzle (the cylinder's state to 6, expression 62).
		static readonly Cut[] Cutscenes =
		{
			Levels.Root(22, "Obrot", -1, AdventureCutsceneMode.Utility, null, Levels.Call(220, Cylinder, "StartRotating")),
			Levels.Root(24, "Koniec_gry", -1, AdventureCutsceneMode.Utility, null, Levels.Evaluate(240, UkladankaGramy, 41)),
			Levels.Root(26, "Ulozone", -1, AdventureCutsceneMode.Utility, null, Levels.Evaluate(260, Cylinder, 62)),
		};

		static StalagnatCylinder Load()
		{
			StalagnatCylinder cylinder = null;
			Levels.Load<StalagnatScene>(Location.Stalagnat, l =>
			{
				StalagnatScene scene = (StalagnatScene)l.Scene;
				cylinder = Levels.Item<StalagnatCylinder>(Cylinder, new Vector3(5f, 1f, 5f), new Vector3(2f, 2f, 2f));
				cylinder.gestureType = GestureType.Swipe;
				cylinder.angleData = new List<AdventureItem.AngleData> { new AdventureItem.AngleData { variable = "CylinderSwipe", varValue = 2 } };
				cylinder.cylinder = new List<BroadcastCollider> { cylinder.GetComponent<BroadcastCollider>() };
				cylinder.scene = scene;
				cylinder.goodPattern = new[] { 1 };
				GameObject ring = Levels.Part("Ring0", new Vector3(5f, 3f, 5f));
				Animation turn = ring.AddComponent<Animation>();
				AnimationClip clip = AnimationClip.CreatePlaceholder("lewo_1", 0.5f);
				clip.AddEvent(new AnimationEvent { time = 0.5f, functionName = "PlayEvent" });
				turn.AddClip(clip, "lewo_1");
				ring.AddComponent<OnAnimationEvent>();
				GameObject look = Levels.Part("Ring0Renderer", ring.transform.position, "power_change", "glow_up", "glow_down");
				look.transform.parent = ring.transform;
				look.AddComponent<MaterialRenderQueue>();
				Material[] materials = { new Material(Shader.Find("Diffuse")) };
				cylinder.ring = new[] { new StalagnatCylinder.Ring { gameObj = ring, main = cylinder, moveCount = new[] { 0 }, matArray_0 = materials, matArray_1 = materials, soundSfx = new[] { "17/obrot" } } };
				scene.cylinder = cylinder;
				scene.cylinder_item = cylinder;
				scene.npcController = l.Controller;
				scene.noItems = new List<BaseAdventureItem> { cylinder };
			}, Cutscenes);
			return cylinder;
		}

		[Fact]
		public void Turning_the_ring_to_its_pattern_solves_the_cylinder_and_a_walk_click_stops_the_puzzle()
		{
			ViolettPlayerPrefs.NoSwipe = true;
			StalagnatCylinder cylinder = Load();
			AdventureManager.Instance.SetVariable(Cylinder, 10);
			AdventureManager.Instance.SetVariable(MoznaUkladanke, 1);
			AdventureManager.Instance.SetVariable(UkladankaGramy, 1);

			Levels.ClickWorld(new Vector3(5f, 2f, 5f));
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(Cylinder) == 6, 300));
			Assert.Equal(1, cylinder.ring[0].State);

			Levels.ClickWorld(new Vector3(-6f, 0f, -6f));
			Assert.Equal(0, AdventureManager.Instance.GetVariable(UkladankaGramy));
			Assert.Equal(NPCController.State.Idle, Levels.Current.Controller.state);
			AssertNoExceptions();
		}

		[Fact]
		public void Entering_with_the_gargoyle_woken_moves_it_on()
		{
			AdventureManager.Instance.SetVariable(Gargulec, 1);
			Load();
			Assert.Equal(8, AdventureManager.Instance.GetVariable(Gargulec));
			Assert.Equal(1, AdventureScene.Instance.sceneEvaluator.EvaluateExpression(184));
		}

		[Theory]
		[InlineData(31, Cylinder, 10, 1)]          // the cylinder has power
		[InlineData(31, Cylinder, 6, 0)]
		[InlineData(18, MoznaUkladanke, 1, 1)]    // the puzzle may be played
		[InlineData(18, MoznaUkladanke, 0, 0)]
		[InlineData(53, 30399, 49, 1)]            // turned fewer than 50 times
		[InlineData(53, 30399, 50, 0)]
		public void The_evaluator_answers_from_the_variables(int expression, int variable, int value, int expected)
		{
			Load();
			AdventureManager.Instance.SetVariable(variable, value);
			Assert.Equal(expected, AdventureScene.Instance.sceneEvaluator.EvaluateExpression(expression));
		}
	}
}
