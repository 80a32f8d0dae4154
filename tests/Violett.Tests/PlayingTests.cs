/*
 * Tests general play in the Poczatek location without a location builder. The tests cover item
 * clicks gated by the evaluator, walking by clicks across navmesh and walk layers, an item's
 * scripted walk past door receivers to a path trigger, ladder climbing, and one root cutscene for
 * each node type. Each test loads the level with a lambda that adds only what it needs. Cutscenes
 * are built from Levels.Root, Levels.Node and Levels.Group, with their payloads written field by
 * field through GameBinaryWriter; Sync and Set build the parts that repeat. The tests then wait
 * with EngineHost.RunUntil.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Violett.Tests
{
	public class PlayingTests : GameTest
	{
		const int Spinacz = 203, Kartka = 202, Temp1 = 30143;

		// Spinacz's OnClick: requires PoczatekEvaluator expression 0 (Kartka == 1), sets Temp1 to expression 3 (10).
		static readonly Cut SpinaczClick = Levels.Root(1, "Spinacz_Click", Spinacz, AdventureCutsceneMode.OnClick, new[] { Levels.Requires(2, 0) },
			Levels.Node(CutsceneType.Evaluate, 3, 0, w => { w.Write(Temp1); w.Write(3); }));

		/// <summary>
		/// The item is captured from inside the builder lambda and returned after the load. It sits
		/// at (5, 1, 5) with size 2, so a click at (5, 2, 5) hits it.
		/// </summary>
		static AdventureItem LoadWithSpinacz()
		{
			AdventureItem item = null;
			Levels.Load<PoczatekScene>(Location.Poczatek, l => item = Levels.Item<AdventureItem>(Spinacz, new Vector3(5f, 1f, 5f), new Vector3(2f, 2f, 2f)), SpinaczClick);
			return item;
		}

		[Theory]
		[InlineData(1, 10, false)]
		[InlineData(0, 0, true)]
		public void Clicking_an_item_plays_its_cutscene_when_the_evaluator_accepts_it_else_the_hero_says_no(int kartka, int temp, bool nono)
		{
			LoadWithSpinacz();
			// With Kartka at 1 the requirement passes and Temp1 becomes 10. With 0 the cutscene is
			// refused, Temp1 stays 0 and the hero's no-no cutscene plays instead; the test then
			// waits for it to end.
			AdventureManager.Instance.SetVariable(Kartka, kartka);
			Levels.ClickWorld(new Vector3(5f, 2f, 5f));
			Assert.Equal(temp, AdventureManager.Instance.GetVariable(Temp1));
			Assert.Equal(nono, AdventureScene.Instance.IsPlayingNoNoCutscene);
			if (nono) Assert.True(EngineHost.RunUntil(() => !AdventureScene.Instance.IsPlayingNoNoCutscene, 300));
			AssertNoExceptions();
		}
	

		[Fact]
		public void Clicking_the_walk_surface_walks_the_hero_there_through_an_area_trigger()
		{
			AreaDetector area = null;
			Level level = Levels.Load<PoczatekScene>(Location.Poczatek, l =>
			{
				// Tag, capsule and kinematic Rigidbody give the hero what Unity needs to report
				// trigger contacts with the area's box.
				l.Hero.tag = "Player";
				l.Hero.gameObject.AddComponent<CapsuleCollider>();
				l.Hero.gameObject.AddComponent<Rigidbody>().isKinematic = true;
				GameObject go = new GameObject("Area");
				go.transform.position = new Vector3(-4f, 0f, 0f);
				BoxCollider box = go.AddComponent<BoxCollider>();
				// The box spans x from -4.5 to -3.5 and z from -10 to 10, across the path to the
				// click at x = -8.
				box.size = new Vector3(1f, 4f, 20f);
				box.isTrigger = true;
				area = go.AddComponent<AreaDetector>();
				area.onEnter = new AreaTrigger { tag = "Player", variableId = Temp1, value = 7 };
				// The area only sets Temp1 to 7 on entry.
				area.onlySetVariable = true;
			});
			// Layer 2 is Unity's Ignore Raycast layer, so the click ray passes through the box and
			// reaches the floor.
			area.gameObject.layer = 2;
			Levels.ClickWorld(new Vector3(-8f, 0f, 0f));
			// The click starts the navmesh walk in the same frame.
			Assert.Equal(NPCController.State.NavmeshWalk, level.Controller.state);
			Assert.True(EngineHost.RunUntil(() => level.Controller.state == NPCController.State.Idle, 600));
			// The hero must stop within half a unit of x = -8 and must have crossed the area on
			// the way.
			Assert.InRange(level.Hero.transform.position.x, -8.5f, -7.5f);
			Assert.Equal(7, AdventureManager.Instance.GetVariable(Temp1));
			AssertNoExceptions();
		}

		// A ledge on navigation layer 3 ("Ledge", x 10..14) joins the floor (layer 0); the hero walks layer 0 only until a
		// WalkLayer cutscene enables the ledge; a click on it beyond the hero's reach of the floor leaves him where he is.
		// The hero keeps the mask of the layer he stands on in ViolettLayer.
		[Theory]
		[InlineData(true, 12f, 12f, 8)]
		[InlineData(false, 12f, 0f, 1)]
		[InlineData(false, 10.6f, 10f, 1)]
		public void Clicking_another_walk_layer_walks_the_hero_there_only_when_a_WalkLayer_cutscene_enabled_it(bool active, float clickX, float x, int layerValue)
		{
			Level level = Levels.Load<PoczatekScene>(Location.Poczatek, l =>
			{
				l.Hero.layerVariableName = "ViolettLayer";
				NavMesh.SetLayerName(3, "Ledge");
				// The ledge is centred at x = 12 and is 4 wide, which gives the x range 10 to 14
				// on navigation layer 3.
				Levels.WalkArea("Ledge", new Vector3(12f, 0f, 0f), new Vector3(4f, 0f, 4f), 3);
			},
				Levels.Root(10, "Layer", -1, AdventureCutsceneMode.Utility, null, Levels.Node(CutsceneType.WalkLayer, 11, 0, w => { w.Write(Levels.HeroId); w.Write("Ledge"); w.Write(active); })));
			RootCutscene root = AdventureScene.Instance.PlayCutscene(10);
			Assert.True(EngineHost.RunUntil(() => !root.IsPlaying, 60));
			Levels.ClickWorld(new Vector3(clickX, 0f, 0f));
			Assert.True(EngineHost.RunUntil(() => level.Controller.state == NPCController.State.Idle, 900));
			// With the ledge enabled, a click at 12 takes the hero there. With it disabled, the
			// click at 12 leaves the hero at 0, while the click at 10.6 is expected to end near x
			// = 10.
			Assert.InRange(level.Hero.transform.position.x, x - 0.5f, x + 0.5f);
			// The values are masks: layer 3 gives 1 << 3 = 8, and layer 0 gives 1.
			Assert.Equal(layerValue, level.Hero.LayerVariableValue);
			AssertNoExceptions();
		}

		// Spinacz's OnClick walks the hero along the path WalkTarget towards x = -8, through a door (its receivers at x = -2
		// then -3 set PoczatekTempVariable_03), to the path's navmesh trigger at x = -5 that stops him; then sets Marker.
		[Fact]
		public void An_items_walk_passes_a_door_and_stops_at_its_paths_navmesh_trigger()
		{
			Level level = Levels.Load<PoczatekScene>(Location.Poczatek, l =>
			{
				l.Hero.tag = "Player";
				l.Hero.gameObject.AddComponent<CapsuleCollider>();
				l.Hero.gameObject.AddComponent<Rigidbody>().isKinematic = true;
				Levels.Item<AdventureItem>(Spinacz, new Vector3(5f, 1f, 5f), new Vector3(2f, 2f, 2f));
				ViolettNavmeshPath path = Levels.Part("WalkTarget", Vector3.zero).AddComponent<ViolettNavmeshPath>();
				path.nodes.Add(Levels.Part("Node", new Vector3(-8f, 0f, 0f)));
				// The stop trigger is 1 unit wide at x = -5, short of the path's node at -8.
				path.triggers = new[] { Levels.Trigger<ViolettNavmeshTrigger>("Stop", new Vector3(-5f, 0f, 0f), new Vector3(1f, 4f, 20f)) };
				Door door = Levels.Part("Door", Vector3.zero).AddComponent<Door>();
				// Two receivers, 0.5 wide, at x = -2 and -3, both linked back to the same door.
				door.receivers = new[] { -2f, -3f }.Select(dx => Levels.Trigger<DoorTriggerReceiver>("Receiver", new Vector3(dx, 0f, 0f), new Vector3(0.5f, 4f, 20f))).ToArray();
				foreach (DoorTriggerReceiver r in door.receivers) r.door = door;
				// The Player tag entering the receivers sets PoczatekTempVariable_03 to 5.
				door.triggers = new[] { new TriggerList { tag = "Player", entities = door.receivers, ItemName = "PoczatekTempVariable_03", value = 5, mode = AdventureCutsceneMode.OnEnterArea } };
			},
				Levels.Root(1, "Spinacz_Click", Spinacz, AdventureCutsceneMode.OnClick, null,
					Levels.Node(CutsceneType.Walk, 2, CutsceneFlags.Blocker, w => { Sync(w); w.Write(Levels.HeroId); w.Write((byte)0); w.Write(0.1f); w.Write(0.1f); w.Write("WalkTarget"); w.Write(""); w.Write(false); }),
					Set(3, Marker, 5)));
			Levels.ClickWorld(new Vector3(5f, 2f, 5f));
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(Marker) == 1, 900));
			// The hero is expected to stop between -5.5 and -3.5, near the trigger, far from the
			// node at -8.
			Assert.InRange(level.Hero.transform.position.x, -5.5f, -3.5f);
			Assert.Equal(5, AdventureManager.Instance.GetVariable("PoczatekTempVariable_03"));
			AssertNoExceptions();
		}

		// A ladder leaning towards +z, with something to pick at its top: the hero walks to it, climbs up along it, picks,
		// climbs down and steps off; on the second climb she leans with the ladder as she picks, as on the first.
		[Fact]
		public void The_hero_climbs_a_leaning_ladder_along_it_picks_at_its_top_and_steps_off()
		{
			Ladder ladder = null;
			Level level = Levels.Load<PoczatekScene>(Location.Poczatek, l =>
			{
				ladder = Levels.Part("Drabina", Vector3.zero).AddComponent<Ladder>();
				ladder.gameObject.AddComponent<ViolettNavmeshPath>().nodes.Add(Levels.Part("Node", new Vector3(0f, 0f, 4f)));
				ladder.NoOffMeshLink = ladder.align = ladder.pickAtTop = true;
				ladder.entry = Levels.Part("Entry", new Vector3(0f, 0f, 4f)).transform;
				// Entry is at z 4, bottom at z 5, top at (0, 3, 6) and exit at (0, 3, 7). From
				// bottom to top the ladder rises along (0, 3, 1).
				ladder.exit = Levels.Part("Exit", new Vector3(0f, 3f, 7f)).transform;
				ladder.bottom = Levels.Part("Bottom", new Vector3(0f, 0f, 5f)).transform;
				ladder.top = Levels.Part("Top", new Vector3(0f, 3f, 6f)).transform;
			});
			// The climb runs twice to check that the second climb leans like the first.
			for (int climb = 0; climb < 2; climb++)
			{
				Assert.True(level.Controller.SetPath(ladder.gameObject, null, 0.1f, 0.1f));
				Assert.True(EngineHost.RunUntil(() => level.Controller.ladderState == NPCController.LadderState.Pick, 300));
				// While picking, the hero's up axis must lie within 3 degrees of the ladder's
				// direction (0, 3, 1).
				Assert.InRange(Vector3.Angle(level.Hero.transform.up, new Vector3(0f, 3f, 1f)), 0f, 3f);
				Assert.True(EngineHost.RunUntil(() => level.Controller.state == NPCController.State.Idle, 300));
				// After stepping off, the hero must stand between z 3.8 and 4.4, back near the
				// entry at z 4.
				Assert.InRange(level.Hero.transform.position.z, 3.8f, 4.4f);
			}
			AssertNoExceptions();
		}

		const int Marker = 30144;
		/// <summary>
		/// Writes the four -1 values that open the payload of each blocker node built here, namely
		/// the wait and walk nodes.
		/// </summary>
		static void Sync(GameBinaryWriter w) { w.Write(-1); w.Write(-1); w.Write(-1); w.Write(-1); }
		/// <summary>
		/// Builds an Evaluate node that writes the variable id, then the expression id whose result
		/// is stored. Expression 3 gives 10 and expression 5 gives 1, as the tests expect.
		/// </summary>
		static Cut Set(int id, int variable, int expression) { return Levels.Node(CutsceneType.Evaluate, id, 0, w => { w.Write(variable); w.Write(expression); }); }

		// Each root plays the cutscene under test, then sets Marker to 1 (expression 5) as it finishes.
		public static TheoryData<string, Cut> Cutscenes = new TheoryData<string, Cut>
		{
			{ "evaluate", Set(11, Temp1, 3) },
			{ "wait", Levels.Node(CutsceneType.WaitForSeconds, 11, CutsceneFlags.Blocker, w => { Sync(w); w.Write(1f); }) },
			{ "animation", Levels.Node(CutsceneType.AvatarAnimation, 11, CutsceneFlags.Blocker, w => { w.Write(Levels.HeroId); w.Write(NPCClip.Violett_Yupi); }) },
			{ "group", Levels.Group(11, CutsceneFlags.Blocker, new[] { Levels.Requires(12, 5) }, Set(13, Temp1, 3)) },
			{ "else", Levels.Group(11, 0, null, Levels.Group(12, 0, new[] { Levels.Requires(13, 0) }, Set(14, Temp1, 3)), Levels.Group(15, CutsceneFlags.ElseCutscene, null, Set(16, Temp1, 4))) },
			{ "walk", Levels.Node(CutsceneType.Walk, 11, CutsceneFlags.Blocker, w => { Sync(w); w.Write(Levels.HeroId); w.Write((byte)0); w.Write(0.1f); w.Write(0.1f); w.Write("WalkTarget"); w.Write(""); w.Write(false); }) },
			{ "camera", Levels.Node(CutsceneType.SetCameraOrthoSize, 11, 0, w => { w.Write(8f); w.Write(true); }) },
			{ "invoke", Levels.Node(CutsceneType.Invoke, 11, 0, w => { w.Write(-1); w.Write(0); w.Write(0); w.Write(""); }) },
			{ "save", Levels.Node(CutsceneType.Save, 11, 0, w => w.Write(3)) },
		};

		[Theory]
		[MemberData(nameof(Cutscenes))]
		public void A_cutscene_of_each_type_does_its_effect_and_its_root_finishes(string type, Cut cut)
		{
			Levels.Load<PoczatekScene>(Location.Poczatek, l =>
			{
				// The node at (6, 0, -6) is the only point of the WalkTarget path, which the
				// "walk" row walks to.
				GameObject node = new GameObject("Node");
				node.transform.position = new Vector3(6f, 0f, -6f);
				new GameObject("WalkTarget").AddComponent<ViolettNavmeshPath>().nodes.Add(node);
			},
				Levels.Root(10, "Test", -1, AdventureCutsceneMode.Utility, new[] { Levels.Requires(9, 5) }, cut, Set(20, Marker, 5)));
			// The start time is taken before playing, so the wait and animation rows can check
			// that at least one second passed.
			float start = Time.time;
			RootCutscene root = AdventureScene.Instance.PlayCutscene(10);
			Assert.True(EngineHost.RunUntil(() => !root.IsPlaying, 900));
			Assert.Equal(1, AdventureManager.Instance.GetVariable(Marker));
			Level l = Levels.Current;
			// The invoke row has no check beyond Marker. The save row expects a save file for slot
			// 3, the slot its node wrote.
			switch (type)
			{
				case "evaluate": case "group": Assert.Equal(10, AdventureManager.Instance.GetVariable(Temp1)); break;
				case "else": Assert.Equal(4, AdventureManager.Instance.GetVariable(Temp1)); break;
				case "wait": Assert.True(Time.time - start >= 1f); break;
				case "animation": Assert.True(Time.time - start >= 1f); break;
				case "walk": Assert.True(Vector3.Distance(l.Hero.transform.position, new Vector3(6f, 0f, -6f)) < 0.5f); break;
				case "camera": Assert.Equal(8f, l.Camera.orthographicSize); break;
				case "save": Assert.True(System.IO.File.Exists(Platform.Current.GetSaveGameFilePath(3, false))); break;
			}
			AssertNoExceptions();
		}
	}
}
