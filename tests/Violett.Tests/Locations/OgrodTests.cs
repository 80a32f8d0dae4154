/*
 * Ogrod tests build a minimal scene in code, register cutscenes as Levels.Root trees of Call and
 * Evaluate nodes, then step the engine and check game variables, controller state and positions.
 * Build sets up the shared parts: two navigation areas, the hero's curve mover and looker, and a
 * three-point "Most" path whose last waypoint carries OgrodMostek_Waypoint. Path makes the curve
 * paths used by Build and by the second test. That test adds its own items after calling Build
 * inside its load callback.
 */
using UnityEngine;
using Xunit;

namespace Violett.Tests
{
	public class OgrodTests : GameTest
	{
		/// <summary>
		/// Item and variable ids used in cutscene nodes and in SetVariable/GetVariable calls. Leci
		/// is set to 1 before the flight and is expected to return to 0 once the hero has landed.
		/// </summary>
		const int Mostek = 2002, Konik = 2010, Zaba = 2008, Leci = 30394;

		/// <summary>
		/// Makes one WayPoint per point, each at speed 10, and orients the path by its first and
		/// last waypoints, so points must not be empty. Example: Path("X", 1, a, b, c) gives three
		/// waypoints, and only the middle one gets a WayPointOperations.
		/// </summary>
		static CurvePaths Path(string name, int operationsAt, params Vector3[] points)
		{
			CurvePaths path = Levels.Part(name, Vector3.zero).AddComponent<CurvePaths>();
			for (int i = 0; i < points.Length; i++)
			{
				WayPoint wp = Levels.Part(name + i, points[i]).AddComponent<WayPoint>();
				wp.speed = 10f;
				// Passing -1 matches no index, so no waypoint gets an operations component.
				if (i == operationsAt) wp.operations = wp.gameObject.AddComponent<WayPointOperations>();
				path.waypoints.Add(wp);
			}
			path.orientation = new[] { path.waypoints[0].transform, path.waypoints[points.Length - 1].transform };
			return path;
		}

		// The two banks of the pond (navigation layers "Right" and "Left") and the bridge path, as the Ogrod scene holds them.
		static void Build(Level l)
		{
			OgrodScene scene = (OgrodScene)l.Scene;
			// A Bounds size is the full extent, so these two 10 by 20 areas meet at x = 0. Area 3
			// covers x from 0 to 10 and area 4 covers x from -10 to 0.
			NavMesh.AddArea(new Bounds(new Vector3(5f, 0f, 0f), new Vector3(10f, 0f, 20f)), 3);
			NavMesh.AddArea(new Bounds(new Vector3(-5f, 0f, 0f), new Vector3(10f, 0f, 20f)), 4);
			NavMesh.SetLayerName(3, "Right");
			NavMesh.SetLayerName(4, "Left");
			scene.rightLayers = new[] { "Right" };
			scene.leftLayers = new[] { "Left" };
			// The hero's layer variable is what the first test reads back as LayerVariableValue;
			// it starts at x = 5, inside area 3.
			l.Hero.layerVariableName = "ViolettLayer";
			l.Hero.transform.position = new Vector3(5f, 0f, 0f);
			scene.pathMover = l.Hero.gameObject.AddComponent<CurvePathMover>();
			scene.pathMover.manualUpdate = true;
			scene.pathMover.looker = l.Hero.gameObject.AddComponent<CurvePathLooker>();
			// The path runs from the origin through (0,0,2) to (-3,0,0). Instead of a generic
			// operations component, its last waypoint gets OgrodMostek_Waypoint, linked back to
			// the scene, and the test expects the hero to stand at x = -3 there.
			scene.paths = new[] { Path("Most", -1, Vector3.zero, new Vector3(0f, 0f, 2f), new Vector3(-3f, 0f, 0f)) };
			scene.paths[0].waypoints[2].operations = scene.paths[0].waypoints[2].gameObject.AddComponent<OgrodMostek_Waypoint>();
			((OgrodMostek_Waypoint)scene.paths[0].waypoints[2].operations).scene = scene;
		}

