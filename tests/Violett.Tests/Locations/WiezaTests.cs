/*
 * Tests for the tower location. Load builds an elevator with two stops, seven levers and sound, a
 * burner fire control, one lever item, and a ball whose animation event changes a child's render
 * queue. The tests grant the water power and put out the burner, send the elevator up with a
 * lever, and release a blocked elevator cutscene. Plain theories check the lever-to-range lookup
 * and evaluator expressions. The elevator cutscene nodes hold their root until the wait node they
 * are synced to is satisfied, which is why Temp changes only after the elevator arrives.
 */
using UnityEngine;
using Xunit;

namespace Violett.Tests
{
	public class WiezaTests : GameTest
	{
		/// <summary>
		/// Wieza, Wajcha1 and Winda are item ids and Winda is also a variable. The rest are
		/// variables only.
		/// </summary>
		const int Wieza = 3800, Wajcha1 = 3802, Winda = 3808, WindaTarget = 30422, HasWaterPower = 30009, Temp = 30428;

		// Lever 1's OnClick sets it on (expression 2: 1) and tells the elevator, then its elevator cutscene holds the root
		// until the wait it is synced to sees the elevator at stop 1 (expression 71), and sets Temp (expression 2: 1);
		// the elevator's stop 1 (cutscene 4 + 1) records where it stands (expression 2: 1); 20 gives Violett the water
		// power (the scene's HasPower); 6 syncs an elevator cutscene to a wait that is over at once (65: at stop 0).
		static readonly Cut[] Cutscenes =
		{
			Levels.Root(1, "Wajcha_1", Wajcha1, AdventureCutsceneMode.OnClick, null, Levels.Evaluate(10, Wajcha1, 2), Levels.Call(11, Winda, "WajchaChanged", 1),
				Levels.WaitFor(12, 0, 71), Elevator(13, 12), Levels.Evaluate(14, Temp, 2)),
			Levels.Root(6, "Winda_stoi", -1, AdventureCutsceneMode.Utility, null, Levels.WaitFor(60, 0, 65), Elevator(61, 60), Levels.Evaluate(62, Temp, 2)),
			Levels.Root(5, "Winda_Stop_1", -1, AdventureCutsceneMode.Utility, null, Levels.Evaluate(50, Winda, 2)),
			Levels.Root(20, "Moc_wody", -1, AdventureCutsceneMode.Utility, null, Levels.Call(21, Wieza, "HasPower", 1)),
		};

		/// <summary>
		/// A blocker node whose first field is the id of the wait node it is synced to. Three -1
		/// fields follow, and last comes the elevator's object name, built with the "Item" + id
		/// naming that Levels.Item objects use.
		/// </summary>
		static Cut Elevator(int id, int syncId)
		{
			return Levels.Node(CutsceneType.WiezaElevator, id, CutsceneFlags.Blocker, w => { w.Write(syncId); w.Write(-1); w.Write(-1); w.Write(-1); w.Write("Item" + Winda); });
		}

		/// <summary>
		/// Makes count parts named name0, name1 and so on, all at (9, 0, 9) and all carrying the
		/// given clips.
		/// </summary>
		static GameObject[] Parts(string name, int count, params string[] clips)
		{
			GameObject[] parts = new GameObject[count];
			// Lever 0 is named "Wajcha0".
			for (int i = 0; i < count; i++) parts[i] = Levels.Part(name + i, new Vector3(9f, 0f, 9f), clips);
			return parts;
		}

