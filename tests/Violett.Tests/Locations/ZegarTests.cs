/*
 * Tests the Zegar location. Build creates the three locking ants, the cuckoo, the footbridge and
 * the cones. BuildClock runs Build and then adds the clock room: the clock and its wheel, the
 * worm, the working ant with its stalks, and an orthographic camera that faces the clock. Tests
 * pick one of these builders, sometimes setting variables inside the builder lambda before the
 * scene starts. They then drive the mouse, SendMessage calls or cutscenes, and wait with
 * EngineHost.RunUntil on AdventureManager variables or component states.
 */
using UnityEngine;
using Xunit;

namespace Violett.Tests
{
	public class ZegarTests : GameTest
	{
		/// <summary>
		/// The locking ant test reads the first ant's state from the low byte of AntsState. Marker
		/// is set by the cutscene in the worm test.
		/// </summary>
		const int AntsState = 30268, Marker = 30144;
		/// <summary>
		/// Six clips shared by every ant's mesh handler, locking and working alike.
		/// </summary>
		static readonly string[] MeshClips = { "Walk", "WalkZIgla", "WalkZKorkiem", "Idle", "Annoyed", "Obrot" };

		/// <summary>
		/// Creates a part that carries the given clips, adds a handler of type T, and points the
		/// handler's HandledAnimation at that part's own Animation, so the handler plays exactly
		/// these clips.
		/// </summary>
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
			// The footbridge has a single clip named Kladka.
			scene.Footbridge = Levels.Part("Kladka", Vector3.zero, "Kladka").animation;
			scene.Footbridge.gameObject.AddComponent<FootbridgeAnimation>();
			// The cone clips take their names from ZegarScene's constants, so they match the names
			// the scene uses.
			scene.LeftCone = Levels.Part("LeftCone", Vector3.zero, ZegarScene.LEFT_CONE_RELEASE, ZegarScene.LEFT_CONE_MOVE).AddComponent<ConeAnimations>();
			scene.RightCone = Levels.Part("RightCone", Vector3.zero, ZegarScene.RIGHT_CONE_RELEASE, ZegarScene.RIGHT_CONE_MOVE).AddComponent<ConeAnimations>();
			CuckooNPC cuckoo = scene.Cuckoo = Levels.Item<CuckooNPC>(1637, new Vector3(8f, 1f, 8f), Vector3.one);
			cuckoo.Parent = scene;
			cuckoo.WormAtBeak = Levels.Part("WormAtBeak", Vector3.zero);
			// Eight cuckoo flight clips on one handler object.
			cuckoo.CuckooAnimation = Handler<CuckooAnimation>("CuckooAnimation", Vector3.zero, "z_1_plan_do_dol", "z_dol_do_gniazda", "z_dol_do_violett", "z_dol_na_1_plan",
				"z_gniazda_do_dol", "z_gniazda_na_1_plan", "z_violett_do_dol", "z_zegara_na_dol");
			cuckoo.CuckooAnimator = Levels.Part("CuckooAnimator", Vector3.zero).AddComponent<CuckooAnimator>();
			// An Animator is added beside the CuckooAnimator on the same object.
			cuckoo.CuckooAnimator.gameObject.AddComponent<Animator>();
			scene.LockingAnts = new LockingAntNPC[3];
			for (int i = 0; i < 3; i++)
			{
				// The ants stand at x = -6, 0 and 6 with z = -4. The first sits at (-6, 1, -4),
				// the point the locking ant test clicks.
				Vector3 at = new Vector3(-6f + 6f * i, 1f, -4f);
				// The ant ids run 1610 to 1612, each with a 2 by 2 footprint.
				LockingAntNPC ant = scene.LockingAnts[i] = Levels.Item<LockingAntNPC>(1610 + i, at, new Vector3(2f, 1f, 2f));
				ant.AntIndex = i;
				ant.Scene = scene;
				ant.CorkAtAnt = Levels.Part("Cork" + i, at);
				ant.StalkAtAnt = Levels.Part("Stalk" + i, at);
				ant.WalkSound = Levels.Sound("AntWalk" + i, 1f);
				ant.MeshAnimations = Handler<AntMeshAnimations>("AntMesh" + i, at, MeshClips);
				ant.MeshAnimations.Parent = ant;
				// For i = 0 the prefix is "Ant1_do_", which gives the clips Ant1_do_1 to
				// Ant1_do_3. For i = 2 it gives Ant3_do_1 to Ant3_do_3.
				string n = "Ant" + (i + 1) + "_do_";
				ant.PositionAnimations = Handler<LockingAntPositionAnimations>("AntPosition" + i, at, n + 1, n + 2, n + 3);
				ant.PositionAnimations.Parent = ant;
			}
		}

