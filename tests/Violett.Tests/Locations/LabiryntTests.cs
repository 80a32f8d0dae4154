/*
 * Tests for the maze location. Build names navmesh layers 1 to 11, binds one door item to each of
 * two walk meshes' door lists, and gives walk mesh 1 a stairs collider as its property. It also
 * puts walls under a Labirynt_Calosc root, where the tests find them by path, and adds a Kartka
 * item whose renderer starts hidden. Door cutscenes call PrepareForWalkMesh and a door action on
 * the scene. The tests check the walk mesh variable, the door colliders, the hero agent's walkable
 * mask and the wall renderers, including across a save and restore of the scene.
 */
using UnityEngine;
using Xunit;

namespace Violett.Tests
{
	public class LabiryntTests : GameTest
	{
		const int DoorA0 = 601, DoorA1 = 602, Kartka = 641;

		/// <summary>
		/// Parents the wall under the group, so GameObject.Find with "/Labirynt_Calosc/name" can
		/// reach it. visible only sets the renderer's starting state.
		/// </summary>
		static Renderer Wall(Transform group, string name, bool visible)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = group;
			Renderer renderer = go.AddComponent<MeshRenderer>();
			renderer.enabled = visible;
			return renderer;
		}

		// The maze's walk meshes with their doors, properties and walk layers, and the walls that the doors show and hide.
		static void Build(Level l)
		{
			LabiryntScene scene = (LabiryntScene)l.Scene;
			scene.Violett = l.Controller;
			// Layers are named Layer1 to Layer11, so the door test can turn names back into layer
			// indexes when checking the mask.
			for (int i = 1; i <= 11; i++) NavMesh.SetLayerName(i, "Layer" + i);
			scene.Walkmesh0DoorList = new AdventureItem[] { Levels.Item<AdventureItem>(DoorA0, new Vector3(-5f, 0.5f, 5f), Vector3.one) };
			scene.Walkmesh1DoorList = new AdventureItem[] { Levels.Item<AdventureItem>(DoorA1, new Vector3(5f, 0.5f, 5f), Vector3.one) };
			GameObject stairs = Levels.Part("Schodki", new Vector3(0f, 0.5f, 5f));
			scene.Walkmesh1Properties = new Collider[] { stairs.AddComponent<BoxCollider>() };
			Transform group = new GameObject("Labirynt_Calosc").transform;
			Wall(group, "Mur_5", false);
			// Plane040b starts enabled here, yet the door test expects it disabled right after
			// loading.
			scene.WalkmeshesForHide = new[] { Wall(group, "Plane040b", true) };
			GameObject kartka = new GameObject("Kartka");
			kartka.transform.position = new Vector3(0f, 0.5f, -5f);
			kartka.AddComponent<BoxCollider>();
			kartka.AddComponent<BroadcastCollider>();
			// Kartka's renderer starts disabled. The door test expects it enabled once the door
			// cutscene has run with the Kartka variable set to 10.
			kartka.AddComponent<MeshRenderer>().enabled = false;
			kartka.AddComponent<AdventureItem>().ItemId = Kartka;
		}

		[Fact]
		public void Going_through_a_door_enables_the_next_walk_mesh_and_shows_and_hides_the_walls()
		{
			Level level = Levels.Load<LabiryntScene>(Location.Labirynt, Build,
				Levels.Root(80, "DoorA1", -1, AdventureCutsceneMode.Utility, null,
					Levels.Call(81, -2, "PrepareForWalkMesh", 1), Levels.Call(82, -2, "DoorInstantActions", 0, "A1")));
			LabiryntScene scene = (LabiryntScene)level.Scene;
			Assert.False(GameObject.Find("/Labirynt_Calosc/Plane040b").renderer.enabled);
			// Turning Plane040b back on makes the later check that it is off depend on the door
			// cutscene rather than on the load.
			GameObject.Find("/Labirynt_Calosc/Plane040b").renderer.enabled = true;
			AdventureManager.Instance.SetVariable(Kartka, 10);
			AdventureScene.Instance.PlayCutscene(80);
			EngineHost.Frames(3);

			Assert.Equal(1, AdventureManager.Instance.GetVariable(AdventureVariable.WALKMESH_NUMBER));
			Assert.False(scene.Walkmesh0DoorList[0].collider.enabled);
			Assert.True(scene.Walkmesh1DoorList[0].collider.enabled);
			Assert.True(scene.Walkmesh1Properties[0].enabled);
			// After switching to walk mesh 1, the Layer2 bit must be set in the agent's mask and
			// the Layer1 bit cleared.
			int mask = level.Hero.GetComponent<NavMeshAgent>().walkableMask;
			Assert.True((mask & (1 << NavMesh.GetNavMeshLayerFromName("Layer2"))) != 0);
			Assert.True((mask & (1 << NavMesh.GetNavMeshLayerFromName("Layer1"))) == 0);
			Assert.True(GameObject.Find("/Labirynt_Calosc/Mur_5").renderer.enabled);
			Assert.False(GameObject.Find("/Labirynt_Calosc/Plane040b").renderer.enabled);
			Assert.True(GameObject.Find("/Kartka").renderer.enabled);
			AssertNoExceptions();
		}

		[Fact]
		public void The_walk_mesh_and_the_walls_are_saved_with_the_scene_and_restored()
		{
			Levels.Load<LabiryntScene>(Location.Labirynt, Build, Levels.Root(80, "DoorA0", -1, AdventureCutsceneMode.Utility, null, Levels.Call(81, -2, "PrepareForWalkMesh", 1), Levels.Call(82, -2, "DoorDelayedActions", 0, "A0")));
			AdventureScene.Instance.PlayCutscene(80);
			EngineHost.Frames(3);
			// The scene is written to memory, Plane040b is switched off, and the saved bytes are
			// read back. Seeing it enabled again shows its renderer state travels in the saved
			// data.
			System.IO.MemoryStream stream = new System.IO.MemoryStream();
			AdventureScene.Instance.Write(new GameBinaryWriter(stream));
			GameObject.Find("/Labirynt_Calosc/Plane040b").renderer.enabled = false;
			AdventureScene.Instance.Read(new GameBinaryReader(new System.IO.MemoryStream(stream.ToArray())));
			Assert.True(GameObject.Find("/Labirynt_Calosc/Plane040b").renderer.enabled);
			AssertNoExceptions();
		}

		[Theory]
		[InlineData(11, Kartka, 10, 1)]
		[InlineData(11, Kartka, 0, 0)]
		[InlineData(2, 30001, 3, 1)]
		[InlineData(12, 30160, 1, 0)]
		public void The_evaluator_answers_from_the_variables(int expression, int variable, int value, int expected)
		{
			// This test loads without Build, because the evaluator only needs the variables.
			Levels.Load<LabiryntScene>(Location.Labirynt);
			AdventureManager.Instance.SetVariable(variable, value);
			Assert.Equal(expected, BaseSceneEvaluator.CreateEvaluator(Location.Labirynt).EvaluateExpression(expression));
			AssertNoExceptions();
		}
	}
}
