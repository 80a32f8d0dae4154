/*
 * Poczatek tests assemble, in Build, the manager with its bulbs, clip positions, sparks, fire and
 * matches, then the cage with the girl's model, the fairy, the tutorial finger and the draggable
 * paper clip with four sockets. These parts are cross-linked through the manager, the cage and the
 * scene fields. Load wraps Levels.Load so a test gets the manager back. Rocking adds the cage
 * swipe setup that only the first test needs. Tests then play cutscenes or feed drags made from
 * Camera.main screen points, and check variables, active flags and playing clips.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Violett.Tests
{
	public class PoczatekTests : GameTest
	{
		/// <summary>
		/// Temp and Marker are variables written by Evaluate nodes, so a test can see that a given
		/// cutscene ran.
		/// </summary>
		const int Manager = 201, Spinacz = 203, Cage = 218, Fairy = 219, Temp = 30143, Marker = 30144;
		/// <summary>
		/// SpinaczAt is shared by the clip's six positions, its model, its item and the ghost;
		/// CageAt is the centre of the cage's swipe collider.
		/// </summary>
		static readonly Vector3 SpinaczAt = new Vector3(0f, 1f, 0f), CageAt = new Vector3(0f, 1f, -5f);
		/// <summary>
		/// The four sockets sit on z = 3 at x = -4, -2, 2 and 4; socket 0 is the one at x = -4.
		/// </summary>
		static readonly Vector3[] Sockets = { new Vector3(-4f, 1f, 3f), new Vector3(-2f, 1f, 3f), new Vector3(2f, 1f, 3f), new Vector3(4f, 1f, 3f) };

		// The manager, the cage, the fairy, the tutorial and the paper clip as the Poczatek scene holds them.
		static PoczatekManager Build(Level l)
		{
			PoczatekScene scene = (PoczatekScene)l.Scene;
			// The chained assignment makes scene.manager and m the same component.
			PoczatekManager m = scene.manager = Levels.Part("PoczatekManager", Vector3.zero).AddComponent<PoczatekManager>();
			m.ItemId = Manager;
			m.particle = Levels.Part("Particle", Vector3.zero, "p").AddComponent<ParticleSystem>();
			// There are four bulbs, and each one gets its own Light at the matching index.
			m.zarowka = new GameObject[4];
			m.zarowkaLight = new Light[4];
			for (int i = 0; i < 4; i++)
			{
				m.zarowka[i] = Levels.Part("Zarowka" + i, Vector3.zero, "gaszenie", "zapalanie", "mruganie");
				m.zarowkaLight[i] = m.zarowka[i].AddComponent<Light>();
			}
			// All six clip positions share one point, so moving between them does not shift the
			// model in these tests.
			m.spinaczPosition = new Transform[6];
			for (int i = 0; i < 6; i++) m.spinaczPosition[i] = Levels.Part("SpinaczPosition" + i, SpinaczAt).transform;
			m.spinacz = Levels.Part("SpinaczModel", SpinaczAt, "pozycja_0_1", "pozycja_1_idle", "pozycja_4_idle");
			m.sparks = new GameObject[8];
			for (int i = 0; i < 8; i++) m.sparks[i] = Levels.Part("Spark" + i, Vector3.zero, "iskra");
			m.fire = new[] { Levels.Part("Fire", Vector3.zero, "ogien") };
			m.zapalki = new[] { Levels.Part("Zapalka0", Vector3.zero, "z"), Levels.Part("Zapalka1", Vector3.zero, "z") };
			m.szyna = Levels.Part("Szyna", Vector3.zero);
			m.szyna.AddComponent<OnAnimationEvent>();

			ViolettCage cage = scene.violett = m.violett = Levels.Part("ViolettKlatka", Vector3.zero, "idle", "swipe", "odepchniecie_violett").AddComponent<ViolettCage>();
			cage.ItemId = Cage;
			cage.manager = m;
			cage.violett = Levels.Part("ViolettModel", Vector3.zero, "PlanszaPoczatek-Idle1", "PlanszaPoczatek-Idle2", "PlanszaPoczatek-Idle3", "PlanszaPoczatek-BujanieLewo", "PlanszaPoczatek-BujaniePrawo", "PlanszaPoczatek-ForceMove");
			cage.blink = Levels.Part("Blink", Vector3.zero, "blink");
			cage.headController = Levels.Part("Head", Vector3.zero).AddComponent<NPCHeadController>();
			cage.lookTarget = new GameObject[7];
			for (int i = 0; i < 7; i++) cage.lookTarget[i] = Levels.Part("LookTarget" + i, Vector3.zero);
			FairyCage fairy = scene.fairy = m.fairy = cage.fairy = Levels.Part("FairyKlatka", Vector3.zero).AddComponent<FairyCage>();
			fairy.ItemId = Fairy;
			fairy.fairy = Levels.Part("FairyModel", Vector3.zero, "Idle1", "Idle2", "WyciagnietaReka");
			// The clips are looked up by name on the model's animation, so Idle1 and Idle2 must be
			// among the names passed on the line above.
			fairy.idleClip = new[] { fairy.fairy.animation.GetClip("Idle1"), fairy.fairy.animation.GetClip("Idle2") };

			m.tutorial = Levels.Part("Tutorial", Vector3.zero).AddComponent<Tutorial>();
			m.tutorial.manager = m;
			m.tutorial.finger = Levels.Part("Finger", Vector3.zero, "palec_on", "palec_swipe", "palec_off", "palec_click");
			m.tutorial.finger.AddComponent<AnimationPlayer>();
			// All three finger positions point at the clip model, which is why the first test
			// finds the finger within 1 pixel of SpinaczAt on screen.
			m.tutorial.finger_pos1 = m.tutorial.finger_pos2 = m.tutorial.finger_pos3 = m.spinacz.transform;

			// The collider comes from GetComponent on the created item; Drag is on and InsideDrag
			// is off for it.
			m.spinaczItem = Levels.Item<AdventureItem>(Spinacz, SpinaczAt, new Vector3(1f, 1f, 1f));
			BroadcastCollider collider = m.spinaczItem.GetComponent<BroadcastCollider>();
			collider.Drag = true;
			collider.InsideDrag = false;
			SpinaczDrag drag = Levels.Part("SpinaczDrag", Vector3.zero).AddComponent<SpinaczDrag>();
			drag.broadcastCollider = collider;
			drag.manager = m;
			drag.spinacz = m.spinacz;
			drag.ghost = Levels.Part("Ghost", SpinaczAt, "ghostShow", "ghostHide");
			drag.ghostLookAt = Levels.Part("GhostLookAt", Vector3.zero);
			drag.spinaczLookAt = Levels.Part("SpinaczLookAt", Vector3.zero);
			drag.ghostDefault = Levels.Part("GhostDefault", SpinaczAt).transform;
			drag.spinaczSocket = new Transform[4];
			for (int i = 0; i < 4; i++) drag.spinaczSocket[i] = Levels.Part("Socket" + i, Sockets[i]).transform;
			return m;
		}

		/// <summary>
		/// The manager is captured from the callback, so this returns null if the callback never
		/// ran.
		/// </summary>
		static PoczatekManager Load(params Cut[] cutscenes)
		{
			PoczatekManager manager = null;
			Levels.Load<PoczatekScene>(Location.Poczatek, l => manager = Build(l), cutscenes);
			return manager;
		}

		// The cage rocks on swipes: a collider to swipe it left (CageSwipe 0) or right (1) along the screen, its looping
		// swing, the girl's QTE clip, the camera rig's hand zoom and the fairy's own animation.
		static void Rocking(Level l, PoczatekManager m)
		{
			// A swipe at 45 to 135 degrees sets CageSwipe to 1, and one at 225 to 315 degrees sets
			// it to 0. The first test expects a right drag to leave 1 in variable 30139 and a left
			// drag to leave 0.
			ViolettCage cage = m.violett;
			cage.gestureType = GestureType.Swipe;
			cage.vUp = Vector3.forward;
			cage.vForward = new Vector3(1f, 0f, 1f);
			cage.angleData = new List<AdventureItem.AngleData>
			{
				new AdventureItem.AngleData { variable = "CageSwipe", varValue = 1, minAngle = 45f, maxAngle = 135f },
				new AdventureItem.AngleData { variable = "CageSwipe", varValue = 0, minAngle = 225f, maxAngle = 315f }
			};
			// A 4 by 1 by 4 clickable at CageAt, parented to the cage, gives the swipe something
			// to hit.
			Levels.Clickable("CageCollider", CageAt, new Vector3(4f, 1f, 4f)).transform.parent = cage.transform;
			// Looping the swing keeps CageNormalizedTime cycling; the first test times each swipe
			// against it.
			cage.animation["swipe"].wrapMode = WrapMode.Loop;
			// The QTE clip exists only as a 1 second placeholder, so the test can check that it
			// plays once the hands meet.
			cage.violett.animation.AddClip(AnimationClip.CreatePlaceholder("PlanszaPoczatek-LapanieWrozkiQTE", 1f), "PlanszaPoczatek-LapanieWrozkiQTE");
			Levels.Clips(l.Camera.gameObject);
			Levels.Clips(l.Camera.transform.parent.gameObject, "kamera_zoom_hand");
			Levels.Clips(m.fairy.gameObject);
		}

		static void SwipeCage(bool right)
		{
			// Drags across the cage 3 world units to the right or left of CageAt, converted to
			// screen points.
			Levels.Drag(Camera.main.WorldToScreenPoint(CageAt), Camera.main.WorldToScreenPoint(CageAt + new Vector3(right ? 3f : -3f, 0f, 0f)), 4);
		}

		[Fact]
		public void After_the_intro_the_finger_shows_the_swipe_and_swipes_in_time_rock_the_cage_until_the_hands_meet()
		{
			PoczatekManager manager = null;
			// Cutscene 38 writes expression 5 into 30136, which is the value the swipe loop
			// watches to stop. Cutscene 42 writes 4 into Marker.
			Levels.Load<PoczatekScene>(Location.Poczatek, l => { manager = Build(l); Rocking(l, manager); },
				Levels.Root(30, "Intro", -1, AdventureCutsceneMode.Utility, null, Levels.Call(31, Manager, "IntroWatched", 0)),
				Levels.Root(38, "LapanieWrozki", -1, AdventureCutsceneMode.Utility, null, Levels.Call(39, Cage, "ConnectWithFairy"), Levels.Evaluate(40, 30136, 5)),
				Levels.Root(42, "Telekineza", -1, AdventureCutsceneMode.Utility, null, Levels.Evaluate(43, Marker, 4)));
			ViolettCage cage = manager.violett;
			GameObject finger = manager.tutorial.finger;
			AdventureScene.Instance.PlayCutscene(30);
			EngineHost.Frames(3);
			// the tutorial finger shows the swipe over the clip and holds the cutscenes back until it hides
			Assert.True(finger.activeSelf);
			// While the finger shows, cutscenes are held back. The test then waits up to 300
			// frames for the finger to hide and for them to be allowed again.
			Assert.False(AdventureScene.Instance.AllowCutscene);
			Vector3 screen = AdventureScene.Instance.gameUI.cam.WorldToScreenPoint(finger.transform.position);
			Assert.True(Vector2.Distance(screen, Camera.main.WorldToScreenPoint(SpinaczAt)) < 1f);
			Assert.True(EngineHost.RunUntil(() => !finger.activeSelf, 300));
			Assert.True(AdventureScene.Instance.AllowCutscene);

			// swipes right while the cage swings right and left while it swings left build up the swing
			for (int i = 0; i < 8 && AdventureManager.Instance.GetVariable(30136) == 0; i++)
			{
				// There are at most 8 swipes, alternating: even i swipes right and odd i swipes
				// left. The loop ends early once 30136 turns nonzero.
				bool right = i % 2 == 0;
				// The wait result is ignored. Before a right swipe it waits for normalized time in
				// [0.5, 0.7); before a left swipe it waits for a time below 0.2, for at most 120
				// frames.
				EngineHost.RunUntil(() => right ? cage.CageNormalizedTime >= 0.5f && cage.CageNormalizedTime < 0.7f : cage.CageNormalizedTime < 0.2f, 120);
				SwipeCage(right);
				Assert.Equal(right ? 1 : 0, AdventureManager.Instance.GetVariable(30139));
				// By the third swipe (i = 2), the fairy's hand is expected to be out.
				if (i == 2) Assert.True(cage.fairy.IsHandOn);
				EngineHost.Frames(5);
			}
			Assert.Equal(1, AdventureManager.Instance.GetVariable(30136));
			Assert.True(cage.violett.animation.IsPlaying("PlanszaPoczatek-LapanieWrozkiQTE"));
			Assert.False(cage.fairy.IsHandOn);
			// After the hands meet, the clip item is expected to take swipes.
			Assert.Equal(GestureType.Swipe, manager.spinaczItem.gestureType);
			// with the telekinesis a swipe on the cage plays its own cutscene
			EngineHost.RunUntil(() => AdventureScene.Instance.CanPlayCutscene, 120);
			SwipeCage(true);
			EngineHost.Frames(2);
			Assert.Equal(4, AdventureManager.Instance.GetVariable(Marker));
			AssertNoExceptions();
		}

		[Fact]
		public void Dragging_the_paper_clip_onto_the_first_socket_plays_its_move_and_the_girl_looks_at_it()
		{
			// With the telekinesis, the clip dragged from position 0 to socket 1 plays cutscene 20 (expression 3 = 10).
			PoczatekManager manager = Load(Levels.Root(20, "Spinacz_0_1", -1, AdventureCutsceneMode.Utility, null, Levels.Evaluate(21, Temp, 3)));
			// Setting 30136 to 1 directly skips the rocking sequence.
			AdventureManager.Instance.SetVariable(30136, 1);
			// the drag moves the ghost against the pointer: the pointer goes to the clip's mirror of the socket
			Levels.Drag(Camera.main.WorldToScreenPoint(SpinaczAt), Camera.main.WorldToScreenPoint(SpinaczAt * 2f - Sockets[0]));
			EngineHost.Frames(5);
			Assert.Equal(10, AdventureManager.Instance.GetVariable(Temp));
			// The LookAt enum value, cast to int, indexes the cage's seven look targets.
			Assert.Equal(manager.violett.lookTarget[(int)ViolettCage.LookAt.Spinacz].transform, manager.violett.headController.TargetTransform);
			Assert.True(manager.violett.violett.animation.IsPlaying("PlanszaPoczatek-ForceMove"));
			AssertNoExceptions();
		}

		[Fact]
		public void The_switch_with_the_clip_on_the_last_socket_sets_the_fire_and_plays_the_burning()
		{
			PoczatekManager manager = Load(
				Levels.Root(50, "Pstryczek", -1, AdventureCutsceneMode.Utility, null, Levels.Call(51, Manager, "SpinaczOnPosition", 4), Levels.Call(52, Manager, "SwitchChange")),
				Levels.Root(41, "Burn", -1, AdventureCutsceneMode.Utility, null, Levels.Evaluate(42, Marker, 5)));
			// The preset variables put the clip on position 4 before cutscene 50 calls
			// SpinaczOnPosition 4 and then SwitchChange.
			AdventureManager.Instance.SetVariable(30137, 4);
			AdventureManager.Instance.SetVariable(220, 10);
			AdventureScene.Instance.PlayCutscene(50);
			// 30138 turning 1 within 120 frames marks the fire as set. Spark index 7 is the last
			// of the eight.
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(30138) == 1, 120));
			Assert.True(manager.fire[0].activeSelf);
			Assert.True(manager.sparks[7].activeSelf);
			EngineHost.Frames(3);
			// The Burn cutscene's expression 5 is expected to leave 1 in Marker.
			Assert.Equal(1, AdventureManager.Instance.GetVariable(Marker));
			AssertNoExceptions();
		}

		/// <summary>
		/// Expression 0 returns 1 when 202 = 1 and 0 when 202 = 4. Expression 53 returns 1 when 220
		/// = 11. Expression 33 returns 1 when 30137 = -1 and 0 when 30137 = 2.
		/// </summary>
		[Theory]
		[InlineData(0, 202, 1, 1)]
		[InlineData(0, 202, 4, 0)]
		[InlineData(53, 220, 11, 1)]
		[InlineData(33, 30137, -1, 1)]
		[InlineData(33, 30137, 2, 0)]
		public void The_evaluator_answers_from_the_variables(int expression, int variable, int value, int expected)
		{
			// No build callback is passed; the evaluator is created for the location instead of
			// being taken from the scene.
			Levels.Load<PoczatekScene>(Location.Poczatek);
			AdventureManager.Instance.SetVariable(variable, value);
			Assert.Equal(expected, BaseSceneEvaluator.CreateEvaluator(Location.Poczatek).EvaluateExpression(expression));
			AssertNoExceptions();
		}
	}
}
