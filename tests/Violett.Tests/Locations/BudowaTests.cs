using UnityEngine;
using Xunit;

namespace Violett.Tests
{
	public class BudowaTests : GameTest
	{
		const int Budowa = 2800, Korek1 = 2809, Korek2 = 2810, Korki = 2844, Uchwyty = 2845, PipesCamera = 30346;

		// 30: Violett gets on the bike (BudowaScene.SetCameraOnPipes(0)); 14, played by a plug touched from the bike, lets her drag
		// (BudowaScene.CanDragg(1)).
		static readonly Cut[] Cutscenes =
		{
			Levels.Root(30, "NaRower", Budowa, AdventureCutsceneMode.Utility, null, Levels.Call(31, Budowa, "SetCameraOnPipes", 0)),
			Levels.Root(14, "Korek_Drag", Korki, AdventureCutsceneMode.Utility, null, Levels.Call(15, Budowa, "CanDragg", 1)),
		};

		static BudowaKorki korki;

		static void Build(Level l)
		{
			BudowaScene scene = (BudowaScene)l.Scene;
			scene.ItemId = Budowa;
			scene.npcController = l.Controller;
			scene.adventureCamera.cameraPlane = l.Camera.transform.parent;
			scene.cameraTarget = new Transform[5];
			for (int i = 0; i < 5; i++) scene.cameraTarget[i] = Levels.Part("CameraTarget" + i, new Vector3(0f, 0f, 2f)).transform;
			scene.waterFallSound = scene.pedalowanieSound = Levels.Sound("WaterFallSound", 1f);
			scene.water = new GameObject[17];
			for (int i = 0; i < 17; i++) scene.water[i] = Water("Water" + i);
			scene.waterRynna = new[] { Water("WaterRynna0"), Water("WaterRynna1") };
			scene.waterRura15 = Levels.Part("WaterRura15", Vector3.zero, "Take 001");
			scene.kolowrotek = Levels.Part("Kolowrotek", Vector3.zero, "Take 001");
			scene.kolowrotekParticle = new ParticleSystem[0];
			scene.rynna = Levels.Part("Rynna", Vector3.zero).transform;
			scene.rynna_child = Levels.Part("RynnaChild", Vector3.zero);
			scene.kurtynaOrigin = Levels.Part("Kurtyna", Vector3.zero);
			scene.kurtynaOrigin.AddComponent<BudowaWaterCoroutine>().budowa = scene;
			scene.mlotek = Levels.Part("Mlotek", Vector3.zero, "hit").AddComponent<CurvePathMover>();
			scene.mlotek.gameObject.SetActive(false);

			// Korki: two plugs and nine holes in a row along x (the pipes' plane is x-y).
			korki = scene.korki = Levels.Item<BudowaKorki>(Korki, new Vector3(0f, -5f, 8f), Vector3.one);
			korki.scene = scene;
			korki.korekSocket = new Transform[9];
			korki.dziuraId = new[] { 1, 3, 5, 7, 8, 10, 12, 14, 16 };
			for (int i = 0; i < 9; i++) korki.korekSocket[i] = Levels.Part("Dziura" + i, new Vector3(-8f + 2f * i, 1f, 0f)).transform;
			korki.korekScr = new BudowaKorek[2];
			korki.korek = new GameObject[2];
			for (int i = 0; i < 2; i++)
			{
				// The first plug stands taller, so that a click on the hole they share picks it.
				BudowaKorek korek = korki.korekScr[i] = Levels.Item<BudowaKorek>(Korek1 + i, Vector3.zero, new Vector3(1f, 2f - i, 1f));
				korki.korek[i] = korek.gameObject;
				korek.GetComponent<BroadcastCollider>().Drag = true;
				korek.main = korki;
				korek._id = i;
				korek.lookAt = l.Hero.gameObject.AddComponent<NPCHeadController>();
				korek.defaultPos = Levels.Part("KorekDefault" + i, Vector3.zero).transform;
				korek.renderQeue = korek.gameObject.AddComponent<MaterialRenderQueue>();
				korek.gameObject.AddComponent<Animation>();
			}

			// Uchwyty: ten taps, the weights hang on the first.
			BudowaUchwyty uchwyty = scene.uchwyty = Levels.Item<BudowaUchwyty>(Uchwyty, new Vector3(0f, -5f, -8f), Vector3.one);
			uchwyty.scene = scene;
			uchwyty.kran = new GameObject[10];
			uchwyty.kranSocket = new Transform[10];
			for (int i = 0; i < 10; i++)
			{
				uchwyty.kran[i] = Levels.Part("Kran" + i, new Vector3(-9f + 2f * i, 0f, -4f), "up", "down");
				uchwyty.kranSocket[i] = uchwyty.kran[i].transform;
			}
			uchwyty.odwaznik = new GameObject[3];
			for (int i = 0; i < 3; i++) uchwyty.odwaznik[i] = Levels.Part("Odwaznik" + i, Vector3.zero, "idle", "down", "show");
			uchwyty.odwaznik[0].AddComponent<OnAnimationEvent>();
		}

		static GameObject Water(string name)
		{
			GameObject water = Levels.Part(name, Vector3.zero, "water_hide", "water_fall");
			water.AddComponent<BudowaWaterDeactivator>();
			return water;
		}

		[Fact]
		public void Dragging_a_plug_from_the_bike_to_another_hole_moves_the_water()
		{
			Levels.Load<BudowaScene>(Location.Budowa, Build, Cutscenes);
			BudowaScene scene = (BudowaScene)AdventureScene.Instance;
			Assert.Equal(new[] { 3, 10, 14 }, scene.waterPoz);
			CutsceneManager.Instance.PlayCutscene(30);
			Assert.True(EngineHost.RunUntil(() => !CutsceneManager.Instance.IsPlaying, 300));
			Assert.True(scene.IsViolettOnBike);

			Camera cam = Camera.main;
			Levels.Drag(cam.WorldToScreenPoint(korki.korekSocket[0].position + Vector3.up), cam.WorldToScreenPoint(korki.korekSocket[1].position + Vector3.up), 30);
			Assert.True(scene.CanViolettDragg);
			Assert.Equal(1, AdventureManager.Instance.GetVariable(Korek1));
			Assert.Equal(1, korki.korekState[0]);
			Assert.Equal(5, scene.waterPoz[0]);
			EngineHost.Frames(120);
			AssertNoExceptions();
		}

		[Theory]
		[InlineData(191, PipesCamera, 16, 1)]
		[InlineData(191, PipesCamera, 0, 0)]
		[InlineData(189, 2818, 8, 1)]
		[InlineData(1, 2807, 13, 0)]
		public void The_evaluator_answers_from_the_variables(int expression, int variable, int value, int expected)
		{
			Levels.Load<BudowaScene>(Location.Budowa, Build);
			AdventureManager.Instance.SetVariable(variable, value);
			Assert.Equal(expected, AdventureScene.Instance.sceneEvaluator.EvaluateExpression(expression));
		}
	}
}