		/// <summary>
		/// The clock room lies 100 units above the origin, away from the rest of the scene.
		/// </summary>
		static readonly Vector3 ClockAt = new Vector3(0f, 100f, 0f);

		// The clock room as the scene holds it: the clock with its door, wheel, pendulum and sounds, the cones given their
		// render queues, and a camera that sees the clock face-on (screen up = world +y).
		static void BuildClock(Level l)
		{
			// Build runs first, because the clock is wired to the cuckoo and cones that Build
			// creates.
			Build(l);
			ZegarScene scene = (ZegarScene)l.Scene;
			// The camera sits 10 units in front of the clock. With orthographic size 5 it shows 10
			// world units from bottom to top.
			Camera cam = Levels.Part("ClockCamera", ClockAt + new Vector3(0f, 0f, -10f)).AddComponent<Camera>();
			cam.orthographic = true;
			cam.orthographicSize = 5f;
			CameraData[] data = scene.playingCameraData;
			// The new camera goes to index 0, which the wheel test reads. The scene's first two
			// camera entries move to 1 and 2, and any after them are dropped. Layer mask -1 covers
			// every layer.
			scene.playingCameraData = new[] { new CameraData { camera = cam, layerData = new[] { new LayerData { layerMask = -1 } } }, data[0], data[1] };
			foreach (ConeAnimations cone in new[] { scene.LeftCone, scene.RightCone })
				cone.LeftCone = cone.RightCone = cone.gameObject.AddComponent<MaterialRenderQueue>();
			scene.LeftConeReleaseSound = Levels.Sound("LeftConeRelease", 1f);
			scene.RightConeReleaseSound = Levels.Sound("RightConeRelease", 1f);
			// The clock body is 5 units behind the room's centre, with id 1635.
			Clock clock = scene.Zegar = Levels.Item<Clock>(1635, ClockAt + new Vector3(0f, 0f, 5f), Vector3.one);
			clock.Scene = scene;
			clock.Cuckoo = scene.Cuckoo;
			clock.m_LeftCone = scene.LeftCone;
			clock.m_RightCone = scene.RightCone;
			clock.Door = Levels.Part("Door", ClockAt, "OtwieranieDzwi");
			clock.Door.AddComponent<DoorAnimations>();
			clock.Pendulum = Handler<WahadloAnimation>("Pendulum", ClockAt, "Wachadlo");
			clock.TickingSound = Levels.Sound("Ticking", 100f);
			clock.TimeSetSound = Levels.Sound("TimeSet", 100f);
			// The wheel has a 6 by 6 footprint at the room's centre, so a press 2 units from the
			// centre lands on it.
			ClockWheel wheel = clock.Wheel = Levels.Item<ClockWheel>(1636, ClockAt, new Vector3(6f, 6f, 1f));
			wheel.GetComponent<BroadcastCollider>().Drag = true;
			wheel.MinutesPointer = Levels.Part("MinutesPointer", ClockAt);
			wheel.HoursPointer = Levels.Part("HoursPointer", ClockAt);
			wheel.WheelSettingSound = Levels.Sound("WheelSetting", 1f);

			WormNPC worm = scene.Worm = Levels.Item<WormNPC>(1601, new Vector3(8f, 1f, 0f), Vector3.one);
			Levels.Clips(worm.gameObject, "Show", "Idle", "Hide");
			worm.Scene = scene;
			worm.Cuckoo = scene.Cuckoo;
			worm.Worm = Levels.Part("WormBody", worm.transform.position);
			worm.Holes = new GameObject[4];
			// Hole i sits at x = 4 + i, z = -8. The worm tests expect the worm's local position to
			// equal that of hole RobakDziura - 1.
			for (int i = 0; i < 4; i++) worm.Holes[i] = Levels.Part("Hole" + i, new Vector3(4f + i, 0f, -8f));

			// the working ant: its walk paths move the object that holds its trigger; the stalks lie on the ground
			WorkingAntNPC ant = scene.WorkingAnt = Levels.Item<WorkingAntNPC>(1609, WorkerAt, Vector3.one);
			ant.Scene = scene;
			ant.Zegar = clock;
			ant.CorkAtAnt = Levels.Part("WorkerCork", WorkerAt);
			ant.StalkAtAnt = Levels.Part("WorkerStalk", WorkerAt);
			ant.CorkAtBranch = Levels.Part("CorkAtBranch", Vector3.zero);
			ant.CorkAtHole = Levels.Part("CorkAtHole", Vector3.zero);
			ant.CorkAtHoleCollider = Levels.Part("CorkAtHoleCollider", Vector3.zero);
			ant.RotationLayer = Levels.Part("WorkerRotation", WorkerAt);
			ant.TuptSound = Levels.Sound("Tupt", 100f);
			ant.QuarrelSound = Levels.Sound("Quarrel", 1f);
			ant.MeshAnimations = Handler<AntMeshAnimations>("WorkerMesh", WorkerAt, MeshClips);
			ant.MeshAnimations.Parent = ant;
			ant.PositionAnimations = Handler<WorkingAntPositionAnimations>("WorkerPosition", WorkerAt, "scierzka_0_1", "scierzka_1_2", "scierzka_2_3",
				"scierzka_3_6", "scierzka_3_7", "scierzka_4_1", "scierzka_4_2", "scierzka_6_5", "scierzka_6_8", "scierzka_7_4", "scierzka_7_6");
			ant.PositionAnimations.Parent = ant;
			GameObject trigger = Levels.Part("WorkerTrigger", WorkerAt);
			// The trigger is a child of the position animation object, so moving that object moves
			// the trigger too. The stalk test uses this.
			trigger.transform.parent = ant.PositionAnimations.transform;
			trigger.AddComponent<BoxCollider>().isTrigger = true;
			// Unity reports trigger contacts only when one side has a Rigidbody. A kinematic one
			// lets the trigger meet the stalks' BoxColliders without physics moving it.
			trigger.AddComponent<Rigidbody>().isKinematic = true;
			trigger.AddComponent<WorkingAntCollision>().WorkingAnt = ant;
			ant.StalksAtScene = new GameObject[4];
			for (int i = 0; i < 4; i++)
			{
				// The names come from ZegarScene.STALK_COLLIDER_0, with every "1" in it replaced
				// by the stalk's number, 1 to 4.
				ant.StalksAtScene[i] = Levels.Part(ZegarScene.STALK_COLLIDER_0.Replace("1", (i + 1).ToString()), StalkAt(i));
				ant.StalksAtScene[i].AddComponent<BoxCollider>();
			}
		}

