/*
 * Checks the Bawialnia location by loading BawialniaScene through Levels.Load, with a callback
 * that builds scene objects by hand and with cutscenes made by Levels.Root, then driving it with
 * cutscenes, clicks and frame steps. One test follows the machine from the pistol's Activate
 * through m.kuchenka, m.zapadka, m.zapalniczka and m.lont1. Another lays out the minigame board
 * with eight charges and one empty slot, then checks that a click moves a charge into the free
 * field. A theory checks the scene evaluator's answers against variable values.
 */
using UnityEngine;
using Xunit;

namespace Violett.Tests
{
	public class BawialniaTests : GameTest
	{
		/// <summary>
		/// Kuchenka and MiniGame serve as item ids for Levels.Item and Levels.Root, and Kuchenka
		/// also as a variable id in the evaluator theory; Solved is used only as a variable id.
		/// </summary>
		const int Kuchenka = 1408, MiniGame = 1431, Solved = 30245;

		// A part of the Goldberg machine with its clips and its sound.
		static T Basic<T>(string name, params string[] clips) where T : BawialniaBasic
		{
			// The names after the position become the part's animation clips, which callers later
			// fetch by name with animation.GetClip.
			GameObject go = Levels.Part(name, Vector3.zero, clips);
			SoundPlayer sound = go.AddComponent<SoundPlayer>();
			sound.audioSource = go.AddComponent<AudioSource>();
			// A one-second placeholder clip, named after the part, gives the SoundPlayer's source
			// something to play.
			sound.audioSource.clip = AudioClip.CreatePlaceholder(name, 1f);
			return go.AddComponent<T>();
		}

		// The machine's chain from the pistol to the first fuse, and the stove door item, as the Bawialnia scene holds them.
		static BawialniaGoldbergMachine BuildMachine(Level l)
		{
			BawialniaGoldbergMachine m = Levels.Part("Machine", Vector3.zero).AddComponent<BawialniaGoldbergMachine>();
			m.sruba = Basic<BawialniaSruba>("Sruba");
			m.pistolet = Basic<BawialniaPistolet>("Pistolet", "Shoot");
			// The clip fields must hold the very clips that Basic registered under these names;
			// the other parts below follow the same pattern.
			m.pistolet.clipShoot = m.pistolet.animation.GetClip("Shoot");
			m.pistolet.parent = Levels.Part("PistoletParent", Vector3.zero).transform;
			m.pistolet.button = Levels.Clickable("PistoletButton", new Vector3(8f, 1f, 8f), Vector3.one).gameObject.AddComponent<ButtonBase>();
			m.pistolet.button.broadCollider = m.pistolet.button.GetComponent<BroadcastCollider>();
			m.kuchenka = Basic<BawialniaKuchenka>("Kuchenka", "OpenHalf", "OpenFull");
			m.kuchenka.clipOpenHalf = m.kuchenka.animation.GetClip("OpenHalf");
			m.kuchenka.clipOpenFull = m.kuchenka.animation.GetClip("OpenFull");
			// One zapadka object is shared by the machine and by kuchenka, so the test's checks on
			// m.zapadka see what kuchenka does to it.
			m.zapadka = m.kuchenka.zapadka = Basic<BawialniaZapadka>("Zapadka", "Open");
			m.zapadka.clipOpen = m.zapadka.animation.GetClip("Open");
			m.zapalniczka = Basic<BawialniaZapalniczka>("Zapalniczka", "Strike");
			m.zapalniczka.clip = m.zapalniczka.animation.GetClip("Strike");
			m.zapalniczka.fire = Levels.Part("Fire", Vector3.zero);
			// fire starts inactive, and the first test waits for it to turn active as the sign
			// that zapalniczka has struck.
			m.zapalniczka.fire.SetActive(false);
			m.lont1 = Basic<BawialniaLont>("Lont1", "Burn");
			m.lont1.clipBurnIt = m.lont1.animation.GetClip("Burn");
			// The spark starts at x = -4, the first waypoint; with speedMult 0.05 the test allows
			// up to 400 frames for it to pass x = -0.1.
			m.lont1.mover = Levels.Part("Spark", new Vector3(-4f, 1f, 0f)).AddComponent<CurvePathMover>();
			m.lont1.mover.speedMult = 0.05f;
			CurvePaths path = m.zapalniczka.lontPath = Levels.Part("LontPath", Vector3.zero).AddComponent<CurvePaths>();
			// Waypoint i lies at x = -4 + 2i, so i = 0, 1, 2 give -4, -2 and 0; passing -0.1 means
			// the spark is close to the last one.
			for (int i = 0; i < 3; i++) path.waypoints.Add(Levels.Part("LontWaypoint" + i, new Vector3(-4f + 2f * i, 1f, 0f)).AddComponent<WayPoint>());
			AdventureDzwiczki door = Levels.Item<AdventureDzwiczki>(Kuchenka, new Vector3(4f, 1f, 4f), Vector3.one);
			// The door item points to the same kuchenka, so cutscene 1's call on item Kuchenka
			// acts on the machine's part.
			door.kuchenka = m.kuchenka;
			door.gameObject.AddComponent<SoundPlayer>().audioSource = door.gameObject.AddComponent<AudioSource>();
			return m;
		}

