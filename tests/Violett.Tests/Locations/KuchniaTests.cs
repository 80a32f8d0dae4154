/*
 * Tests for the kitchen location. Each test loads KuchniaScene through Levels.Load with a builder
 * callback that wires placeholder parts into the scene's fields. The tests register root cutscenes
 * whose steps either call a method on an item or evaluate an expression into a variable. They then
 * drive frames and input through EngineHost and Input and assert on AdventureManager variables,
 * animation states and positions. Build is the base wiring for every test. SideView, Tap and Rope
 * are added on top of it inside the same callback for the drag and rope tests.
 */
using UnityEngine;
using Xunit;

namespace Violett.Tests
{
	public class KuchniaTests : GameTest
	{
		/// <summary>
		/// Item ids double as variable keys for AdventureManager. Marker is a variable that the
		/// tests' own cutscenes write into through Levels.Evaluate, and polling it for 10 shows
		/// when such a cutscene has run.
		/// </summary>
		const int Gasienica = 801, Kurek = 803, Noz = 804, Szuflada1 = 815, Lina = 825, Marker = 30144;

		/// <summary>
		/// Puts a SoundPlayer on a fresh part and gives it its own AudioSource with a half-second
		/// placeholder clip, so that components expecting sound effects have something playable
		/// assigned.
		/// </summary>
		static SoundPlayer Sfx(string name)
		{
			SoundPlayer player = Levels.Part(name, Vector3.zero).AddComponent<SoundPlayer>();
			player.audioSource = player.gameObject.AddComponent<AudioSource>();
			player.audioSource.clip = AudioClip.CreatePlaceholder(name, 0.5f);
			return player;
		}

