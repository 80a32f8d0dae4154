using UnityEngine;
using Xunit;

namespace Violett.Tests
{
	public class WyspaTests : GameTest
	{
		const int Wyspa = 2400, Diva = 2401, Labedzie = 2434, Pogoda = 30303, LabedzieStan = 30310;

		// 50: Diva gets the wind melody and sings it; 51: she gets the summer one and sings the next.
		static readonly Cut[] Cutscenes =
		{
			Levels.Root(50, "Diva_Wiatr", Wyspa, AdventureCutsceneMode.Utility, null,
				Levels.Call(51, Wyspa, "OnMusicGivenToDiva", (int)WyspaPogoda.WIND), Levels.Call(52, Wyspa, "ChangeWeatherToLastGivenMusic")),
			Levels.Root(60, "Diva_Lato", Wyspa, AdventureCutsceneMode.Utility, null,
				Levels.Call(61, Wyspa, "OnMusicGivenToDiva", (int)WyspaPogoda.SUMMER), Levels.Call(62, Wyspa, "NextWeather")),
		};

		static void Build(Level l)
		{
			WyspaScene scene = (WyspaScene)l.Scene;
			scene.ItemId = Wyspa;
			scene.gameObject.AddComponent<Camera>();
			scene.Violett = l.Controller;
			scene.FliesPosition = scene.AltarPosition = scene.BzyczenieSound = scene.AltarSound2 = Levels.Part("Sounds", Vector3.zero).transform;
			scene.AltarSound = Levels.Sound("AltarSound", 1f);
			scene.Water = new MeshCollider[0];
			Levels.Clickable("MUCHY", new Vector3(0f, 0f, 9f), Vector3.one).transform.parent = null;

			scene.Diva = Levels.Item<DivaNPC>(Diva, new Vector3(-6f, 1f, 6f), Vector3.one);
			Handler<AnimationHandler>(scene.Diva.gameObject, "Idle1", "Idle2");
			scene.Fly1 = Fly(2420, scene); scene.Fly2 = Fly(2421, scene); scene.Fly3 = Fly(2422, scene);
			scene.AllFlies = Levels.Item<AdventureItem>(2423, new Vector3(0f, 1f, 9f), Vector3.one);

			scene.Swans = Handler<Swans>(Levels.Item<AdventureItem>(Labedzie, new Vector3(6f, 1f, -6f), Vector3.one).gameObject,
				"Labadzie_poz_idle 0", "Labadzie_poz_idle 1", "Labadzie_poz_idle 2", "Labadzie_poz_idle 3", "Labadzie_poz_odplywaja");
			scene.Swans.MeshAnimations1 = Swan(); scene.Swans.MeshAnimations2 = Swan(); scene.Swans.MeshAnimations3 = Swan();
			scene.Swans.SwansAttack = Levels.Sound("SwansAttack", 1f);

			// Violett starts on the grasshopper boat; the small boat and the elevator wait.
			WyspaController controller = scene.MyController = l.Hero.gameObject.AddComponent<WyspaController>();
			l.Hero.gameObject.AddComponent<CurvePathMover>().enabled = false;
			controller.Scene = scene;
			controller.grasshopperBoat = Boat("Konik", BoatType.Grasshopper);
			controller.smallBoat = Boat("Lodka", BoatType.Small);
			controller.elevator = controller.Winda = Levels.Part("Winda", Vector3.zero, "Winda_w_dol", "Winda_w_gore").AddComponent<Elevator>();
			controller.elevator.Anim = controller.elevator.animation;

			WeatherChanger weather = scene.Weather = Levels.Part("Weather", Vector3.zero).AddComponent<WeatherChanger>();
			weather.Scene = scene;
			weather.AmbientMaterial = new Material(Shader.Find("Diffuse"));
			weather.materialSources = new Renderer[0];
			weather.Lights = new Light[0];
			weather.ViolettLight = Levels.Part("ViolettLight", Vector3.zero).AddComponent<Light>();
			weather.Thunderbolts = new Piorun[4];
			weather.piorun = new GameObject[4];
			for (int i = 0; i < 4; i++) weather.Thunderbolts[i] = (weather.piorun[i] = Levels.Part("Piorun" + i, Vector3.zero, "blysk")).AddComponent<Piorun>();
			weather.pogoda = new GameObject[5];
			for (int i = 0; i < 5; i++) (weather.pogoda[i] = Levels.Part("Pogoda" + i, Vector3.zero, "pogoda_show", "pogoda_hide")).AddComponent<MaterialRenderQueue>();
			weather.Altar = Levels.Part("Oltarz", Vector3.zero, "Kamienie_rozbicie");
			weather.ThunderboltSound = Levels.Sound("Grzmot", 1f);
			weather.SoundBzyczenieMuch = Levels.Part("Bzyczenie", Vector3.zero).AddComponent<AudioSource>();
			weather.RainParticleEmitterDeszczowa = Levels.Part("Deszcz", Vector3.zero).AddComponent<ParticleEmitter>();
			weather.RainParticleEmitterBurzowa = Levels.Part("Burza", Vector3.zero).AddComponent<ParticleEmitter>();
			weather.FlaresParticleEmitterPromien = Levels.Part("Promien", Vector3.zero).AddComponent<ParticleEmitter>();
		}