		static readonly Vector3 WorkerAt = new Vector3(0f, 1f, 8f);
		/// <summary>
		/// Stalk i lies at x = -8 + 2i on the worker's row z = 8, so the stalks are at x = -8, -6,
		/// -4 and -2.
		/// </summary>
		static Vector3 StalkAt(int i) { return new Vector3(-8f + 2f * i, 1f, 8f); }

		[Fact]
		public void Turning_the_wheel_to_seven_with_both_cones_released_opens_the_door_and_the_cuckoo_flies_to_the_branch()
		{
			// Variables 1663 and 1664 are both set to 7 inside the builder, so the scene starts
			// with both cones released.
			Levels.Load<ZegarScene>(Location.Zegar, l => { BuildClock(l); AdventureManager.Instance.SetVariable(1663, 7); AdventureManager.Instance.SetVariable(1664, 7); });
			ZegarScene scene = (ZegarScene)AdventureScene.Instance;
			Assert.True(scene.IsLeftConeReleased() && scene.IsRightConeReleased());
			Assert.True(scene.Zegar.TickingSound.IsPlaying);

			// five turns of the minute hand, anticlockwise on the screen, 30 degrees a frame
			Camera cam = scene.playingCameraData[0].camera;
			// The press starts 2 units straight above the clock's centre, at twelve o'clock on
			// this camera.
			Input.SetMousePosition(cam.WorldToScreenPoint(ClockAt + Vector3.up * 2f));
			Input.SetMouseButton(0, true);
			EngineHost.Frame();
			// Sixty frames at 30 degrees each make 1800 degrees, five full turns. Each point is
			// (-sin a, cos a) times 2, so the first step goes to the left of twelve.
			for (int i = 1; i <= 60; i++)
			{
				float a = i * 30f * Mathf.Deg2Rad;
				Input.SetMousePosition(cam.WorldToScreenPoint(ClockAt + new Vector3(-Mathf.Sin(a), Mathf.Cos(a), 0f) * 2f));
				EngineHost.Frame();
			}
			Input.SetMouseButton(0, false);
			EngineHost.Frame();
			// After these five turns the test expects variable 30266 to read 150.
			Assert.Equal(150, AdventureManager.Instance.GetVariable(30266));

			// Within 100 frames the door must be open and the time-set sound playing.
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable((int)ZegarekVariables.V_OTWARTE_DRZWI) == 1, 100));
			Assert.True(scene.Zegar.TimeSetSound.IsPlaying);
			Assert.True(EngineHost.RunUntil(() => scene.Cuckoo.IsAtBranch(), 200));
			Assert.Equal((int)CuckooState.AT_BRANCH, AdventureManager.Instance.GetVariable("KukulkaStan"));

			// sent to the footbridge and from there back to the branch
			scene.Cuckoo.SendMessage("FlyToFootbridge");
			Assert.True(EngineHost.RunUntil(() => scene.Cuckoo.GetState() == CuckooState.AT_FOOTBRIDGE, 100));
			// The animator is forced into the state that leaves the footbridge towards the branch.
			scene.Cuckoo.AnimatorToState(CuckooAnimator.DZIOBANIE_KLADKA_TO_ZLATYWANIE_KLADKA_GALAZ);
			// The loop waits until the cuckoo is neither at the footbridge nor flying, then checks
			// that it landed on the branch.
			Assert.True(EngineHost.RunUntil(() => scene.Cuckoo.GetState() != CuckooState.AT_FOOTBRIDGE && scene.Cuckoo.GetState() != CuckooState.FLIES, 300));
			Assert.True(scene.Cuckoo.IsAtBranch());
			// Variable 30255 is also expected to hold AT_BRANCH.
			Assert.Equal((int)CuckooState.AT_BRANCH, AdventureManager.Instance.GetVariable(30255));
			AssertNoExceptions();
		}

		[Theory]
		[InlineData(0, 4)]		// no hole open: the worm pushes the left cone and shows in the valley
		[InlineData(1629, 2)]	// the second hole open: it shows there
		public void The_worm_shows_itself_in_time_and_hides_after_three_idles(int openHole, int shownAt)
		{
			// The builder sets the row's hole variable to 7 before the scene starts. Cutscene 65
			// is the left cone push; it sets Marker to expression 29.
			Levels.Load<ZegarScene>(Location.Zegar, l => { BuildClock(l); AdventureManager.Instance.SetVariable(openHole, 7); },
				Levels.Root(65, "LeftConePushed", -1, AdventureCutsceneMode.Utility, null, Levels.Evaluate(66, Marker, 29)));
			ZegarScene scene = (ZegarScene)AdventureScene.Instance;
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable("RobakDziura") != 0, 300));
			Assert.Equal(shownAt, AdventureManager.Instance.GetVariable("RobakDziura"));
			// For shownAt 4 the worm must stand at Holes[3]; for 2 at Holes[1].
			Assert.Equal(scene.Worm.Holes[shownAt - 1].transform.localPosition, scene.Worm.Worm.transform.localPosition);
			// The cone release, the Marker value of 1 and the worm being peckable are all expected
			// only in the valley case.
			Assert.Equal(shownAt == 4, scene.IsLeftConeReleased());
			Assert.Equal(shownAt == 4 ? 1 : 0, AdventureManager.Instance.GetVariable(Marker));
			Assert.Equal(shownAt == 4, scene.IsWormPossibleToPeck());
			// The worm must hide again by itself within 300 frames.
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable("RobakDziura") == 0, 300));
			AssertNoExceptions();
		}

		[Fact]
		public void The_worm_touched_hides_at_once_faster_and_the_cuckoo_catching_it_holds_it_in_its_beak()
		{
			Levels.Load<ZegarScene>(Location.Zegar, l => { BuildClock(l); AdventureManager.Instance.SetVariable(1629, 7); },
				Levels.Root(70, "Robak_Catch", 1601, AdventureCutsceneMode.Utility, null, Levels.Call(71, 1601, "OnTryToCatch")));
			ZegarScene scene = (ZegarScene)AdventureScene.Instance;
			// With hole variable 1629 set, the test waits until the worm shows at hole 2, then
			// lets ten frames pass.
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable("RobakDziura") == 2, 300));
			EngineHost.Frames(10);
			AdventureScene.Instance.PlayCutscene(70);
			EngineHost.Frame();
			Assert.True(scene.Worm.animation.IsPlaying("Hide"));
			// Touching the worm plays Hide on the very next frame, at speed 1.3 checked to three
			// places, and the worm is gone within 30 frames.
			Assert.Equal(1.3f, scene.Worm.animation["Hide"].speed, 3);
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable("RobakDziura") == 0, 30));

			scene.Cuckoo.Worm = scene.Worm;
			// The cuckoo gets the worm's reference first. WormAtBeak is then active at once, and
			// the worm is expected to show in a hole again within 150 frames.
			scene.Cuckoo.SendMessage("TakeWormAndFlyToNest");
			Assert.True(scene.Cuckoo.WormAtBeak.activeSelf);
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable("RobakDziura") != 0, 150));
			AssertNoExceptions();
		}

		[Fact]
		public void The_working_ant_leaves_its_hole_takes_the_first_stalk_and_brings_it_home()
		{
			// The mission variable is set in the builder, so the working ant starts its walk on
			// its own after loading.
			Levels.Load<ZegarScene>(Location.Zegar, l => { BuildClock(l); AdventureManager.Instance.SetVariable((int)ZegarekVariables.V_3_LOCK_MISJA, (int)ZegarekVariablesEnum._3_KOMUNIKAT_LOCK_4_ODBLOKUJ_DZIUPLE); });
			WorkingAntNPC ant = ((ZegarScene)AdventureScene.Instance).WorkingAnt;
			Assert.False(ant.TuptSound.IsPlaying);
			Assert.True(EngineHost.RunUntil(() => ant.TuptSound.IsPlaying, 100));
			// Once the ant sets off, V_CHOW_PODPOWIEDZI_REFLEKTOR reads 1.
			Assert.Equal(1, AdventureManager.Instance.GetVariable((int)ZegarekVariables.V_CHOW_PODPOWIEDZI_REFLEKTOR));

			ant.PositionAnimations.transform.position = StalkAt(0);	// its path reaches the first stalk
			// Within 10 frames of touching the first stalk, V_2_IGLA_1_ANT must read 3, the stalk
			// must leave the ground and appear at the ant.
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable((int)ZegarekVariables.V_2_IGLA_1_ANT) == 3, 10));
			Assert.False(ant.StalksAtScene[0].activeSelf);
			Assert.True(ant.StalkAtAnt.activeSelf);
			// The mask keeps the low 16 bits of the worker's state. It reads 0x101 while carrying
			// and 0x001 once home.
			Assert.Equal(0x101, AdventureManager.Instance.GetVariable((int)ZegarekVariables.V_PRACUJACA_ANT_STAN) & 0xFFFF);

			// The ant hides the stalk it carries within 300 frames, with its footstep sound
			// stopped by then.
			Assert.True(EngineHost.RunUntil(() => !ant.StalkAtAnt.activeSelf, 300));
			Assert.Equal(0x001, AdventureManager.Instance.GetVariable((int)ZegarekVariables.V_PRACUJACA_ANT_STAN) & 0xFFFF);
			Assert.False(ant.TuptSound.IsPlaying);
			AssertNoExceptions();
		}

		[Fact]
		public void Touching_the_first_locking_ant_walks_it_to_the_pass_and_stores_the_ants_states()
		{
			// Build alone is enough here, because the locking ants do not need the clock room.
			Levels.Load<ZegarScene>(Location.Zegar, Build);
			ZegarScene scene = (ZegarScene)AdventureScene.Instance;
			Assert.Equal(LockingAntState.LOCK, scene.LockingAnts[0].AntState);
			Assert.False(scene.IsPassOpen(0));

			Levels.ClickWorld(new Vector3(-6f, 1f, -4f));
			// The click changes the state at once and starts the walk sound; reaching PASS may
			// take up to 200 frames.
			Assert.Equal(LockingAntState.WALK_TO_PASS, scene.LockingAnts[0].AntState);
			Assert.True(scene.LockingAnts[0].WalkSound.IsPlaying);
			Assert.True(EngineHost.RunUntil(() => scene.LockingAnts[0].AntState == LockingAntState.PASS, 200));
			Assert.True(scene.IsPassOpen(0));
			// The first ant's state is stored in the low byte of AntsState.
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
			// Expression 1 gives 1 with variable 1641 at 3 and 0 at 1. Expression 3 gives 1 with
			// variable 1633 at 8 and 0 at 7.
			Levels.Load<ZegarScene>(Location.Zegar, Build);
			AdventureManager.Instance.SetVariable(variable, value);
			Assert.Equal(expected, AdventureScene.Instance.sceneEvaluator.EvaluateExpression(expression));
		}
	}
}
