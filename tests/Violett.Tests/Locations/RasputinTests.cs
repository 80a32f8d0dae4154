/*
 * Rasputin tests build Rasputin with his clips and sound, three portals holding one clickable
 * collider each, and three footbridge items. They then play cutscenes that call into those items
 * and check the active portal variable, the portal colliders' enabled flags, the bridge sound and
 * Rasputin's clip. Build returns the portals item so the test can reach the colliders directly.
 */
using UnityEngine;
using Xunit;

namespace Violett.Tests
{
	public class RasputinTests : GameTest
	{
		const int Portale = 1831, Dziadek = 1848, ActivePortal = 30273, Marker = 30144;

		// Rasputin, the bridge sound, the portals with their colliders and the footbridges as the Rasputin scene holds them.
		static RasputinPortale Build(Level l)
		{
			RasputinScene scene = (RasputinScene)l.Scene;
			scene.npcController = l.Controller;
			scene.mostekSound = Levels.Sound("Mostek", 3f);
			RasputinNPC rasputin = Levels.Item<RasputinNPC>(Dziadek, new Vector3(6f, 1f, 6f), Vector3.one);
			Levels.Clips(rasputin.gameObject, "Idle3", "Nope", "NopeZHerbata", "NopeZHerbataOdkladanie");
			rasputin.siorbanie = Levels.Sound("Siorbanie", 2f);
			RasputinPortale portale = Levels.Item<RasputinPortale>(Portale, new Vector3(-6f, 1f, 6f), Vector3.one);
			portale.portal = new RasputinPortale.PortalInfo[3];
			// The portal colliders sit at x = -6, -3 and 0 along z = -6. Each avaiable array holds
			// just one collider.
			for (int i = 0; i < 3; i++)
				portale.portal[i] = new RasputinPortale.PortalInfo { avaiable = new[] { Levels.Clickable("Portal" + i, new Vector3(-6f + 3f * i, 1f, -6f), Vector3.one).collider } };
			portale.kladka = new AdventureItem[3];
			// The footbridge items take the ids 1851, 1852 and 1853 and line up along z = 0 at the
			// same x values as the portals.
			for (int i = 0; i < 3; i++) portale.kladka[i] = Levels.Item<AdventureItem>(1851 + i, new Vector3(-6f + 3f * i, 1f, 0f), Vector3.one);
			return portale;
		}

		[Fact]
		public void Entering_a_portal_moves_the_active_portal_and_the_bridge_creaks_under_the_idle_hero()
		{
			RasputinPortale portale = null;
			Levels.Load<RasputinScene>(Location.Rasputin, l => portale = Build(l),
				Levels.Root(1, "Portal", -1, AdventureCutsceneMode.Utility, null, Levels.Call(2, Portale, "OnPortalEnter", 2)),
				Levels.Root(65, "Portal_2_Show", -1, AdventureCutsceneMode.Utility, null, Levels.Evaluate(66, Marker, 5)),
				Levels.Root(3, "Na_Mostku", -1, AdventureCutsceneMode.Utility, null, Levels.Call(4, -2, "ViolettMostek", 1)),
				Levels.Root(5, "Nope", -1, AdventureCutsceneMode.Utility, null, Levels.Call(6, Dziadek, "PlayNoNo", 0)));
			// Before any cutscene, portal 0's collider is enabled and portal 2's is disabled.
			Assert.True(portale.portal[0].avaiable[0].enabled);
			Assert.False(portale.portal[2].avaiable[0].enabled);

			// Cutscene 1 calls OnPortalEnter with 2. After three frames, ActivePortal holds 2 and
			// the enabled colliders have swapped.
			AdventureScene.Instance.PlayCutscene(1);
			EngineHost.Frames(3);
			Assert.Equal(2, AdventureManager.Instance.GetVariable(ActivePortal));
			Assert.False(portale.portal[0].avaiable[0].enabled);
			Assert.True(portale.portal[2].avaiable[0].enabled);
			// Marker is written only by cutscene 65, whose expression 5 is expected to give 4
			// here.
			Assert.Equal(4, AdventureManager.Instance.GetVariable(Marker));

			RasputinScene scene = (RasputinScene)AdventureScene.Instance;
			Assert.False(scene.mostekSound.IsPlaying);
			// Cutscene 3 calls ViolettMostek 1 on target -2. The bridge sound is not playing
			// before it and is playing three frames after.
			AdventureScene.Instance.PlayCutscene(3);
			EngineHost.Frames(3);
			Assert.True(scene.mostekSound.IsPlaying);

			// Cutscene 5 calls PlayNoNo 0 on Rasputin, which is expected to start the "Nope" clip
			// within two frames.
			AdventureScene.Instance.PlayCutscene(5);
			EngineHost.Frames(2);
			Assert.True(AdventureScene.Instance.GetAdventureItem(Dziadek).animation.IsPlaying("Nope"));
			AssertNoExceptions();
		}

		/// <summary>
		/// Expression 6 returns 1 only when ActivePortal is 2, not 0. Expression 9 returns 1 when
		/// 30274 is 3 and 0 when it is 2.
		/// </summary>
		[Theory]
		[InlineData(6, ActivePortal, 2, 1)]
		[InlineData(6, ActivePortal, 0, 0)]
		[InlineData(9, 30274, 3, 1)]
		[InlineData(9, 30274, 2, 0)]
		public void The_evaluator_answers_from_the_variables(int expression, int variable, int value, int expected)
		{
			Levels.Load<RasputinScene>(Location.Rasputin, l => Build(l));
			AdventureManager.Instance.SetVariable(variable, value);
			Assert.Equal(expected, AdventureScene.Instance.sceneEvaluator.EvaluateExpression(expression));
		}
	}
}