		/// <summary>
		/// Returns the loaded scene, so callers can reach the elevator and the fire control.
		/// </summary>
		static WiezaScene Load()
		{
			Levels.Load<WiezaScene>(Location.Wieza, l =>
			{
				WiezaScene scene = (WiezaScene)l.Scene;
				scene.ItemId = Wieza;
				scene.violett = l.Hero;
				l.Hero.layerVariableName = "ViolettLayer";
				WiezaWinda winda = scene.winda = Levels.Item<WiezaWinda>(Winda, new Vector3(8f, 1f, -8f), Vector3.one);
				winda.wariant = winda.gameObject.AddComponent<WiezaWarianty>();
				winda.range = new WiezaWinda.ElevatorMinMax[5];
				// Five ranges, all with min 0 and max 0 except range 3, whose max of 1 is the only
				// one that reaches stop 1.
				for (int i = 0; i < 5; i++) winda.range[i] = new WiezaWinda.ElevatorMinMax { min = 0, max = i == 3 ? 1 : 0 };
				// The stops sit at heights 0 and 4. The first test expects the elevator bone at 4
				// + yOffset once the elevator reaches stop 1.
				winda.stop = new[] { Levels.Part("Stop0", new Vector3(8f, 0f, -8f)).transform, Levels.Part("Stop1", new Vector3(8f, 4f, -8f)).transform };
				winda.elevatorBone = Levels.Part("ElevatorBone", new Vector3(8f, 0f, -8f)).transform;
				// Seven levers, one for each character of the lever strings in the range theory.
				winda.wajcha = Parts("Wajcha", 7, "wajcha_on", "wajcha_off");
				winda.engine = Parts("Engine", 2, "winda_maszyna");
				winda.wheel = Parts("Wheel", 2, "winda_kolo");
				winda.violettNPC = l.Hero;
				GameObject sound = Levels.Part("WindaSound", winda.transform.position);
				winda.windaSound = sound.AddComponent<SoundPlayer>();
				winda.windaSound.audioSource = sound.AddComponent<AudioSource>();
				// A 2-second placeholder clip gives the sound player something to play, so
				// IsPlaying can be asserted while the elevator moves.
				winda.windaSound.audioSource.clip = AudioClip.CreatePlaceholder("winda", 2f);

				WiezaFireControl fire = scene.fireControl = Levels.Part("FireControl", Vector3.zero).AddComponent<WiezaFireControl>();
				fire.palnik = Parts("Palnik", 1, "fire_up", "fire_down");
				// The burner point sits at (3, 0, 0). The first test clicks (3, 0, 0.3) to walk
				// Violett next to it.
				fire.palnikTransform = Levels.Part("PalnikPoint", new Vector3(3f, 0f, 0f)).transform;
				fire.violett = l.Hero.transform;
				fire.powerBalls = new Collider[] { Levels.Part("PowerBall", new Vector3(3f, 1f, -3f)).AddComponent<SphereCollider>() };
				fire.fireColliders = new Collider[] { Levels.Part("Fire", new Vector3(3f, 1f, -3f)).AddComponent<SphereCollider>() };
				fire.shieldParticle = new[] { Levels.Part("Shield", Vector3.zero).AddComponent<ParticleSystem>() };
				// The lever item at (-8, 1, 8); a click at (-8, 2, 8) plays cutscene 1.
				Levels.Item<AdventureItem>(Wajcha1, new Vector3(-8f, 1f, 8f), new Vector3(2f, 2f, 2f));

				// a ball whose animation moves its mesh (a child) to another render queue half way
				GameObject kulka = Levels.Part("Kulka", new Vector3(-3f, 1f, -3f));
				AnimationClip clip = AnimationClip.CreatePlaceholder("kulka_wpada", 1f);
				// The event fires half way through the 1-second clip and passes 10. The second
				// test expects the queue to go from 3000 to 3010 after 30 frames.
				clip.AddEvent(new AnimationEvent { time = 0.5f, functionName = "ChangeRenderQueue", intParameter = 10 });
				kulka.AddComponent<Animation>().AddClip(clip, "kulka_wpada");
				GameObject mesh = Levels.Part("KulkaMesh", kulka.transform.position);
				mesh.transform.parent = kulka.transform;
				mesh.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Diffuse"));
				// The event lands on the ball, and WiezaKulkaEvent forwards it to the
				// MaterialRenderQueue on the child mesh.
				kulka.AddComponent<WiezaKulkaEvent>().renderQeueue = mesh.AddComponent<MaterialRenderQueue>();
			}, Cutscenes);
			return (WiezaScene)Levels.Current.Scene;
		}

