/*
 * Tests for the bathroom location. Build wires the cat and mouse clothes-pegs, the raft builder
 * with its single slot, the basin's sound player and the exit movie with its two cameras and
 * object lists. Some tests add their own items, such as the beaver, the brush tap, the raft and
 * the ladder, inside the same load callback. Cutscenes either call item methods or evaluate
 * expressions into Marker. Each test plays them through Play and then polls state with
 * EngineHost.RunUntil: the match list, the builder variable, the active camera, parents and
 * positions.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Violett.Tests
{
	public class LazienkaTests : GameTest
	{
		/// <summary>
		/// Item ids double as variable keys. Marker is the variable that the test cutscenes
		/// evaluate into.
		/// </summary>
		const int Rekin = 1001, Exit = 1002, Szczotka = 1005, Kran = 1006, Umywalka = 1007, Kot = 1010, Mysz = 1011, Tratwa = 1013, Builder = 1015, Drabina = 1017, Marker = 30144;
		/// <summary>
		/// The water, every peg's tail transform and, 0.6 units along x, the builder's slot all sit
		/// around this point.
		/// </summary>
		static readonly Vector3 Ogon = new Vector3(2f, 1f, 0f);

		/// <summary>
		/// Adds a SoundPlayer with its own AudioSource and placeholder clip on the component's
		/// object. It returns the component itself so the call can wrap a creation expression.
		/// </summary>
		static T WithSound<T>(T component) where T : Component
		{
			SoundPlayer player = component.gameObject.AddComponent<SoundPlayer>();
			player.audioSource = component.gameObject.AddComponent<AudioSource>();
			player.audioSource.clip = AudioClip.CreatePlaceholder("sfx", 0.5f);
			return component;
		}

		/// <summary>
		/// Builds a peg item with its idle clip on its own Animation, a separate peg part with idle
		/// and tail clips, and a system part. The system part's eight clips s0 to s7 are copied
		/// into systemClips in index order. The camera target, placement and item transform are one
		/// shared transform at Ogon.
		/// </summary>
		static LazienkaKlamerka Klamerka(LazienkaScene scene, int id, string name, Vector3 at, int addint)
		{
			LazienkaKlamerka k = WithSound(Levels.Item<LazienkaKlamerka>(id, at, Vector3.one));
			k.gameObject.AddComponent<Animation>().AddClip(AnimationClip.CreatePlaceholder("Klamerka_" + name + "_idle", 1f), "Klamerka_" + name + "_idle");
			k.lazienka = scene;
			k.klamerka = Levels.Part(name + "Klamerka", at, "Klamerka_" + name + "_idle", "Klamerka_" + name + "_prostuje_ogon");
			k.klamerkaSystem = Levels.Part(name + "System", at, "s0", "s1", "s2", "s3", "s4", "s5", "s6", "s7");
			k.systemClips = new AnimationClip[8];
			for (int i = 0; i < 8; i++) k.systemClips[i] = k.klamerkaSystem.animation.GetClip("s" + i);
			k.targetcamera = k.placement = k.ItemTransform = Levels.Part(name + "Ogon", Ogon).transform;
			// Levels.Current is read here because Klamerka runs inside the load callback, when the
			// current level already has its hero.
			k.violett = Levels.Current.Hero.transform;
			k.addint = addint;
			return k;
		}

		// The clothes-pegs that drop matches into the water, the raft builder that pulls them in, the basin and the exit movie.
		static void Build(Level l)
		{
			LazienkaScene scene = (LazienkaScene)l.Scene;
			scene.scene = Levels.Part("Wanna", Vector3.zero).transform;
			scene.water = Levels.Part("Woda", Ogon);
			// The match prefab waits far below the scene at y = -50 with its collider off.
			scene.zapalkaPrefab = Levels.Part("Zapalka", new Vector3(0f, -50f, 0f));
			scene.zapalkaPrefab.AddComponent<BoxCollider>().enabled = false;
			scene.piesSystem = Levels.Part("PiesSystem", Vector3.zero);
			// The dog string's idle clip is 30 s long; the first test moves its time to 10.5 s
			// before pulling.
			scene.piesSystem.AddComponent<Animation>().AddClip(AnimationClip.CreatePlaceholder("Sznurek_pies_idle", 30f), "Sznurek_pies_idle");
			scene.kot = Klamerka(scene, Kot, "kot", new Vector3(-4f, 1f, 4f), 1);
			scene.mysz = Klamerka(scene, Mysz, "mysz", new Vector3(-6f, 1f, 4f), 3);

			LazienkaTratwaBuilder builder = Levels.Item<LazienkaTratwaBuilder>(Builder, new Vector3(4f, 1f, -4f), Vector3.one);
			builder.scena = scene;
			builder.button = Levels.Part("BuilderButton", Vector3.zero).AddComponent<ButtonBase>();
			builder.button.broadCollider = builder.GetComponent<BroadcastCollider>();
			builder.violett = l.Hero.transform;
			builder.placement = Levels.Part("BuilderPlacement", new Vector3(4f, 0f, -3f)).transform;
			// The builder's only slot is at (2.6, 1, 0).
			builder.slots = new List<Transform> { Levels.Part("Slot", Ogon + new Vector3(0.6f, 0f, 0f)).transform };
			builder.tratwa = Levels.Part("Tratwa", new Vector3(4f, 0.5f, 0f));
			// The raft's collider starts disabled; the builder tests expect it enabled once the
			// builder variable reaches 4.
			builder.tratwa.AddComponent<BoxCollider>().enabled = false;

			LazienkaUmywalka umywalka = Levels.Item<LazienkaUmywalka>(Umywalka, new Vector3(-4f, 1f, -4f), Vector3.one);
			umywalka.player = WithSound(umywalka).GetComponent<SoundPlayer>();
			umywalka.audios = new[] { AudioClip.CreatePlaceholder("kapanie", 1f), AudioClip.CreatePlaceholder("kapanie2", 1f), AudioClip.CreatePlaceholder("woda", 1f) };
			LazienkaExitMovie exit = Levels.Item<LazienkaExitMovie>(Exit, new Vector3(-8f, 1f, -8f), Vector3.one);
			exit.umywalka = umywalka;
			// The exit movie reuses the scene's fade and the level camera as the scene camera, and
			// gets a separate movie camera 10 units up.
			exit.fade = l.Scene.fade;
			exit.mat = new Material(Shader.Find("Diffuse"));
			exit.effect = new Material(Shader.Find("Diffuse"));
			exit.sceCam = l.Camera;
			exit.movCam = Levels.Part("MovieCamera", new Vector3(0f, 10f, 0f)).AddComponent<Camera>();
			exit.lustro = new List<GameObject> { Levels.Part("Lustro", Vector3.zero) };
			exit.world = new List<GameObject> { Levels.Part("Swiat", Vector3.zero) };
		}

		/// <summary>
		/// Plays a cutscene and runs two frames, enough for its Call step to reach the item.
		/// </summary>
		static void Play(int cutscene) { AdventureScene.Instance.PlayCutscene(cutscene); EngineHost.Frames(2); }

		[Fact]
		public void Pulling_the_cat_peg_drops_a_match_that_the_builder_pulls_into_the_raft()
		{
			Level level = Levels.Load<LazienkaScene>(Location.Lazienka, Build,
				Levels.Root(90, "Sznur_kot", -1, AdventureCutsceneMode.Utility, null, Levels.Call(91, Kot, "Pulling")),
				Levels.Root(92, "Tratwa_Builder", -1, AdventureCutsceneMode.Utility, null, Levels.Call(93, Builder, "Pulling")));
			LazienkaScene scene = (LazienkaScene)level.Scene;
			// The builder variable starts at 3; reaching 4 is the sign the raft is finished.
			AdventureManager.Instance.SetVariable(Builder, 3);
			scene.piesSystem.animation["Sznurek_pies_idle"].time = 10.5f;
			// Five pulls are made, each waiting up to 120 frames for the peg's system animation to
			// stop and then one more frame. After that exactly one match must be in the scene's
			// list, carrying a LazienkaWaterScript.
			for (int i = 0; i < 5; i++)
			{
				Play(90);
				Assert.True(EngineHost.RunUntil(() => !scene.kot.klamerkaSystem.animation.isPlaying, 120));
				EngineHost.Frame();
			}
			Assert.Single(scene.zapalki);
			Assert.NotNull(scene.zapalki[0].GetComponent<LazienkaWaterScript>());
			// each tap on the builder pulls the floating match a bit nearer to the raft's slot
			for (int i = 0; i < 6 && AdventureManager.Instance.GetVariable(Builder) != 4; i++)
			{
				Play(92);
				EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(Builder) == 4, 300);
			}
			Assert.Equal(4, AdventureManager.Instance.GetVariable(Builder));
			Assert.Empty(scene.zapalki);
			Assert.True(GameObject.Find("Tratwa").collider.enabled);
			// After the raft is built the cat peg's collider is off and expression 11 evaluates to
			// 1.
			Assert.False(scene.kot.collider.enabled);
			Assert.Equal(1, BaseSceneEvaluator.CreateEvaluator(Location.Lazienka).EvaluateExpression(11));
			AssertNoExceptions();
		}

		[Fact]
		public void A_match_floating_at_the_raft_is_fitted_at_the_first_pull()
		{
			Level level = Levels.Load<LazienkaScene>(Location.Lazienka, Build,
				Levels.Root(92, "Tratwa_Builder", -1, AdventureCutsceneMode.Utility, null, Levels.Call(93, Builder, "Pulling")));
			LazienkaScene scene = (LazienkaScene)level.Scene;
			AdventureManager.Instance.SetVariable(Builder, 3);
			// The match is placed at (2.9, 1, 0), 0.3 units from the slot at x = 2.6, and this is
			// expected to be close enough to be fitted by one pull.
			GameObject match = Levels.Part("Zapalka1", Ogon + new Vector3(0.9f, 0f, 0f));
			match.AddComponent<BoxCollider>();
			scene.zapalki.Add(match);
			Play(92);
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(Builder) == 4, 300));
			Assert.True(GameObject.Find("Tratwa").collider.enabled);
			AssertNoExceptions();
		}

		[Fact]
		public void The_exit_movie_fades_to_the_mirror_camera_and_back_to_the_bathroom()
		{
			Level level = Levels.Load<LazienkaScene>(Location.Lazienka, Build,
				Levels.Root(94, "ExitIn", -1, AdventureCutsceneMode.Utility, null, Levels.Call(95, Exit, "FadeIn")),
				Levels.Root(96, "ExitOut", -1, AdventureCutsceneMode.Utility, null, Levels.Call(97, Exit, "FadeOut")));
			LazienkaExitMovie exit = AdventureScene.Instance.GetAdventureItem<LazienkaExitMovie>(Exit);
			// The mirror list starts inactive. FadeIn swaps the main camera to the movie camera,
			// activates the mirror and deactivates the world, then fades the material's alpha
			// below 0.02.
			Assert.False(exit.lustro[0].activeSelf);
			Play(94);
			Assert.True(EngineHost.RunUntil(() => Camera.main == exit.movCam, 120));
			Assert.True(exit.lustro[0].activeSelf);
			Assert.False(exit.world[0].activeSelf);
			Assert.True(EngineHost.RunUntil(() => exit.mat.color.a < 0.02f, 300));
			Play(96);
			Assert.True(EngineHost.RunUntil(() => Camera.main == level.Camera, 300));
			Assert.True(exit.world[0].activeSelf);
			// After FadeOut the basin player's clip is kapanie, the first of the basin's three
			// clips.
			Assert.Equal("kapanie", exit.umywalka.player.audioSource.clip.name);
			AssertNoExceptions();
		}

		// The beaver swimming between its nodes: the 6th is where it waits for a match, the rest node is where it drops it.
		[Fact]
		public void A_match_in_the_water_draws_the_beaver_which_snatches_it_and_drops_it_at_its_rest()
		{
			// bober is assigned inside the load callback, so it is set once Levels.Load returns.
			LazienkaBober bober = null;
			Level level = Levels.Load<LazienkaScene>(Location.Lazienka, l =>
			{
				Build(l);
				bober = WithSound(Levels.Part("Bober", Vector3.zero, "Plywanie", "LapanieZapalek").AddComponent<LazienkaBober>());
				bober.ItemId = Rekin;
				bober.scene = (LazienkaScene)l.Scene;
				bober.nodes = new Transform[6];
				// Nodes 0 to 4 sit at x = -1 to 3 along z = 1. Node 5, the attack node, is at z =
				// 0.2, and the rest node is at z = 0.6.
				for (int i = 0; i < 5; i++) bober.nodes[i] = Levels.Part("BoberNode" + i, new Vector3(i - 1f, 0f, 1f)).transform;
				bober.nodes[5] = Levels.Part("BoberAtak", new Vector3(0f, 0f, 0.2f)).transform;
				bober.nodeRest = Levels.Part("BoberRest", new Vector3(0f, 0f, 0.6f)).transform;
				bober.particleparent = Levels.Part("BoberSplash", Vector3.zero);
				bober.particles = new[] { bober.particleparent.AddComponent<ParticleSystem>(), Levels.Part("BoberSplash2", Vector3.zero).AddComponent<ParticleSystem>() };
				bober.jaw_zapalka_slot = Levels.Part("Jaw", Vector3.zero).transform;
				// The jaw slot is a child of the beaver, so a match parented to it moves with the
				// beaver.
				bober.jaw_zapalka_slot.parent = bober.transform;
				bober.water_tafla = Levels.Part("Tafla", Vector3.zero).transform;
				bober.parent = Levels.Part("BoberParent", new Vector3(-5f, 0f, -5f)).transform;
			},
				Levels.Root(98, "Bober_Schowany", -1, AdventureCutsceneMode.Utility, null, Levels.Call(99, Rekin, "SetCylce", 0)));
			LazienkaScene scene = (LazienkaScene)level.Scene;
			// The match at z = 0.4 lies between the attack node and the rest node. Adding it to
			// the scene's list is all that is needed to draw the beaver.
			GameObject match = Levels.Part("Zapalka0", new Vector3(0f, 0f, 0.4f));
			scene.zapalki.Add(match);
			// The beaver removes the match from the list, holds it in its jaw while eating, then
			// releases it, leaving it with no parent, within 0.2 units of the rest node.
			Assert.True(EngineHost.RunUntil(() => scene.zapalki.Count == 0, 300));
			Assert.Equal(LazienkaBober.LazienkaBobrState.eating, bober.state);
			Assert.Equal(bober.jaw_zapalka_slot, match.transform.parent);
			Assert.True(bober.animation.IsPlaying("LapanieZapalek"));
			Assert.True(EngineHost.RunUntil(() => bober.state == LazienkaBober.LazienkaBobrState.swiming, 300));
			Assert.Null(match.transform.parent);
			Assert.True(Vector3.Distance(bober.transform.position, bober.nodeRest.position) <= 0.2f);
			// SetCylce with 0 returns the beaver to state none at its parent's position (-5, 0,
			// -5).
			Play(98);
			Assert.Equal(LazienkaBober.LazienkaBobrState.none, bober.state);
			Assert.Equal(bober.parent.position, bober.transform.position);
			AssertNoExceptions();
		}

		// The tap takes the brush into the hero's hand (1) or back into its slot (0).
		[Theory]
		[InlineData(1)]
		[InlineData(0)]
		public void The_tap_moves_the_brush_into_the_hand_or_back_into_its_slot(int toHand)
		{
			LazienkaKurek kurek = null;
			Levels.Load<LazienkaScene>(Location.Lazienka, l =>
			{
				Build(l);
				kurek = Levels.Item<LazienkaKurek>(Kran, new Vector3(-6f, 1f, -2f), Vector3.one);
				kurek.szczotka = Levels.Part("Szczotka", new Vector3(-5f, 1f, -1f)).transform;
				kurek.ViolettHand = Levels.Part("ViolettHand", new Vector3(0f, 1f, 0f)).transform;
				kurek.ViolettHand.parent = l.Hero.transform;
				kurek.KurekSlot = Levels.Part("KurekSlot", new Vector3(-6f, 1f, -2f)).transform;
			},
				Levels.Root(60, "Szczotka", -1, AdventureCutsceneMode.Utility, null, Levels.Call(61, Kran, "ChangeParent", toHand)));
			Play(60);
			// ChangeParent reparents the brush at once, as checked right after Play. Its position
			// then moves to the target over frames, until it is within 0.02 units.
			Transform target = toHand == 1 ? kurek.ViolettHand : kurek.KurekSlot;
			Assert.Equal(target, kurek.szczotka.parent);
			Assert.True(EngineHost.RunUntil(() => Vector3.Distance(kurek.szczotka.position, target.position) < 0.02f, 120));
			AssertNoExceptions();
		}

		// The raft trip: the hero sits on the raft while it sails, climbs from it onto the soap ladder along the raft's curve,
		// later climbs down the ladder onto the raft for the way back and jumps off onto the coast.
		[Fact]
		public void The_hero_rides_the_raft_climbs_off_along_its_curve_and_comes_back_over_the_ladder_to_the_coast()
		{
			LazienkaTratwa tratwa = null;
			LazienkaDrabina drabina = null;
			Level level = Levels.Load<LazienkaScene>(Location.Lazienka, l =>
			{
				Build(l);
				// The hero gets a CurvePathMover with a looker, which the raft and ladder use to
				// move it along their curves.
				l.Hero.gameObject.AddComponent<CurvePathMover>().looker = l.Hero.gameObject.AddComponent<CurvePathLooker>();
				tratwa = Levels.Item<LazienkaTratwa>(Tratwa, new Vector3(3f, 0.5f, 0f), Vector3.one);
				tratwa.violett = l.Controller;
				tratwa.sequence = Levels.Part("SwimSequence", Vector3.zero, "SwimSeqence", "SwimSeqenceBack");
				tratwa.sequence.animation.clip = tratwa.sequence.animation.GetClip("SwimSeqence");
				tratwa.parent = Levels.Part("TratwaSeat", new Vector3(3f, 0.5f, 0f)).transform;
				// The seat is a child of the swim sequence, so the hero seated on it moves with
				// the sequence's animation.
				tratwa.parent.parent = tratwa.sequence.transform;
				// The raft curve rises from (3.5, 0.5, 1) to (4, 2, 3), the point the hero is
				// expected to reach after climbing off.
				tratwa.curve = Levels.CurvePath("TratwaCurve", Vector3.zero, Vector3.zero, new Vector3(3.5f, 0.5f, 1f), new Vector3(4f, 1f, 1.5f), new Vector3(4f, 2f, 2f), new Vector3(4f, 2f, 3f));
				drabina = Levels.Item<LazienkaDrabina>(Drabina, new Vector3(4f, 1f, 4f), Vector3.one);
				drabina.violett = l.Controller;
				drabina.sequence = tratwa.sequence;
				drabina.parent = tratwa.parent;
				// The ladder curve runs the same way back down to (3.5, 0.5, 1). The coast curve
				// ends at (-1, 0, 0), where the hero is expected to land.
				drabina.curve = Levels.CurvePath("DrabinaCurve", Vector3.zero, new Vector3(4f, 1.5f, 2.5f), new Vector3(4f, 1f, 2f), new Vector3(4f, 0.5f, 1.5f), new Vector3(3.5f, 0.5f, 1f), Vector3.zero);
				drabina.curve2 = Levels.CurvePath("CoastCurve", Vector3.zero, new Vector3(1f, 0.5f, 0.5f), new Vector3(-1f, 0f, 0f));
			},
				Levels.Root(50, "NaTratwe", -1, AdventureCutsceneMode.Utility, null, Levels.Call(51, Tratwa, "MoveViolettOnRaft")),
				Levels.Root(52, "ZTratwy", -1, AdventureCutsceneMode.Utility, null, Levels.Call(53, Tratwa, "MoveViolettOnLader")),
				Levels.Root(47, "NaDrabinie", -1, AdventureCutsceneMode.Utility, null, Levels.Evaluate(471, Marker, 4)),
				Levels.Root(54, "ZDrabiny", -1, AdventureCutsceneMode.Utility, null, Levels.Call(55, Drabina, "MoveViolettOnLader")),
				Levels.Root(45, "Powrot", -1, AdventureCutsceneMode.Utility, null, Levels.Call(451, Drabina, "JumpOnCoast")),
				Levels.Root(46, "NaBrzegu", -1, AdventureCutsceneMode.Utility, null, Levels.Evaluate(461, Marker, 10)));
			Transform hero = level.Hero.transform;
			Play(50);
			// Once seated the hero's parent is the seat and the hero sits exactly on it, with the
			// controller in state Deffered while the sequence plays.
			Assert.Equal(tratwa.parent, hero.parent);
			Assert.Equal(tratwa.parent.position, hero.position);
			Assert.True(tratwa.sequence.animation.IsPlaying("SwimSeqence"));
			Assert.Equal(NPCController.State.Deffered, level.Controller.state);

			Play(52);
			Assert.Null(hero.parent);
			// The test never plays cutscenes 47 or 46 itself; it only waits for Marker to take the
			// values 7 and then 3.
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(Marker) == 7, 300));
			Assert.True(Vector3.Distance(hero.position, new Vector3(4f, 2f, 3f)) < 0.05f);
			Assert.Equal(NPCController.State.Idle, level.Controller.state);

			Play(54);
			// The ladder sends the hero back to the seat while the sequence plays its backward
			// clip. Jumping off the raft clears the parent and returns the controller to Idle.
			Assert.True(EngineHost.RunUntil(() => tratwa.sequence.animation.IsPlaying("SwimSeqenceBack"), 300));
			Assert.Equal(drabina.parent, hero.parent);
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(Marker) == 3, 300));
			Assert.Null(hero.parent);
			Assert.True(Vector3.Distance(hero.position, new Vector3(-1f, 0f, 0f)) < 0.05f);
			Assert.Equal(NPCController.State.Idle, level.Controller.state);
			AssertNoExceptions();
		}

		/// <summary>
		/// Worked rows: expressions 1 and 2 both read 1021 at value 7 and answer 1 and 0.
		/// Expressions 9 and 11 both read the builder variable 1015 at value 3 and answer 1 and 0.
		/// </summary>
		[Theory]
		[InlineData(1, 1021, 7, 1)]
		[InlineData(2, 1021, 7, 0)]
		[InlineData(9, 1015, 3, 1)]
		[InlineData(11, 1015, 3, 0)]
		public void The_evaluator_answers_from_the_variables(int expression, int variable, int value, int expected)
		{
			Levels.Load<LazienkaScene>(Location.Lazienka, Build);
			AdventureManager.Instance.SetVariable(variable, value);
			Assert.Equal(expected, BaseSceneEvaluator.CreateEvaluator(Location.Lazienka).EvaluateExpression(expression));
			AssertNoExceptions();
		}
	}
}