		[Fact]
		public void Walking_to_the_other_bank_takes_the_hero_over_the_bridge_path_and_on_to_the_target()
		{
			// Cutscene 17 holds one Call, to SetOnPath 0 on target -2; the test depends only on
			// the state it produces, not on the node itself.
			Level level = Levels.Load<OgrodScene>(Location.Ogrod, Build,
				Levels.Root(17, "Most_Right_Left", -1, AdventureCutsceneMode.Utility, null, Levels.Call(18, -2, "SetOnPath", 0)));
			// Bits 3 and 4 enable both areas: (1 << 3) | (1 << 4) = 8 + 16 = 24.
			level.Controller.SetWalkMask((1 << 3) | (1 << 4));
			EngineHost.Frames(2);
			Levels.ClickWorld(new Vector3(-7f, 0f, 0f));
			Assert.Equal(NPCController.State.Deffered, level.Controller.state);
			// The 600 is a frame cap. RunUntil's result is asserted, so reaching the cap fails the
			// test instead of reading a stale position.
			Assert.True(EngineHost.RunUntil(() => level.Controller.state != NPCController.State.Deffered, 600));
			Assert.Equal(-3f, level.Hero.transform.position.x, 2);
			// The threshold -6.5 leaves 0.5 of slack around the click at x = -7.
			Assert.True(EngineHost.RunUntil(() => level.Controller.state == NPCController.State.Idle && level.Hero.transform.position.x < -6.5f, 600));
			// 1 << 4 = 16 is the bit of area 4, the one named "Left".
			Assert.Equal(1 << 4, level.Hero.LayerVariableValue);
			AssertNoExceptions();
		}

		[Fact]
		public void The_frog_swims_its_curve_and_the_hero_flies_over_the_pond_and_lands()
		{
			// Assigned inside the load callback, because the items only exist once Levels.Load has
			// run Build.
			OgrodZabaMover frog = null;
			Levels.Load<OgrodScene>(Location.Ogrod, l =>
			{
				Build(l);
				frog = Levels.Item<OgrodZabaMover>(Zaba, new Vector3(8f, 1f, 8f), Vector3.one);
				GameObject body = Levels.Part("ZabaBody", new Vector3(8f, 0f, 8f), "Swiming", "Swimingx2", "WyskokZWody", "Idle1");
				body.transform.parent = Levels.Part("ZabaParent", Vector3.zero).transform;
				frog.mover = body.AddComponent<CurvePathMover>();
				frog.curve = Path("ZabaCurve", -1, Vector3.zero, new Vector3(4f, 0f, 4f), new Vector3(0f, 0f, 8f));
				frog.blowParticle = Levels.Part("Blow", Vector3.zero).AddComponent<ParticleSystem>();
				OgrodLot lot = Levels.Item<OgrodLot>(Konik, new Vector3(-8f, 1f, 8f), Vector3.one);
				lot.npcController = l.Controller;
				lot.curveOn = Path("LotOn", 1, Vector3.zero, new Vector3(2f, 0f, 4f), new Vector3(-2f, 0f, 6f));
			},
				Levels.Root(1, "Zaba", Zaba, AdventureCutsceneMode.Utility, null, Levels.Call(2, Zaba, "Begin", 0)),
				Levels.Root(3, "Lot", Konik, AdventureCutsceneMode.Utility, null, Levels.Call(4, Konik, "PrepareToFly", 1)));
			// Leci must be 1 before cutscene 3 plays. The test then waits for it to drop back to
			// 0.
			AdventureManager.Instance.SetVariable(Leci, 1);
			AdventureScene.Instance.PlayCutscene(1);
			AdventureScene.Instance.PlayCutscene(3);
			// Zaba serves both as the item id and as the variable id that the test polls for the
			// value 12.
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(Zaba) == 12, 600));
			Assert.True(Vector3.Distance(frog.mover.transform.position, new Vector3(0f, 0f, 8f)) < 0.01f);
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(Leci) == 0, 600));
			Assert.True(Vector3.Distance(Levels.Current.Hero.transform.position, new Vector3(-2f, 0f, 6f)) < 0.01f);
			AssertNoExceptions();
		}

		/// <summary>
		/// Expression 2 returns 1 for Mostek = 8 and 0 for Mostek = 7, while expression 3 returns 1
		/// for Mostek = 7. Build runs first so the scene evaluator exists.
		/// </summary>
		[Theory]
		[InlineData(2, Mostek, 8, 1)]
		[InlineData(2, Mostek, 7, 0)]
		[InlineData(3, Mostek, 7, 1)]
		public void The_evaluator_answers_from_the_variables(int expression, int variable, int value, int expected)
		{
			Levels.Load<OgrodScene>(Location.Ogrod, Build);
			AdventureManager.Instance.SetVariable(variable, value);
			Assert.Equal(expected, AdventureScene.Instance.sceneEvaluator.EvaluateExpression(expression));
		}
	}
}