		// The drawers' minigame, the caterpillar with its sword and the spider that walks a path towards it.
		static void Build(Level l)
		{
			// The cast holds because every test loads Location.Kuchnia as a KuchniaScene; the hero
			// object is reused as the scene's Violett NPC.
			KuchniaScene scene = (KuchniaScene)l.Scene;
			scene.violettNPC = l.Hero;
			scene.violettShadow = Levels.Part("ViolettShadow", Vector3.zero, "violett_shadow");
			scene.violettShadow.AddComponent<MaterialRenderQueue>();
			scene.szuflady = Levels.Part("Szuflady", Vector3.zero).AddComponent<SzufladyMinigra>();
			scene.szuflady.znaczek = new[] { Levels.Part("Znaczek", Vector3.zero, "show", "hide") };
			SzufladaItem szuflada = Levels.Item<SzufladaItem>(Szuflada1, new Vector3(-5f, 1f, 5f), Vector3.one);
			szuflada.minigra = scene.szuflady;
			szuflada.animationObj = Levels.Part("SzufladaModel", Vector3.zero, "open", "close");
			scene.szuflady.szuflada = new[] { szuflada };

			// The animation names passed to Levels.Part become clips on npc.animation. The loop
			// below copies only the five attack clips, in the fixed order Slash, Thrust1, Thrust2,
			// Stab1, Stab2, so attackClip[0] is Slash and attackClip[4] is Stab2. The two
			// CombatIdle clips stay out of the array.
			GasienicaNPC npc = scene.gasienica = Levels.Part("Gasienica", new Vector3(5f, 0f, 0f), "CombatIdle1", "CombatIdle2", "Slash", "Thrust1", "Thrust2", "Stab1", "Stab2").AddComponent<GasienicaNPC>();
			npc.ItemId = Gasienica;
			npc.attackClip = new AnimationClip[5];
			for (int i = 0; i < 5; i++) npc.attackClip[i] = npc.animation.GetClip(new[] { "Slash", "Thrust1", "Thrust2", "Stab1", "Stab2" }[i]);
			npc.npcHeadCombat = Levels.Part("GasienicaHead", Vector3.zero).AddComponent<NPCHeadController>();
			npc.attackSfx = new[] { Sfx("Slash"), Sfx("Attack1"), Sfx("Attack2"), Sfx("Attack3") };

			PajakManager pajaki = scene.pajaki = Levels.Part("Pajaki", Vector3.zero).AddComponent<PajakManager>();
			pajaki.npc = npc;
			pajaki.pajakLina = Levels.Part("PajakLina", Vector3.zero, "Lina1", "Lina2Cut", "LinaIdle", "LinaIdle_prosta");
			pajaki.wentylator = Levels.Part("Wentylator", Vector3.zero).AddComponent<OnAnimationEvent>();
			// One path of three nodes at x = -6, 0 and 3. Node names come from path.nodes.Count
			// before each Add, giving Node0, Node1 and Node2. Only node 1 (x = 0) carries an
			// attack type, Slash, which the fight test expects the caterpillar to use.
			PajakPath path = Levels.Part("EnterWest", Vector3.zero).AddComponent<PajakPath>();
			Vector3[] nodes = { new Vector3(-6f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(3f, 0f, 0f) };
			foreach (Vector3 at in nodes) path.nodes.Add(Levels.Part("Node" + path.nodes.Count, at).AddComponent<PajakNode>());
			path.nodes[1].attackType = GasienicaNPC.AttackType.Slash;
			// The same single-path array is assigned to all three entry sides, so whichever side
			// the manager picks, the spider walks these nodes.
			pajaki.enter_west = pajaki.enter_east = pajaki.enter_north = new[] { path };

			// The spider starts on the path's first node, at x = -6.
			GameObject spider = Levels.Part("Pajak", nodes[0]);
			// Idle loops with no condition. Walk is tied to AnimationId with threshold 100 and
			// moves the root 3 units per second along z. WalkDeath is tied to threshold 102 and
			// has Idle as its next state.
			RuntimeAnimatorController controller = new RuntimeAnimatorController();
			controller.states.Add(new AnimatorControllerState { name = "Idle", loop = true });
			controller.states.Add(new AnimatorControllerState { name = "Walk", tag = "walk", loop = true, rootVelocity = new Vector3(0f, 0f, 3f), conditions = { new AnimatorControllerCondition { parameter = "AnimationId", threshold = 100 } } });
			controller.states.Add(new AnimatorControllerState { name = "WalkDeath", tag = "walkDeath", conditions = { new AnimatorControllerCondition { parameter = "AnimationId", threshold = 102 } }, next = "Idle" });
			spider.AddComponent<Animator>().runtimeAnimatorController = controller;
			PajakAgent agent = pajaki.spider = spider.AddComponent<PajakAgent>();
			agent.shadow = Levels.Part("PajakShadow", Vector3.zero, "cien");
			agent.upadekSfx = Sfx("Upadek");
			agent.deadSfx = Sfx("Dead");
			agent.pathMover = spider.AddComponent<CurvePathMover>();
			agent.pathMover.manualUpdate = true;
			agent.deathPath = Levels.Part("DeathPath", Vector3.zero).AddComponent<CurvePaths>();
		}

		[Fact]
		public void Touching_a_closed_drawer_opens_it_through_its_cutscene()
		{
			// The drawer variable is set to 8 inside the builder callback, so it is in place as
			// the level finishes loading. Cutscene 111 calls Open on the drawer item.
			Levels.Load<KuchniaScene>(Location.Kuchnia, l => { Build(l); AdventureManager.Instance.SetVariable(Szuflada1, 8); },
				Levels.Root(111, "Szuflada_1_Open", -1, AdventureCutsceneMode.Utility, null, Levels.Call(112, Szuflada1, "Open")));
			// The clicked point lies on the drawer item placed at (-5, 1, 5) with unit scale.
			Levels.ClickWorld(new Vector3(-5f, 1.5f, 5f));
			// Three frames cover the click, the cutscene and the drawer's Open call before the
			// variable moves from 8 to 7.
			EngineHost.Frames(3);
			Assert.Equal(7, AdventureManager.Instance.GetVariable(Szuflada1));
			Assert.Equal(1, AdventureManager.Instance.GetVariable(30176));
			Assert.True(GameObject.Find("SzufladaModel").animation.IsPlaying("open"));
			AssertNoExceptions();
		}

		// The spider comes from the side whose flag is still open.
		[Theory]
		[InlineData(30170, 30172, PajakManager.EnterDir.West)]
		[InlineData(30172, 30170, PajakManager.EnterDir.East)]
		public void In_the_fight_the_caterpillar_strikes_the_spider_down_and_the_last_one_ends_the_fight(int open, int done, PajakManager.EnterDir from)
		{
			// Cutscene 70 calls CombatPhase on the scene. Cutscene 13 evaluates expression 29 into
			// Marker, and the wait for Marker to reach 10 below shows that it has run.
			Level level = Levels.Load<KuchniaScene>(Location.Kuchnia, Build,
				Levels.Root(70, "Combat", -1, AdventureCutsceneMode.Utility, null, Levels.Call(71, -2, "CombatPhase")),
				Levels.Root(13, "PajakiPokonane", -1, AdventureCutsceneMode.Utility, null, Levels.Evaluate(14, Marker, 29)));
			KuchniaScene scene = (KuchniaScene)level.Scene;
			// Worked row: open = 30170 and done = 30172 sets 30172 to 1 before combat and expects
			// the spider to enter from the West. The second row swaps the two flags and expects
			// East.
			AdventureManager.Instance.SetVariable(done, 1);
			AdventureManager.Instance.SetVariable(30173, 1);
			AdventureScene.Instance.PlayCutscene(70);
			EngineHost.Frame();
			Assert.True(scene.pajaki.spider.gameObject.activeSelf);
			Assert.Equal(from, scene.pajaki.spider.Dir);
			Assert.True(scene.gasienica.isUnderAttack);
			// The remaining flag is set only after the spider has been placed and the caterpillar
			// is under attack. The asserted RunUntil result makes a spider that never stops fail
			// within 300 frames.
			AdventureManager.Instance.SetVariable(open, 1);
			Assert.True(EngineHost.RunUntil(() => !scene.pajaki.spider.IsMoving, 300));
			Assert.Equal(GasienicaNPC.AttackType.Slash, scene.gasienica.attackType);
			Assert.InRange(scene.pajaki.spider.transform.position.x, 0.5f, 2.5f); // struck down after node 1, before the end of its path
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(Marker) == 10, 120));
			Assert.False(scene.gasienica.isUnderAttack);
			AssertNoExceptions();
		}