		static Boat Boat(string name, BoatType type)
		{
			Boat boat = Levels.Part(name, Vector3.zero).AddComponent<Boat>();
			boat.boatType = type;
			boat.InPathPart0 = new[] { Levels.Part(name + "In0", Vector3.zero).transform };
			boat.InPathPart1 = new[] { Levels.Part(name + "In1", Vector3.zero).transform };
			boat.OutPathPart0 = new[] { Levels.Part(name + "Out0", Vector3.zero).transform };
			boat.OutPathPart1 = new[] { Levels.Part(name + "Out1", Vector3.zero).transform };
			return boat;
		}

		static T Handler<T>(GameObject go, params string[] clips) where T : AnimationHandler
		{
			T handler = go.AddComponent<T>();
			handler.HandledAnimation = Levels.Clips(go, clips);
			return handler;
		}

		static SwanMeshAnimations Swan()
		{
			return Handler<SwanMeshAnimations>(Levels.Part("Labedz", Vector3.zero), "Idle1", "Idle2", "Idle4", "Plywanie", "Wkurzenie");
		}

		static FlyItem Fly(int itemId, WyspaScene scene)
		{
			FlyItem fly = Levels.Item<FlyItem>(itemId, new Vector3(itemId - 2421, 1f, 9f), Vector3.one);
			fly.Scene = scene;
			fly.fallingEndPos = fly.transform;
			fly.PositionAnimations = FlyAnimations(fly, "Pozycja");
			fly.Level2Animations = FlyAnimations(fly, "Poziom2");
			return fly;
		}

		static FlyPositionAnimations FlyAnimations(FlyItem fly, string name)
		{
			FlyPositionAnimations animations = Handler<FlyPositionAnimations>(Levels.Part(name, fly.transform.position), "Wlatuje", "Wylatuje", "Pozycja 1", "Pozycja 2", "Spada 1", "Spada 2", "Spada 3");
			animations.Fly = fly;
			return animations;
		}

		[Fact]
		public void Divas_melodies_change_the_weather_and_the_storm_drives_the_swans_away()
		{
			Levels.Load<WyspaScene>(Location.Wyspa, Build, Cutscenes);
			WyspaScene scene = (WyspaScene)AdventureScene.Instance;
			Assert.Equal(WyspaPogoda.Sloneczna, scene.Weather.GetPogodaType());
			Assert.True(scene.AreSwansBlockingPass());

			CutsceneManager.Instance.PlayCutscene(50);
			Assert.True(EngineHost.RunUntil(() => !CutsceneManager.Instance.IsPlaying, 300));
			Assert.Equal(WyspaPogoda.Burzowa, scene.Weather.GetPogodaType());
			Assert.Equal((int)WyspaPogoda.Burzowa, AdventureManager.Instance.GetVariable(Pogoda));
			Assert.Equal(1, AdventureManager.Instance.GetVariable((int)AdventureGameVariables.DIVA_MUSIC_WIND));
			Assert.Equal(1, scene.sceneEvaluator.EvaluateExpression(294));
			Assert.True(EngineHost.RunUntil(() => !scene.AreSwansBlockingPass(), 300));
			Assert.Equal(1, AdventureManager.Instance.GetVariable(LabedzieStan));

			CutsceneManager.Instance.PlayCutscene(60);
			Assert.True(EngineHost.RunUntil(() => !CutsceneManager.Instance.IsPlaying, 300));
			Assert.Equal((int)WyspaPogoda.Sloneczna, AdventureManager.Instance.GetVariable(Pogoda));
			Assert.Equal(1, AdventureManager.Instance.GetVariable((int)AdventureGameVariables.DIVA_MUSIC_SUMMER));
			AssertNoExceptions();
		}
	
		[Theory]
		[InlineData(235, Pogoda, 1, 1)]
		[InlineData(235, Pogoda, 4, 0)]
		[InlineData(294, Labedzie, 3, 1)]
		[InlineData(294, Labedzie, 0, 0)]
		[InlineData(333, LabedzieStan, 1, 1)]
		public void The_evaluator_answers_from_the_variables(int expression, int variable, int value, int expected)
		{
			Levels.Load<WyspaScene>(Location.Wyspa, Build);
			AdventureManager.Instance.SetVariable(variable, value);
			Assert.Equal(expected, AdventureScene.Instance.sceneEvaluator.EvaluateExpression(expression));
		}
	}
}
