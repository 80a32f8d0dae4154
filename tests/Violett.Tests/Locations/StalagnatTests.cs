/*
 * Stalagnat tests load a cylinder puzzle in Load: one ring with a 0.5 second turn clip, one
 * material, one sound and a single-entry good pattern. An optional callback adds more parts.
 * Riders is that extra part: it adds ladder 1, the flight, the rung ladder 0 and the turtle, all
 * moving the hero or themselves along curve paths. The shared Cutscenes array links each part to
 * its cutscene through Call, Evaluate and WaitFor nodes, and the tests read the resulting
 * variables, positions, active flags and controller state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Violett.Tests
{
	public class StalagnatTests : GameTest
	{
		const int Cylinder = 3410, Gargulec = 3441, MoznaUkladanke = 30388, UkladankaGramy = 30389;
		/// <summary>
		/// Ids of the riding items and of the variables that the ride, rung and turtle tests set or
		/// poll.
		/// </summary>
		const int Drabina0 = 3406, Zolw = 3407, Lot = 3417, Drabina1 = 3423, DrabinaProgress = 30387, ZolwIdzie = 30392, ViolettLeci = 30394, NaDrabinie = 30396, IleSzczebli = 30397, DodajeSzczeble = 30400;

		// 22 turns the rings (the cylinder's StartRotating), 24 stops the puzzle (UkladankaGramy = 0, expression 41),
		// 26 is the solved puzzle (the cylinder's state to 6, expression 62).
		static readonly Cut[] Cutscenes =
		{
			Levels.Root(22, "Obrot", -1, AdventureCutsceneMode.Utility, null, Levels.Call(220, Cylinder, "StartRotating")),
			Levels.Root(24, "Koniec_gry", -1, AdventureCutsceneMode.Utility, null, Levels.Evaluate(240, UkladankaGramy, 41)),
			Levels.Root(26, "Ulozone", -1, AdventureCutsceneMode.Utility, null, Levels.Evaluate(260, Cylinder, 62)),
			// ladder 1 up (30) and down (31) until Violett is off it (expression 21), the flight right (32) and left (33)
			// until she lands (expression 7), each giving her control back; 34 adds rungs to ladder 0 (141: done adding),
			// 35 sends the turtle away.
			Ride(30, Drabina1, "EnterOnLadder", 0, 21), Ride(31, Drabina1, "EnterOnLadder", 1, 21),
			Ride(32, Lot, "PrepareToFly", 0, 7), Ride(33, Lot, "PrepareToFly", 1, 7),
			Levels.Root(34, "Szczeble", -1, AdventureCutsceneMode.Utility, null, Levels.Call(340, Drabina0, "AddSzczebel"), Levels.WaitFor(341, CutsceneFlags.Blocker, 141)),
			Levels.Root(35, "Zolw_odchodzi", -1, AdventureCutsceneMode.Utility, null, Levels.Call(350, Zolw, "WalkAway")),
		};

		/// <summary>
		/// Makes a cutscene named method plus direction, with child ids derived from its own id.
		/// For example, Ride(30, ...) gives "EnterOnLadder0" with a Call at 300, a Blocker wait on
		/// expression 21 at 301, and EnableController at 302. Ids 30 to 33 give children 300 to
		/// 332, which do not reach 340 or 350, the ids used by cutscenes 34 and 35.
		/// </summary>
		static Cut Ride(int id, int item, string method, int direction, int done)
		{
			return Levels.Root(id, method + direction, -1, AdventureCutsceneMode.Utility, null, Levels.Call(id * 10, item, method, direction),
				Levels.WaitFor(id * 10 + 1, CutsceneFlags.Blocker, done), Levels.Call(id * 10 + 2, item, "EnableController"));
		}

		static CurvePaths Path(string name, params Vector3[] points)
		{
			CurvePaths path = Levels.CurvePath(name, points);
			path.orientation = new[] { Levels.Part(name + "Orientation", points[0]).transform };
			foreach (WayPoint wp in path.waypoints) wp.operations = wp.gameObject.AddComponent<WayPointOperations>();
			return path;
		}

		// Violett's ladders, her flight and the turtle, as the scene holds them: the hero moves on curve paths.
		static void Riders(Level l)
		{
			// The hero's looker is expected to be enabled again at the end of each ride.
			CurvePathMover mover = l.Hero.gameObject.AddComponent<CurvePathMover>();
			mover.manualUpdate = true;
			mover.looker = l.Hero.gameObject.AddComponent<CurvePathLooker>();
			StalagnatDrabina_1 ladder = Levels.Item<StalagnatDrabina_1>(Drabina1, new Vector3(0f, 1f, 6f), Vector3.one);
			ladder.npcController = l.Controller;
			// The ladder-up path climbs to y = 3 and ends at (0,0,3), the end point the row for
			// cutscene 30 expects. The ladder-down path ends at (0,0,-3).
			ladder.curveUp = Path("LadderUp", Vector3.zero, new Vector3(0f, 3f, 1f), new Vector3(0f, 3f, 2f), new Vector3(0f, 0f, 3f));
			ladder.ladderOffOperation = ladder.curveUp.waypoints[2].operations;
			ladder.curveDown = Path("LadderDown", Vector3.zero, new Vector3(0f, 3f, -1f), new Vector3(0f, 0f, -3f));
			StalagnatLot lot = Levels.Item<StalagnatLot>(Lot, new Vector3(0f, 1f, -6f), Vector3.one);
			lot.npcController = l.Controller;
			// The flights end at (6,0,0) and (-6,0,0), matching the rows for cutscenes 32 and 33.
			lot.curveRight = Path("FlightRight", Vector3.zero, new Vector3(3f, 3f, 0f), new Vector3(6f, 0f, 0f));
			lot.curveLeft = Path("FlightLeft", Vector3.zero, new Vector3(-3f, 3f, 0f), new Vector3(-6f, 0f, 0f));

			StalagnatDrabina_0 rungs = Levels.Item<StalagnatDrabina_0>(Drabina0, new Vector3(6f, 1f, -6f), Vector3.one);
			rungs.npcController = l.Controller;
			// There are five rungs, one per unit height from 0 to 4, and each holds the
			// "szczebel_hole_show" clip.
			rungs.szczebel = new GameObject[5];
			for (int i = 0; i < 5; i++) rungs.szczebel[i] = Levels.Part("Szczebel" + i, new Vector3(6f, i, -6f), "szczebel_hole_show");

			StalagnatZolw zolw = Levels.Item<StalagnatZolw>(Zolw, new Vector3(-6f, 0.5f, 6f), Vector3.one);
			Levels.Clips(zolw.gameObject, "Odbieranie", "Walk");
			zolw.curveMover = zolw.gameObject.AddComponent<CurvePathMover>();
			// The turtle's path starts at its own position and ends at x = 0, where the turtle
			// test expects it after walking away.
			zolw.path = Path("ZolwPath", zolw.transform.position, new Vector3(-6f, 0.5f, 3f), new Vector3(-3f, 0.5f, 1f), new Vector3(0f, 0.5f, 1f));
		}

		/// <summary>
		/// The extra callback runs last inside the build, after the cylinder and scene fields are
		/// set, so it can rely on them.
		/// </summary>
		static StalagnatCylinder Load(Action<Level> more = null)
		{
			StalagnatCylinder cylinder = null;
			Levels.Load<StalagnatScene>(Location.Stalagnat, l =>
			{
				StalagnatScene scene = (StalagnatScene)l.Scene;
				cylinder = Levels.Item<StalagnatCylinder>(Cylinder, new Vector3(5f, 1f, 5f), new Vector3(2f, 2f, 2f));
				cylinder.gestureType = GestureType.Swipe;
				// A swipe on the cylinder sets CylinderSwipe to 2.
				cylinder.angleData = new List<AdventureItem.AngleData> { new AdventureItem.AngleData { variable = "CylinderSwipe", varValue = 2 } };
				cylinder.cylinder = new List<BroadcastCollider> { cylinder.GetComponent<BroadcastCollider>() };
				cylinder.scene = scene;
				// One ring with the good pattern {1} is solved when ring 0 reaches State 1, which
				// the first test asserts.
				cylinder.goodPattern = new[] { 1 };
				GameObject ring = Levels.Part("Ring0", new Vector3(5f, 3f, 5f));
				Animation turn = ring.AddComponent<Animation>();
				// The clip lasts 0.5 seconds and carries a PlayEvent event at 0.5 seconds, its
				// end. The ring also carries OnAnimationEvent.
				AnimationClip clip = AnimationClip.CreatePlaceholder("lewo_1", 0.5f);
				clip.AddEvent(new AnimationEvent { time = 0.5f, functionName = "PlayEvent" });
				turn.AddClip(clip, "lewo_1");
				ring.AddComponent<OnAnimationEvent>();
				GameObject look = Levels.Part("Ring0Renderer", ring.transform.position, "power_change", "glow_up", "glow_down");
				look.transform.parent = ring.transform;
				look.AddComponent<MaterialRenderQueue>();
				Material[] materials = { new Material(Shader.Find("Diffuse")) };
				// Both material arrays refer to the same single material.
				cylinder.ring = new[] { new StalagnatCylinder.Ring { gameObj = ring, main = cylinder, moveCount = new[] { 0 }, matArray_0 = materials, matArray_1 = materials, soundSfx = new[] { "17/obrot" } } };
				scene.cylinder = cylinder;
				scene.cylinder_item = cylinder;
				scene.npcController = l.Controller;
				scene.noItems = new List<BaseAdventureItem> { cylinder };
				if (more != null) more(l);
			}, Cutscenes);
			return cylinder;
		}

		[Fact]
		public void Turning_the_ring_to_its_pattern_solves_the_cylinder_and_a_walk_click_stops_the_puzzle()
		{
			ViolettPlayerPrefs.NoSwipe = true;
			StalagnatCylinder cylinder = Load();
			// Per the evaluator rows, Cylinder = 10 gives the cylinder power and MoznaUkladanke =
			// 1 lets the puzzle be played. UkladankaGramy = 1 marks it as being played.
			AdventureManager.Instance.SetVariable(Cylinder, 10);
			AdventureManager.Instance.SetVariable(MoznaUkladanke, 1);
			AdventureManager.Instance.SetVariable(UkladankaGramy, 1);

			// The 2 unit cylinder box at (5,1,5) is hit on its top. Reaching 6 means cutscene 26
			// wrote expression 62 into Cylinder.
			Levels.ClickWorld(new Vector3(5f, 2f, 5f));
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(Cylinder) == 6, 300));
			Assert.Equal(1, cylinder.ring[0].State);

			// A walk click away from the cylinder ends the game: cutscene 24 zeroes UkladankaGramy
			// and the controller stays Idle.
			Levels.ClickWorld(new Vector3(-6f, 0f, -6f));
			Assert.Equal(0, AdventureManager.Instance.GetVariable(UkladankaGramy));
			Assert.Equal(NPCController.State.Idle, Levels.Current.Controller.state);
			AssertNoExceptions();
		}

		[Fact]
		public void Entering_with_the_gargoyle_woken_moves_it_on()
		{
			// Gargulec is set before Load, so the scene sees it on entering and moves it to 8.
			AdventureManager.Instance.SetVariable(Gargulec, 1);
			Load();
			Assert.Equal(8, AdventureManager.Instance.GetVariable(Gargulec));
			Assert.Equal(1, AdventureScene.Instance.sceneEvaluator.EvaluateExpression(184));
		}

		[Theory]
		[InlineData(30, NaDrabinie, 0f, 3f)]      // up ladder 1, getting off it on the third rung
		[InlineData(31, NaDrabinie, 0f, -3f)]     // down ladder 1
		[InlineData(32, ViolettLeci, 6f, 0f)]     // the flight to the right
		[InlineData(33, ViolettLeci, -6f, 0f)]    // and to the left
		public void Violett_rides_the_ladder_or_flies_along_its_curve_and_gets_control_back(int cutscene, int busy, float x, float z)
		{
			Load(Riders);
			// ViolettLeci is set to 1 for every row, the ladder rows included.
			AdventureManager.Instance.SetVariable(ViolettLeci, 1);
			CutsceneManager.Instance.PlayCutscene(cutscene);
			EngineHost.Frames(5);
			Assert.Equal(NPCController.State.Deffered, Levels.Current.Controller.state);
			Assert.Equal(1, AdventureManager.Instance.GetVariable(busy));
			// The busy variable goes 1 while riding and back to 0 when done, within at most 900
			// frames. The end position is then compared to one decimal place.
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(busy) == 0, 900));
			Vector3 end = Levels.Current.Hero.transform.position;
			Assert.Equal(x, end.x, 1);
			Assert.Equal(z, end.z, 1);
			// Control returns after the ride: the controller must reach Idle within 60 frames.
			Assert.True(EngineHost.RunUntil(() => Levels.Current.Controller.state == NPCController.State.Idle, 60));
			Assert.True(Levels.Current.Hero.GetComponent<CurvePathLooker>().enabled);
			AssertNoExceptions();
		}

		[Fact]
		public void Ladder_0_shows_its_rungs_and_gets_the_added_ones_and_the_turtle_walks_away()
		{
			// With DrabinaProgress = 1 before loading, only the first of the five rungs is shown.
			AdventureManager.Instance.SetVariable(DrabinaProgress, 1);
			Load(Riders);
			StalagnatDrabina_0 rungs = GameObject.Find("Item" + Drabina0).GetComponent<StalagnatDrabina_0>();
			Assert.Equal(new[] { true, false, false, false, false }, Array.ConvertAll(rungs.szczebel, r => r.activeSelf));
			// Adding 2 rungs to a progress of 1 gives 3. Cutscene 34 is expected to show rungs 0
			// to 2, set DrabinaProgress to 3 and clear IleSzczebli and DodajeSzczeble.
			AdventureManager.Instance.SetVariable(IleSzczebli, 2);
			AdventureManager.Instance.SetVariable(DodajeSzczeble, 1);
			CutsceneManager.Instance.PlayCutscene(34);
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(DodajeSzczeble) == 0, 120));
			Assert.Equal(new[] { true, true, true, false, false }, Array.ConvertAll(rungs.szczebel, r => r.activeSelf));
			Assert.Equal(3, AdventureManager.Instance.GetVariable(DrabinaProgress));
			Assert.Equal(0, AdventureManager.Instance.GetVariable(IleSzczebli));

			// The lookup depends on the item object being named "Item" followed by its id.
			GameObject zolw = GameObject.Find("Item" + Zolw);
			AdventureManager.Instance.SetVariable(ZolwIdzie, 1);
			CutsceneManager.Instance.PlayCutscene(35);
			EngineHost.Frame();
			Assert.True(zolw.animation.IsPlaying("Odbieranie"));
			// The turtle gets up to 1200 frames to walk its path. It then ends inactive at x = 0,
			// the path's last point.
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(ZolwIdzie) == 0, 1200));
			Assert.False(zolw.activeSelf);
			Assert.Equal(0f, zolw.transform.position.x, 1);
			AssertNoExceptions();
		}

		/// <summary>
		/// Expression 31 returns 1 when Cylinder is 10 and 0 when it is 6. Expression 53 flips
		/// between 49 and 50 in 30399.
		/// </summary>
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