		// The tap and the rope seen from the side (screen up = world +y), as the kitchen's challenge camera shows them.
		static void SideView(Level l)
		{
			// The camera sits at (0, 2, -20) looking along +z, so world x maps to screen right and
			// y to screen up. An orthographic size of 3 shows 6 world units of height. Disabling
			// AdventureCamera keeps its own updates from moving the camera away from this
			// placement.
			l.Camera.transform.parent.position = new Vector3(0f, 2f, -20f);
			l.Camera.transform.rotation = Quaternion.identity;
			l.Camera.orthographicSize = 3f;
			l.Camera.GetComponent<AdventureCamera>().enabled = false;
		}

		// The tap on its two sockets, with the path that brings it back to the socket it left.
		static KuchniaKurek Tap(Level l)
		{
			// The tap starts exactly on Socket0 at (-1, 2, 0), with Socket1 two units to its
			// right. Pinch gesture plus Drag on its BroadcastCollider is what lets the mouse drag
			// it. The return path has two waypoints, and only the second carries
			// WayPointOperations.
			KuchniaKurek kurek = Levels.Item<KuchniaKurek>(Kurek, new Vector3(-1f, 2f, 0f), new Vector3(0.5f, 0.5f, 0.5f));
			kurek.gestureType = GestureType.Pinch;
			kurek.GetComponent<BroadcastCollider>().Drag = true;
			kurek.positionSocket = new[] { Levels.Part("Socket0", new Vector3(-1f, 2f, 0f)).transform, Levels.Part("Socket1", new Vector3(1f, 2f, 0f)).transform };
			kurek.lookAt = Levels.Part("KurekLook", Vector3.zero).AddComponent<NPCHeadController>();
			kurek.pathMover = kurek.gameObject.AddComponent<CurvePathMover>();
			kurek.path = Levels.CurvePath("KurekPath", Vector3.zero, Vector3.zero);
			kurek.path.waypoints[1].gameObject.AddComponent<WayPointOperations>();
			kurek.advScene = l.Scene;
			kurek.renderQueue = kurek.gameObject.AddComponent<MaterialRenderQueue>();
			return kurek;
		}

