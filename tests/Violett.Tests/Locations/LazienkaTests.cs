using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Violett.Tests
{
	public class LazienkaTests : GameTest
	{
		const int Umywalka = 1007, Kot = 1010, Mysz = 1011, Builder = 1015, Exit = 1002;
		static readonly Vector3 Ogon = new Vector3(2f, 1f, 0f);

		static T WithSound<T>(T component) where T : Component
		{
			SoundPlayer player = component.gameObject.AddComponent<SoundPlayer>();
			player.audioSource = component.gameObject.AddComponent<AudioSource>();
			player.audioSource.clip = AudioClip.CreatePlaceholder("sfx", 0.5f);
			return component;
		}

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
			scene.zapalkaPrefab = Levels.Part("Zapalka", new Vector3(0f, -50f, 0f));
			scene.zapalkaPrefab.AddComponent<BoxCollider>().enabled = false;
			scene.piesSystem = Levels.Part("PiesSystem", Vector3.zero);
			scene.piesSystem.AddComponent<Animation>().AddClip(AnimationClip.CreatePlaceholder("Sznurek_pies_idle", 30f), "Sznurek_pies_idle");
			scene.kot = Klamerka(scene, Kot, "kot", new Vector3(-4f, 1f, 4f), 1);
			scene.mysz = Klamerka(scene, Mysz, "mysz", new Vector3(-6f, 1f, 4f), 3);

			LazienkaTratwaBuilder builder = Levels.Item<LazienkaTratwaBuilder>(Builder, new Vector3(4f, 1f, -4f), Vector3.one);
			builder.scena = scene;
			builder.button = Levels.Part("BuilderButton", Vector3.zero).AddComponent<ButtonBase>();
			builder.button.broadCollider = builder.GetComponent<BroadcastCollider>();
			builder.violett = l.Hero.transform;
			builder.placement = Levels.Part("BuilderPlacement", new Vector3(4f, 0f, -3f)).transform;
			builder.slots = new List<Transform> { Levels.Part("Slot", Ogon + new Vector3(0.6f, 0f, 0f)).transform };
			builder.tratwa = Levels.Part("Tratwa", new Vector3(4f, 0.5f, 0f));
			builder.tratwa.AddComponent<BoxCollider>().enabled = false;

			LazienkaUmywalka umywalka = Levels.Item<LazienkaUmywalka>(Umywalka, new Vector3(-4f, 1f, -4f), Vector3.one);
			umywalka.player = WithSound(umywalka).GetComponent<SoundPlayer>();
			umywalka.audios = new[] { AudioClip.CreatePlaceholder("kapanie", 1f), AudioClip.CreatePlaceholder("kapanie2", 1f), AudioClip.CreatePlaceholder("woda", 1f) };
			LazienkaExitMovie exit = Levels.Item<LazienkaExitMovie>(Exit, new Vector3(-8f, 1f, -8f), Vector3.one);
			exit.umywalka = umywalka;
			exit.fade = l.Scene.fade;
			exit.mat = new Material(Shader.Find("Diffuse"));
			exit.effect = new Material(Shader.Find("Diffuse"));
			exit.sceCam = l.Camera;
			exit.movCam = Levels.Part("MovieCamera", new Vector3(0f, 10f, 0f)).AddComponent<Camera>();
			exit.lustro = new List<GameObject> { Levels.Part("Lustro", Vector3.zero) };
			exit.world = new List<GameObject> { Levels.Part("Swiat", Vector3.zero) };
		}

		static void Play(int cutscene) { AdventureScene.Instance.PlayCutscene(cutscene); EngineHost.Frames(2); }

		[Fact]
		public void Pulling_the_cat_peg_drops_a_match_that_the_builder_pulls_into_the_raft()
		{
			Level level = Levels.Load<LazienkaScene>(Location.Lazienka, Build,
				Levels.Root(90, "Sznur_kot", -1, AdventureCutsceneMode.Utility, null, Levels.Call(91, Kot, "Pulling")),
				Levels.Root(92, "Tratwa_Builder", -1, AdventureCutsceneMode.Utility, null, Levels.Call(93, Builder, "Pulling")));
			LazienkaScene scene = (LazienkaScene)level.Scene;
			AdventureManager.Instance.SetVariable(Builder, 3);
			scene.piesSystem.animation["Sznurek_pies_idle"].time = 10.5f;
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
			Assert.False(scene.kot.collider.enabled);
			Assert.Equal(1, BaseSceneEvaluator.CreateEvaluator(Location.Lazienka).EvaluateExpression(11));
			AssertNoExceptions();
		}

		[Fact]
		public void The_exit_movie_fades_to_the_mirror_camera_and_back_to_the_bathroom()
		{
			Level level = Levels.Load<LazienkaScene>(Location.Lazienka, Build,
				Levels.Root(94, "ExitIn", -1, AdventureCutsceneMode.Utility, null, Levels.Call(95, Exit, "FadeIn")),
				Levels.Root(96, "ExitOut", -1, AdventureCutsceneMode.Utility, null, Levels.Call(97, Exit, "FadeOut")));
			LazienkaExitMovie exit = AdventureScene.Instance.GetAdventureItem<LazienkaExitMovie>(Exit);
			Assert.False(exit.lustro[0].activeSelf);
			Play(94);
			Assert.True(EngineHost.RunUntil(() => Camera.main == exit.movCam, 120));
			Assert.True(exit.lustro[0].activeSelf);
			Assert.False(exit.world[0].activeSelf);
			Assert.True(EngineHost.RunUntil(() => exit.mat.color.a < 0.02f, 300));
			Play(96);
			Assert.True(EngineHost.RunUntil(() => Camera.main == level.Camera, 300));
			Assert.True(exit.world[0].activeSelf);
			Assert.Equal("kapanie", exit.umywalka.player.audioSource.clip.name);
			AssertNoExceptions();
		}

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