		[Fact]
		public void The_half_open_stove_hit_by_the_pistol_runs_the_trapdoor_the_lighter_and_the_fuse()
		{
			BawialniaGoldbergMachine m = null;
			// BuildMachine runs inside the load callback, so m is set by the time Load returns;
			// cutscene 1 calls ZmienPolozenie with 0 on item Kuchenka.
			Levels.Load<BawialniaScene>(Location.Bawialnia, l => m = BuildMachine(l),
				Levels.Root(1, "Dzwiczki", Kuchenka, AdventureCutsceneMode.Utility, null, Levels.Call(2, Kuchenka, "ZmienPolozenie", 0)));
			AdventureScene.Instance.PlayCutscene(1);
			// Two frames let cutscene 1 run before kuchenka's state is checked.
			EngineHost.Frames(2);
			Assert.Equal(BawialniaKuchenka.State.DoPolowy, m.kuchenka.state);

			// The shot of the pistol, aimed at the stove (its clip's event in the scene).
			m.pistolet.parent.rotation = Quaternion.Euler(40f, 0f, 340f);
			// Activate stands in for the shot clip's event, and the rotation set just above is the
			// aim in force when it runs.
			m.pistolet.Activate();
			// No frame runs between Activate and this check, so the hit must change kuchenka's
			// state within the call itself.
			Assert.Equal(BawialniaKuchenka.State.Otwarte, m.kuchenka.state);
			Assert.True(EngineHost.RunUntil(() => m.zapalniczka.fire.activeSelf, 200));
			// Either clip may still be playing when fire appears, so the check accepts either one.
			Assert.True(m.zapadka.animation.IsPlaying("Open") || m.zapalniczka.animation.IsPlaying("Strike"));
			Assert.True(m.lont1.animation.IsPlaying("Burn"));
			Assert.True(EngineHost.RunUntil(() => m.lont1.mover.transform.position.x > -0.1f, 400));
			AssertNoExceptions();
		}

		/// <summary>
		/// Every charge starts at the same clickable spot (0, 1, -8), away from the fields; the
		/// test later finds the moved charge at a field's position.
		/// </summary>
		static MiniLadunek Charge(BawialniaMiniGiera game, MiniLadunek.Ladunek ladunek, int i, Level l)
		{
			MiniLadunek charge = Levels.Clickable("Ladunek" + i, new Vector3(0f, 1f, -8f), new Vector3(1.5f, 1f, 1.5f)).gameObject.AddComponent<MiniLadunek>();
			charge.button = charge.gameObject.AddComponent<ButtonBase>();
			charge.button.broadCollider = charge.GetComponent<BroadcastCollider>();
			charge.ladunek = ladunek;
			charge.minig = game;
			// The charge's npc is the level's hero.
			charge.npc = l.Hero;
			return charge;
		}