		// Dragged onto the other socket the tap fixes there; dropped between them it flies back to the socket it left.
		[Theory]
		[InlineData(1f, 1)]
		[InlineData(0f, 0)]
		public void Dragging_the_tap_fixes_it_on_the_socket_it_is_dropped_on_or_brings_it_back(float dropX, int socket)
		{
			// kurek is assigned inside the load callback, so it is set by the time Levels.Load
			// returns.
			KuchniaKurek kurek = null;
			Levels.Load<KuchniaScene>(Location.Kuchnia, l => { Build(l); SideView(l); kurek = Tap(l); },
				Levels.Root(164, "KurekGrab", -1, AdventureCutsceneMode.Utility, null, Levels.Call(1641, Kurek, "CanDragg", 1)),
				Levels.Root(165, "KurekFixed", -1, AdventureCutsceneMode.Utility, null, Levels.Evaluate(1651, Marker, 29)));
			// The mouse is pressed on the tap's screen point and held for three frames so that
			// grab cutscene 164 can call CanDragg with 1 before the drag begins.
			Input.SetMousePosition(Camera.main.WorldToScreenPoint(kurek.transform.position));
			Input.SetMouseButton(0, true);
			EngineHost.Frames(3);
			// Worked rows: a dropX of 1 lands on Socket1 at x = 1 and expects socket 1. A dropX of
			// 0 is midway between the sockets at -1 and 1 and expects socket 0, the one the tap
			// left. The position check allows 0.05 units.
			Levels.Drag(Input.mousePosition, Camera.main.WorldToScreenPoint(new Vector3(dropX, 2f, 0f)));
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(Marker) == 10, 300));
			Assert.Equal(socket, AdventureManager.Instance.GetVariable(30197));
			Assert.True(Vector3.Distance(kurek.positionSocket[socket].position, kurek.transform.position) < 0.05f);
			Assert.True(AdventureScene.Instance.AllowCutscene);
			AssertNoExceptions();
		}

		// The rope with its second (cut) strand, the three things hanging on it, the knife that cuts it and the fan it frees.
		static RopeSpring Rope(Level l)
		{
			// The rope and its second strand get the same six clip names, so either one can play a
			// clip by a shared name. The knife's own Animation receives a separate placeholder
			// clip.
			string[] clips = { "idle", "spring", "springCieta", "cutIdle", "cutIdleCieta", "cutoff" };
			RopeSpring rope = Levels.Item<RopeSpring>(Lina, new Vector3(0f, 2f, 0f), new Vector3(0.5f, 2f, 0.5f));
			rope.gestureType = GestureType.Pinch;
			BroadcastCollider collider = rope.GetComponent<BroadcastCollider>();
			collider.Drag = true;
			// Drag is on, but InsideDrag is off on the rope's only collider.
			collider.InsideDrag = false;
			rope.colliders = new[] { collider };
			Animation own = Levels.Clips(rope.gameObject, clips);
			rope.secondRope = Levels.Part("SecondRope", Vector3.zero, clips).animation;
			rope.idleAnimation = own.GetClip("idle"); rope.springAnimation = own.GetClip("spring"); rope.springCietaAnimation = own.GetClip("springCieta");
			rope.cutIdleAnimation = own.GetClip("cutIdle"); rope.cutIdleCietaAnimation = own.GetClip("cutIdleCieta"); rope.cutoffAnimation = own.GetClip("cutoff");
			rope.centerBone = Levels.Part("CenterBone", Vector3.zero).transform;
			// The center bone is parented to the rope and placed 0.3 units behind it along z.
			rope.centerBone.parent = rope.transform;
			rope.centerBone.localPosition = new Vector3(0f, 0f, -0.3f);
			rope.idleOffsetPosition = -0.5f;
			rope.hangElements = new GameObject[3];
			// Each hanging part shares the idle and bounce clip names but gets its own fall clip,
			// hang_fall_0 to hang_fall_2. The bounce clips handed to the rope are taken from
			// element 0 only.
			for (int i = 0; i < 3; i++) rope.hangElements[i] = Levels.Part("Hang" + i, Vector3.zero, "hang_idle", "hang_bounce_0", "hang_bounce_1", "hang_fall_" + i);
			rope.hangBounceAnimation = new[] { rope.hangElements[0].animation.GetClip("hang_bounce_0"), rope.hangElements[0].animation.GetClip("hang_bounce_1") };
			rope.wentylator = Levels.Part("Wentylator", Vector3.zero, "kreci");
			rope.wentylator.animation.clip = rope.wentylator.animation.GetClip("kreci");
			rope.przelacznik = Levels.Clickable("Przelacznik", new Vector3(3f, 2f, 0f), Vector3.one).collider;
			rope.kurekSfx = Levels.Sound("KurekSfx", 1f);
			rope.wentylatorSfx = Levels.Sound("WentylatorSfx", 1f);
			rope.para = Levels.Part("Para", Vector3.zero).AddComponent<ParticleSystem>();
			NozItem noz = Levels.Item<NozItem>(Noz, new Vector3(-3f, 2f, 0f), Vector3.one);
			noz.rope = rope;
			// The cut clip lasts 0.5 s and fires CutRope at 0.4 s, so the rope is cut just before
			// the knife's clip ends.
			AnimationClip ciecie = AnimationClip.CreatePlaceholder("ciecie", 0.5f);
			ciecie.AddEvent(new AnimationEvent { time = 0.4f, functionName = "CutRope" });
			noz.gameObject.AddComponent<Animation>().AddClip(ciecie, "ciecie");
			return rope;
		}

		// Pulled down and let go the rope springs back and its hanging things bounce; the knife cuts it and the freed switch runs the fan.
		[Fact]
		public void The_rope_pulled_and_let_go_springs_back_and_once_cut_frees_the_fan_switch()
		{
			RopeSpring rope = null;
			Levels.Load<KuchniaScene>(Location.Kuchnia, l => { Build(l); SideView(l); rope = Rope(l); },
				Levels.Root(22, "LinaGrab", -1, AdventureCutsceneMode.Utility, null, Levels.Evaluate(221, Marker, 29)),
				Levels.Root(23, "LinaPuszcza", -1, AdventureCutsceneMode.Utility, null, Levels.Evaluate(231, 30170, 29)),
				Levels.Root(24, "Przelacznik", -1, AdventureCutsceneMode.Utility, null, Levels.Call(241, Lina, "PrzelacznikSwitch", 1)));
			// The spring state is captured once and reused for every later check. Grabbing for two
			// frames runs cutscene 22 and leaves the spring at a normalized time of 0.25, compared
			// to two decimals.
			AnimationState spring = rope.animation["spring"];
			Assert.False(rope.przelacznik.enabled);
			Vector3 at = Camera.main.WorldToScreenPoint(rope.transform.position);
			Input.SetMousePosition(at);
			Input.SetMouseButton(0, true);
			EngineHost.Frames(2);
			Assert.Equal(10, AdventureManager.Instance.GetVariable(Marker));
			Assert.Equal(0.25f, spring.normalizedTime, 2);
			// Ten frames, each raising the pointer 6 more pixels, drag it 60 pixels above the grab
			// point. Thirty more frames then let the spring's time pass 0.4.
			for (int i = 1; i <= 10; i++) { Input.SetMousePosition(at + new Vector3(0f, 6f * i, 0f)); EngineHost.Frame(); }
			EngineHost.Frames(30);
			Assert.True(spring.normalizedTime > 0.4f);
			// Cutscene 23 writes into 30170 rather than Marker, so the grab and the release each
			// leave their own trace.
			Input.SetMouseButton(0, false);
			EngineHost.Frames(2);
			Assert.Equal(10, AdventureManager.Instance.GetVariable(30170));
			// Right after release the spring still weighs over 0.3 and the first hanging element's
			// bounce plays faster than normal. 120 frames later the weight has decayed below 0.05.
			Assert.True(spring.weight > 0.3f);
			Assert.True(rope.hangElements[0].animation["hang_bounce_0"].speed > 1f);
			EngineHost.Frames(120);
			Assert.True(spring.weight < 0.05f);

			// Playing the knife's clip fires CutRope through the animation event. Twenty frames
			// are enough to pass its 0.4 s mark.
			AdventureScene.Instance.GetAdventureItem<NozItem>(Noz).animation.Play("ciecie");
			EngineHost.Frames(20);
			Assert.Equal(1, AdventureManager.Instance.GetVariable(30169));
			Assert.True(rope.przelacznik.enabled);
			Assert.True(rope.secondRope.IsPlaying("cutoff"));
			EngineHost.Frames(40);
			Assert.False(rope.hangElements[2].activeSelf);
			// Marker is cleared first, so a grab cutscene run by this click on the cut rope would
			// show up as 10.
			AdventureManager.Instance.SetVariable(Marker, 0);
			Levels.Click(at);
			Assert.Equal(0, AdventureManager.Instance.GetVariable(Marker));
			// 30166 is set to 4 before cutscene 24 calls PrzelacznikSwitch with 1 on the rope.
			AdventureManager.Instance.SetVariable(30166, 4);
			AdventureScene.Instance.PlayCutscene(24);
			EngineHost.Frames(2);
			Assert.Equal(1, AdventureManager.Instance.GetVariable(30173));
			AnimationState fan = rope.wentylator.animation["kreci"];
			Assert.True(fan.enabled);
			// The fan's speed ramps up over frames, and the fan sound's pitch is expected to track
			// that speed to two decimals.
			Assert.True(EngineHost.RunUntil(() => fan.speed > 0.5f, 120));
			Assert.Equal(fan.speed, rope.wentylatorSfx.audioSource.pitch, 2);
			AssertNoExceptions();
		}

		[Theory]
		[InlineData(3, 803, 7, 1)]
		[InlineData(3, 803, 8, 0)]
		[InlineData(27, 30172, 0, 1)]
		[InlineData(27, 30172, 1, 0)]
		public void The_evaluator_answers_from_the_variables(int expression, int variable, int value, int expected)
		{
			// Worked rows: expression 3 reads variable 803 and yields 1 at value 7 but 0 at 8.
			// Expression 27 reads 30172 and yields 1 at 0 but 0 at 1. The evaluator is created
			// after the variable is set.
			Levels.Load<KuchniaScene>(Location.Kuchnia, Build);
			AdventureManager.Instance.SetVariable(variable, value);
			Assert.Equal(expected, BaseSceneEvaluator.CreateEvaluator(Location.Kuchnia).EvaluateExpression(expression));
			AssertNoExceptions();
		}
	}
}
