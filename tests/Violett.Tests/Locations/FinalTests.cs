/*
 * Drives the FinalScene fight through the test harness. Load builds a side-view arena around
 * Arena: the hero's controller with shield and levels, one plant, the opposing controller with its
 * shield and fireball prefab, placeholder sounds and a hint popup. It swaps in StillRandom for
 * that controller's private random field by reflection, waits for the startup hint to freeze
 * Time.timeScale, and clicks it away. Tests then steer the mouse through Input, step frames with
 * EngineHost, and check controller states, powers and which level loads. Random reads the injected
 * StillRandom back, so a test can change the next pick mid-fight.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Violett.Tests
{
	public class FinalTests : GameTest
	{
		// Her Spiderness's moves are random; this one always picks "go down", which she cannot from her only point,
		// or with a value over 0.7 her first action, a cast.
		sealed class StillRandom : System.Random
		{
			/// <summary>
			/// Starts at 0.0. A test raises it to 0.99 to make the next pick the cast.
			/// </summary>
			public double value;
			public override double NextDouble() { return value; }
			/// <summary>
			/// Always returns index 0, which is the single SpiderPoint.
			/// </summary>
			public override int Next(int maxValue) { return 0; }
		}

		/// <summary>
		/// The camera sits at (0,3,0) with identity rotation, looking along +z. An orthographic
		/// size of 3 shows 6 world units of height, so Arena at y=3 and z=15 lies at the vertical
		/// center of the screen.
		/// </summary>
		static readonly Vector3 Arena = new Vector3(0f, 3f, 15f);

		static ParticleSystem[] Particles(string name, int count)
		{
			ParticleSystem[] particles = new ParticleSystem[count];
			// Names run name0 to name(count-1), all placed at Arena.
			for (int i = 0; i < count; i++) particles[i] = Levels.Part(name + i, Arena).AddComponent<ParticleSystem>();
			return particles;
		}

		static T Body<T>(string name, Vector3 position, Vector3 size, params string[] clips) where T : Component
		{
			GameObject go = Levels.Part(name, position, clips);
			go.AddComponent<BoxCollider>().size = size;
			// A kinematic body is not moved by physics forces. The box size given sets the
			// object's hit area.
			go.AddComponent<Rigidbody>().isKinematic = true;
			return go.AddComponent<T>();
		}

		// The fight seen from the side (screen up = world +y), in front of the level's walk surface.
		static FinalScene Load(Action<Level> more = null)
		{
			// Registered before loading, since the loss and outro tests wait for the "loading" and
			// "movie" levels.
			Levels.RegisterLoadingAndMovie();
			Levels.Load<FinalScene>(Location.Final, l =>
			{
				l.Camera.transform.position = new Vector3(0f, 3f, 0f);
				l.Camera.transform.rotation = Quaternion.identity;
				l.Camera.orthographicSize = 3f;
				l.Camera.gameObject.AddComponent<Animation>();
				// The adventure camera is turned off, so the view stays put and Screen points stay
				// valid across frames.
				l.Camera.GetComponent<AdventureCamera>().enabled = false;
				FinalScene scene = (FinalScene)l.Scene;
				Levels.Hints();
				l.Gui.amulet_Final = Levels.Part("AmuletFinal", l.Gui.transform.position).transform;
				HintPopupFinal popup = Levels.Item<HintPopupFinal>(4001, Arena + new Vector3(0f, 0f, 20f), Vector3.one);
				popup.underCollider = Levels.Clickable("HintUnder", Vector3.zero, new Vector3(200f, 200f, 1f));
				for (int i = 0; i < 2; i++) Levels.Part("HintPlayer" + i, popup.transform.position, "tutorial_on").AddComponent<AnimationPlayer>().transform.parent = popup.transform;

				HitExplosion hit = Levels.Part("Hit", Arena).AddComponent<HitExplosion>();
				scene.violettFireballHit = hit.gameObject;
				scene.medialionExplosion = hit.gameObject;
				scene.audioSrc = Levels.Part("FinalAudio", Arena).AddComponent<AudioSource>();
				// Holds one placeholder for each FinalSceneSFX value, indexed from 0.
				scene.audioClips = new AudioClip[Enum.GetValues(typeof(FinalSceneSFX)).Length];
				for (int i = 0; i < scene.audioClips.Length; i++) scene.audioClips[i] = AudioClip.CreatePlaceholder("sfx" + i, 0.5f);
				// At z=12 the 20 by 10 interceptor lies between the camera and the arena at z=15.
				// Dragging on it is enabled, with InsideDrag off.
				scene.clickInterceptor = Levels.Clickable("ClickInterceptor", new Vector3(0f, 3f, 12f), new Vector3(20f, 10f, 0.1f));
				scene.clickInterceptor.Drag = true;
				scene.clickInterceptor.InsideDrag = false;
				scene.mainCam = l.Camera;
				scene.CamFollow = Levels.Part("CamFollow", Arena).transform;
				scene.WalkPoints = new[] { Levels.Part("WalkPoint", Arena + new Vector3(-0.7f, 0f, 0f)).transform };
				// One empty curve is shared by all three curve fields.
				scene.plantGrowthCurve = scene.violettBallCurve = scene.plantColliderSizeCurve = new AnimationCurve();
				scene.fireball = Body<FinalViolettFireball>("ViolettFireball", Arena, Vector3.one * 0.2f);
				scene.fireball.tag = "Fireball";
				scene.fireball.emitters = new ParticleSystem[0];
				// The template fireball stays inactive. The second-wound test tells thrown balls
				// apart from it by reference.
				scene.fireball.gameObject.SetActive(false);

				FinalViolettController violett = scene.violettCtrl = Levels.Part("FinalViolett", Arena, FinalViolettController.WALK_IN, FinalViolettController.WALK_OUT,
					FinalViolettController.WALK, FinalViolettController.GROWTH, FinalViolettController.HIT, FinalViolettController.IDLE1,
					FinalViolettController.IDLE2, FinalViolettController.STRONG_CAST).AddComponent<FinalViolettController>();
				BoxCollider body = violett.gameObject.AddComponent<BoxCollider>();
				body.center = new Vector3(0f, -0.1f, 0f);
				body.size = Vector3.one * 0.3f;
				violett.levels = new Transform[4];
				// Level i sits 0.5·i below the first: level 0 at y=3, level 1 at 2.5. A one-unit
				// drag down takes the hero to level 1.
				for (int i = 0; i < 4; i++) violett.levels[i] = Levels.Part("Level" + i, Arena + new Vector3(-0.6f, -0.5f * i, 0f)).transform;
				violett.violettSpells = Particles("Spell", 1);
				FinalForceShield shield = violett.shield = Body<FinalForceShield>("ViolettShield", Arena, Vector3.one * 0.5f);
				shield.scene = scene;
				shield.violettRoot = violett.transform;
				shield.particles = Particles("ShieldParticle", 1);
				shield.hitExplosion = hit;
				shield.hitShieldParticle = shield.particles[0];

				// Placed 0.6 right of Arena with a 0.6 by 1 by 1 box, so a ball thrown right from
				// the arena center meets her.
				FinalSpidernessController spider = scene.spiderCtrl = Body<FinalSpidernessController>("Spiderness", Arena + new Vector3(0.6f, 0f, 0f), new Vector3(0.6f, 1f, 1f),
					FinalSpidernessController.IDLE1, FinalSpidernessController.DOWN, FinalSpidernessController.DAZZED, FinalSpidernessController.GOUP,
					FinalSpidernessController.TAUNT, FinalSpidernessController.CAST);
				spider.rigidbody.useGravity = false;
				spider.points = new[] { Levels.Part("SpiderPoint", spider.transform.position).transform };
				spider.fireballPrefab = Body<FinalSpidernessFireball>("SpiderFireball", Arena + new Vector3(5f, 0f, 0f), Vector3.one * 0.2f);
				spider.fireballPrefab.tag = "SpidernessFireball";
				// Overrides Body's setting, leaving the prefab a non-kinematic body without
				// gravity.
				spider.fireballPrefab.rigidbody.isKinematic = spider.fireballPrefab.rigidbody.useGravity = false;
				spider.fireballPrefab.emitters = Particles("SpiderFire", 4);
				spider.vecViolettHIT = new Vector3(0f, 0.15f, 0f);
				FinalSpidernessForceShield spiderShield = spider.forceShield = Body<FinalSpidernessForceShield>("SpiderShield", spider.transform.position, Vector3.one);
				spiderShield.rigidbody.useGravity = false;
				spiderShield.scene = scene;
				spiderShield.particles = Particles("SpiderShieldParticle", 1);
				spiderShield.hitExplosion = hit;
				spiderShield.hitShieldParticle = spiderShield.particles[0];
				// Looks up the private field "random". If that field were renamed, GetField would
				// return null and SetValue would throw.
				typeof(FinalSpidernessController).GetField("random", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(spider, new StillRandom());
				FinalShieldingPlant plant = Body<FinalShieldingPlant>("Plant", Arena + new Vector3(-0.3f, 0f, 0f), new Vector3(0.2f, 0.5f, 0.2f), FinalShieldingPlant.ROZWIJANIE);
				plant.rigidbody.useGravity = false;
				// The plant's collider starts off. The loss test grows the plant with a tap.
				plant.collider.enabled = false;
				scene.plants = new[] { plant };
				// Runs last inside the load callback, so extra parts such as the battle cutscene
				// exist when the scene starts.
				if (more != null) more(l);
			});
			FinalScene final = (FinalScene)Levels.Current.Scene;
			// the startup hint stops the time until it is clicked away
			Assert.True(EngineHost.RunUntil(() => Time.timeScale == 0f, 600));
			Assert.True(final.violettCtrl.enabled && final.spiderCtrl.enabled);
			// Clicks the hint away at screen point (60,700). Time then runs at normal speed again.
			Levels.Click(new Vector3(60f, 700f, 0f));
			Assert.Equal(1f, Time.timeScale);
			return final;
		}

		/// <summary>
		/// Converts an arena offset to pixels. With orthographic size 3, one world unit equals
		/// screen height divided by 6.
		/// </summary>
		static Vector3 Screen(Vector3 offset) { return Camera.main.WorldToScreenPoint(Arena + offset); }

		// hold to charge, pull back to the left, let go: the ball flies right at her
		static void Throw(FinalScene scene)
		{
			Input.SetMousePosition(Screen(Vector3.zero));
			Input.SetMouseButton(0, true);
			// Holding for 30 frames must reach Charge. Dragging one unit left and releasing
			// throws, and the controller is back to Idle one frame later.
			EngineHost.Frames(30);
			Assert.Equal(FinalViolettController.State.Charge, scene.violettCtrl.state);
			Input.SetMousePosition(Screen(new Vector3(-1f, 0f, 0f)));
			EngineHost.Frames(30);
			Input.SetMouseButton(0, false);
			EngineHost.Frame();
			Assert.Equal(FinalViolettController.State.Idle, scene.violettCtrl.state);
		}

		static StillRandom Random(FinalScene scene)
		{
			// Returns the same instance Load injected. The cast fails if the field holds anything
			// else.
			return (StillRandom)typeof(FinalSpidernessController).GetField("random", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(scene.spiderCtrl);
		}

		[Fact]
		public void A_charged_throw_brings_her_spiderness_down_and_the_outro_movie_plays()
		{
			FinalScene scene = Load();
			// With hp at 1, a single hit must take her to Dying.
			scene.spiderCtrl.hp = 1;
			// a drag up walks Violett a level up: none above her first, a drag down one level down and back
			Levels.Drag(Screen(Vector3.zero), Screen(new Vector3(0f, -1f, 0f)), 3);
			Assert.True(EngineHost.RunUntil(() => scene.violettCtrl.state == FinalViolettController.State.Idle && scene.violettCtrl.currentLevel == 1, 300));
			Levels.Drag(Screen(Vector3.zero), Screen(new Vector3(0f, 1f, 0f)), 3);
			Assert.True(EngineHost.RunUntil(() => scene.violettCtrl.state == FinalViolettController.State.Idle && scene.violettCtrl.currentLevel == 0, 300));

			Throw(scene);
			Assert.True(EngineHost.RunUntil(() => scene.spiderCtrl.CurrentState == FinalSpidernessController.State.Dying, 300));
			Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "movie", 3000));
			Assert.Equal("Outro", AdventureManager.Instance.MovieName);
			AssertNoExceptions();
		}

		[Fact]
		public void Out_of_power_violett_loses_and_the_last_save_is_loaded()
		{
			FinalScene scene = Load();
			// Saves into slot 1 and marks it as the last slot, so the loss goes through "loading"
			// back to "final".
			ViolettPlayerPrefs.LastSaveGameSlot = 1;
			scene.SaveGame(1);
			// A one-unit drag left raises the hero's shield, as the next assertion checks.
			Levels.Drag(Screen(Vector3.zero), Screen(new Vector3(-1f, 0f, 0f)), 3);
			Assert.True(scene.violettCtrl.shield.IsVisible);
			// a tap grows the plant of her level for some flora power
			int flora = scene.GetPower(FinalScene.powerFlora);
			Levels.Click(Screen(Vector3.zero));
			Assert.Equal(FinalShieldingPlant.State.UserGrowing, scene.plants[0].state);
			// The tap costs floraWeight, so 100 flora with a weight of 10 leaves 90.
			Assert.Equal(flora - scene.floraWeight, scene.GetPower(FinalScene.powerFlora));
			// Setting vitality to 0 must bring OutOfPower within 300 frames and switch the click
			// interceptor off.
			scene.SetupPower(FinalScene.powerVitality, 0, true);
			Assert.True(EngineHost.RunUntil(() => scene.violettCtrl.state == FinalViolettController.State.OutOfPower, 300));
			Assert.False(scene.clickInterceptor.gameObject.activeSelf);
			Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "loading", 900));
			Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "final", 900));
			AssertNoExceptions();
		}

		[Fact]
		public void Her_first_wound_raises_her_force_shield_which_spends_the_next_ball_and_drops_after_a_while()
		{
			FinalScene scene = Load();
			FinalSpidernessForceShield shield = scene.spiderCtrl.forceShield;
			// Fills powerCast with 30 before the two throws.
			scene.SetupPower(FinalScene.powerCast, 30, true);
			Assert.False(shield.IsVisible);
			Throw(scene);
			Assert.True(EngineHost.RunUntil(() => scene.spiderCtrl.hp < scene.spidernessHP, 300));
			int hp = scene.spiderCtrl.hp;
			Assert.True(shield.IsVisible && shield.collider.enabled);
			// While her shield is up, her body collider is off.
			Assert.False(scene.spiderCtrl.collider.enabled);

			Throw(scene);
			// FindObjectsOfType returns only active objects. The match is the first ball that is
			// not the template.
			FinalViolettFireball ball = Array.Find(UnityEngine.Object.FindObjectsOfType<FinalViolettFireball>(), b => b != scene.fireball);
			Assert.True(EngineHost.RunUntil(() => !ball.collider.enabled, 300));
			Assert.True(EngineHost.RunUntil(() => FinalViolettFireball.TOTAL_COUNT == 1, 30));
			// The second ball is spent on the shield: her hp stays where the first hit left it.
			Assert.Equal(hp, scene.spiderCtrl.hp);
			Assert.True(shield.IsVisible);
			// The shield drops on its own within 300 frames, and her body collider comes back on.
			Assert.True(EngineHost.RunUntil(() => !shield.IsVisible, 300));
			Assert.True(scene.spiderCtrl.collider.enabled);
			AssertNoExceptions();
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void Her_fireball_is_spent_on_violetts_shield_or_hurts_violett(bool shielded)
		{
			FinalScene scene = Load();
			int vitality = scene.GetPower(FinalScene.powerVitality);
			if (shielded) Levels.Drag(Screen(Vector3.zero), Screen(new Vector3(-1f, 0f, 0f)), 3);
			FinalForceShield shield = scene.violettCtrl.shield;
			Assert.Equal(shielded, shield.IsVisible);
			// 0.99 exceeds 0.7, so her next pick must be the cast within 10 frames.
			Random(scene).value = 0.99;
			Assert.True(EngineHost.RunUntil(() => scene.spiderCtrl.CurrentState == FinalSpidernessController.State.Cast, 10));
			if (shielded)
			{
				Assert.True(EngineHost.RunUntil(() => shield.state == FinalForceShield.State.Hit, 300));
				Assert.Equal(vitality, scene.GetPower(FinalScene.powerVitality));
				Assert.True(EngineHost.RunUntil(() => !shield.IsVisible, 30));
			}
			else
			{
				Assert.True(EngineHost.RunUntil(() => scene.violettCtrl.state == FinalViolettController.State.Hit, 300));
				// Unshielded, a hit costs exactly violettHitWeight of vitality, and the hero is
				// back to Idle within 60 frames.
				Assert.Equal(vitality - scene.violettHitWeight, scene.GetPower(FinalScene.powerVitality));
				Assert.True(EngineHost.RunUntil(() => scene.violettCtrl.state == FinalViolettController.State.Idle, 60));
			}
			AssertNoExceptions();
		}

		[Fact]
		public void The_battle_cutscene_fells_her_walks_violett_on_and_plays_the_outro()
		{
			FinalBattleCutscene battle = null;
			FinalScene scene = Load(l =>
			{
				Vector3 at = Arena + new Vector3(0f, 0f, 2f);
				battle = Levels.Part("FinalBattle", at).AddComponent<FinalBattleCutscene>();
				battle.Violett = Levels.Part("BattleViolett", at, FinalBattleCutscene.WALK_IN, FinalBattleCutscene.WALK_OUT, FinalBattleCutscene.WALK,
					FinalBattleCutscene.GROWTH, FinalBattleCutscene.IDLE1, FinalBattleCutscene.IDLE2, FinalBattleCutscene.STRONG_CAST);
				battle.Pajeczyca = Levels.Part("Pajeczyca", at + new Vector3(1f, 0f, 0f), "Taunt", "Idle2", "Down", "Dazzed");
				// Point 0 is the battle hero's own transform, and point 1 lies 0.5 to its left.
				battle.Punkty = new[] { battle.Violett.transform, Levels.Part("Punkt1", at + new Vector3(-0.5f, 0f, 0f)).transform };
				battle.Wyladowanie = Levels.Part("Wyladowanie", at);
				battle.Wyladowanie.SetActive(false);
				GameObject ball = Levels.Part("BattleFireball", at, "leci");
				// Sets "leci" as the default clip, so playing with no clip name uses it.
				ball.animation.clip = ball.animation.GetClip("leci");
				Levels.Part("BallCore", at).transform.parent = ball.transform;
				ball.SetActive(false);
				battle.ViolettFireballPrefab = ball;
				battle.violettSpells = Particles("BattleSpell", 1);
				battle.ViolettFireballHit = Levels.Part("BattleHit", at);
				battle.audioSrc = battle.gameObject.AddComponent<AudioSource>();
				battle.clips = new AudioClip[7];
				for (int i = 0; i < 7; i++) battle.clips[i] = AudioClip.CreatePlaceholder("battle" + i, 0.5f);
				// The walk points lie 1 unit left and 1.1 right of at. Since at.x equals Arena.x,
				// the hero is expected at Arena.x+1.1, with the camera target's x following to one
				// decimal.
				battle.WalkPoints = new[] { Levels.Part("BattleWalk0", at + new Vector3(-1f, 0f, 0f)).transform, Levels.Part("BattleWalk1", at + new Vector3(1.1f, 0f, 0f)).transform };
				battle.CamFollow = Levels.Part("BattleCam", at).transform;
			});
			// The discharge becomes active within 1200 frames. By then she must have dropped to y
			// ≤ -1.2.
			Assert.True(EngineHost.RunUntil(() => battle.Wyladowanie.activeSelf, 1200));
			Assert.True(battle.Pajeczyca.transform.position.y <= -1.2f);
			Assert.Equal(Arena.x + 1.1f, battle.Violett.transform.position.x, 2);
			Assert.Equal(battle.Violett.transform.position.x, battle.CamFollow.position.x, 1);
			Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "movie", 3000));
			Assert.Equal("Outro", AdventureManager.Instance.MovieName);
			AssertNoExceptions();
		}

		[Fact]
		public void The_evaluator_has_no_expressions_of_its_own()
		{
			Load();
			Assert.IsType<FinalEvaluator>(AdventureScene.Instance.sceneEvaluator);
			AdventureManager.Instance.SetVariable(30431, 1);
			// With variable 30431 set to 1, expression 0 still evaluates to 0.
			Assert.Equal(0, AdventureScene.Instance.sceneEvaluator.EvaluateExpression(0));
		}
	}
}