		[Fact]
		public void Clicking_a_charge_moves_it_to_the_free_field_and_the_right_rows_light_the_minigame()
		{
			BawialniaMiniGiera game = null;
			MiniLadunek.Ladunek D = MiniLadunek.Ladunek.Dodatni, U = MiniLadunek.Ladunek.Ujemny, N = MiniLadunek.Ladunek.Neutralny;
			// Cutscene 24 on item MiniGame calls AcceptMove with 0.
			Levels.Load<BawialniaScene>(Location.Bawialnia, l =>
			{
				AdventureManager.Instance.SetVariable(Solved, 1); // solved before: the charges lie in list order
				game = Levels.Item<BawialniaMiniGiera>(MiniGame, new Vector3(8f, 0f, -8f), Vector3.one);
				game.greenLight = Levels.Part("Green", Vector3.zero);
				game.redLight = Levels.Part("Red", Vector3.zero);
				game.powerOnParticle = Levels.Part("Particle", Vector3.zero).AddComponent<ParticleSystem>();
				// rows holds the very arrays assigned to polaY0, polaY1 and polaY2, so filling
				// rows fills the game's fields: field (i, j) lies at x = -3 + 3j, z = 3 - 3i, so
				// polaY2[2] is at (3, 1, -3).
				Transform[][] rows = { game.polaY0 = new Transform[3], game.polaY1 = new Transform[3], game.polaY2 = new Transform[3] };
				for (int i = 0; i < 3; i++)
					for (int j = 0; j < 3; j++) rows[i][j] = Levels.Part("Pole" + i + j, new Vector3(-3f + 3f * j, 1f, 3f - 3f * i)).transform;
				// Eight charges plus the null added below make nine entries, one for each field of
				// the 3 by 3 board.
				MiniLadunek.Ladunek[] order = { D, D, D, N, N, U, U, U };
				game.ladunki = new System.Collections.Generic.List<MiniLadunek>();
				for (int i = 0; i < order.Length; i++) game.ladunki.Add(Charge(game, order[i], i, l));
				// The null ninth entry is the free field, polaY2[2].
				game.ladunki.Add(null);
			}, Levels.Root(24, "MiniGame_Move", MiniGame, AdventureCutsceneMode.Utility, null, Levels.Call(25, MiniGame, "AcceptMove", 0)));
			EngineHost.Frames(3);
			// After load the green light is switched off and Solved is reset to 0, so the checks
			// below see only what the click does.
			game.greenLight.SetActive(false);
			AdventureManager.Instance.SetVariable(Solved, 0);

			// (3, 1, 0) is polaY1[2]; in list order that field holds charge 5, the first U, with
			// the free field (entry 8) right below it at polaY2[2].
			Levels.ClickWorld(new Vector3(3f, 1f, 0f));
			// The click alone sets Solved back to 1.
			Assert.Equal(1, AdventureManager.Instance.GetVariable(Solved));
			Assert.True(EngineHost.RunUntil(() => game.greenLight.activeSelf, 100));
			MiniLadunek moved = GameObject.Find("Ladunek5").GetComponent<MiniLadunek>();
			// y is 2, the row of the free field the charge moved into.
			Assert.Equal(2, moved.y);
			// (3, 1, -3) is polaY2[2], the former free field.
			Assert.True(EngineHost.RunUntil(() => Vector3.Distance(moved.transform.position, new Vector3(3f, 1f, -3f)) < 0.02f, 200));
			AssertNoExceptions();
		}

		/// <summary>
		/// Each row sets one variable, then compares the evaluator's result for one expression id;
		/// for example, expression 5 gives 1 with Kuchenka at 7 and 0 with it at 0.
		/// </summary>
		[Theory]
		[InlineData(5, Kuchenka, 7, 1)]
		[InlineData(5, Kuchenka, 0, 0)]
		[InlineData(33, Solved, 1, 1)]
		[InlineData(33, Solved, 0, 0)]
		public void The_evaluator_answers_from_the_variables(int expression, int variable, int value, int expected)
		{
			// No builder and no cutscenes are passed, since only the scene and the variables are
			// needed.
			Levels.Load<BawialniaScene>(Location.Bawialnia);
			AdventureManager.Instance.SetVariable(variable, value);
			Assert.Equal(expected, AdventureScene.Instance.sceneEvaluator.EvaluateExpression(expression));
		}
	}
}