		[Fact]
		public void The_water_power_quenches_the_burner_when_violett_comes_near_and_a_lever_sends_the_elevator_up()
		{
			WiezaScene scene = Load();
			WiezaFireControl fire = scene.fireControl;
			Assert.Equal(WiezaWinda.ElevatorState.Standing, scene.winda.CurrState);
			Assert.True(fire.fireColliders[0].enabled);

			AdventureScene.Instance.PlayCutscene(20);
			// One frame passes before HasWaterPower is read.
			EngineHost.Frame();
			Assert.Equal(16, AdventureManager.Instance.GetVariable(HasWaterPower));
			Levels.ClickWorld(new Vector3(3f, 0f, 0.3f));
			Assert.True(EngineHost.RunUntil(() => !fire.fireColliders[0].enabled, 600));
			Assert.True(fire.powerBalls[0].enabled);
			Assert.True(fire.shieldParticle[0].enableEmission);

			Levels.ClickWorld(new Vector3(-8f, 2f, 8f));
			Assert.True(EngineHost.RunUntil(() => scene.winda.CurrState == WiezaWinda.ElevatorState.MovingUp, 120));
			Assert.Equal(1, AdventureManager.Instance.GetVariable(WindaTarget));
			Assert.True(scene.winda.windaSound.IsPlaying);
			// Still 0 while the blocker elevator node holds the root, because wait node 12 needs
			// expression 71, the elevator at stop 1.
			Assert.Equal(0, AdventureManager.Instance.GetVariable(Temp));
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(Winda) == 1, 1200));
			Assert.Equal(WiezaWinda.ElevatorState.Waiting, scene.winda.CurrState);
			Assert.Equal(4f + scene.winda.yOffset, scene.winda.elevatorBone.position.y, 2);
			// Once the elevator stands at stop 1, the root resumes and node 14 sets Temp to 1
			// within a few frames.
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(Temp) == 1, 5));
			AssertNoExceptions();
		}

		[Fact]
		public void An_elevator_cutscene_whose_sync_is_over_lets_its_root_go_and_the_balls_animation_moves_its_render_queue()
		{
			Load();
			// The Winda variable starts at 0, so expression 65 holds at once, as the theory row
			// (65, Winda, 0, 1) shows. The blocker then lets the root go straight away.
			CutsceneManager.Instance.PlayCutscene(6);
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(Temp) == 1, 5));

			GameObject kulka = GameObject.Find("Kulka");
			Material material = kulka.transform.GetChild(0).renderer.material;
			Assert.Equal(3000, material.renderQueue);
			kulka.animation.Play("kulka_wpada");
			EngineHost.Frames(30);
			Assert.Equal(3010, material.renderQueue);
			AssertNoExceptions();
		}

		[Theory]
		[InlineData("1000110", 0)]
		[InlineData("1111000", 4)]
		[InlineData("0100000", -1)]
		public void The_levers_pick_the_elevators_range(string levers, int range)
		{
			// A fresh component is enough for the lookup. "0100000" matches no range and yields
			// -1.
			Assert.Equal(range, new GameObject("W").AddComponent<WiezaWarianty>().GetRangeId(levers));
		}

		[Theory]
		[InlineData(5, 3801, 1, 1)]        // lever 0 on
		[InlineData(5, 3801, 0, 0)]
		[InlineData(65, Winda, 0, 1)]      // the elevator stands at stop 0
		[InlineData(65, Winda, 9, 0)]
		public void The_evaluator_answers_from_the_variables(int expression, int variable, int value, int expected)
		{
			Load();
			AdventureManager.Instance.SetVariable(variable, value);
			Assert.Equal(expected, AdventureScene.Instance.sceneEvaluator.EvaluateExpression(expression));
		}
	}
}
