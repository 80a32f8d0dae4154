using UnityEngine;
using Xunit;

namespace Violett.Tests
{
	public class KuchniaTests : GameTest
	{
		const int Gasienica = 801, Szuflada1 = 815, Marker = 30144;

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
			PajakPath path = Levels.Part("EnterWest", Vector3.zero).AddComponent<PajakPath>();
			Vector3[] nodes = { new Vector3(-6f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(3f, 0f, 0f) };
			foreach (Vector3 at in nodes) path.nodes.Add(Levels.Part("Node" + path.nodes.Count, at).AddComponent<PajakNode>());
			path.nodes[1].attackType = GasienicaNPC.AttackType.Slash;
			pajaki.enter_west = pajaki.enter_east = pajaki.enter_north = new[] { path };

			GameObject spider = Levels.Part("Pajak", nodes[0]);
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
			Levels.Load<KuchniaScene>(Location.Kuchnia, l => { Build(l); AdventureManager.Instance.SetVariable(Szuflada1, 8); },
				Levels.Root(111, "Szuflada_1_Open", -1, AdventureCutsceneMode.Utility, null, Levels.Call(112, Szuflada1, "Open")));
			Levels.ClickWorld(new Vector3(-5f, 1.5f, 5f));
			EngineHost.Frames(3);
			Assert.Equal(7, AdventureManager.Instance.GetVariable(Szuflada1));
			Assert.Equal(1, AdventureManager.Instance.GetVariable(30176));
			Assert.True(GameObject.Find("SzufladaModel").animation.IsPlaying("open"));
			AssertNoExceptions();
		}

		[Fact]
		public void In_the_fight_the_caterpillar_strikes_the_spider_down_and_the_last_one_ends_the_fight()
		{
			Level level = Levels.Load<KuchniaScene>(Location.Kuchnia, Build,
				Levels.Root(70, "Combat", -1, AdventureCutsceneMode.Utility, null, Levels.Call(71, -2, "CombatPhase")),
				Levels.Root(13, "PajakiPokonane", -1, AdventureCutsceneMode.Utility, null, Levels.Evaluate(14, Marker, 29)));
			KuchniaScene scene = (KuchniaScene)level.Scene;
			AdventureManager.Instance.SetVariable(30172, 1);
			AdventureManager.Instance.SetVariable(30173, 1);
			AdventureScene.Instance.PlayCutscene(70);
			EngineHost.Frame();
			Assert.True(scene.pajaki.spider.gameObject.activeSelf);
			Assert.True(scene.gasienica.isUnderAttack);
			AdventureManager.Instance.SetVariable(30170, 1);
			Assert.True(EngineHost.RunUntil(() => !scene.pajaki.spider.IsMoving, 300));
			Assert.Equal(GasienicaNPC.AttackType.Slash, scene.gasienica.attackType);
			Assert.InRange(scene.pajaki.spider.transform.position.x, 0.5f, 2.5f); // struck down after node 1, before the end of its path
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(Marker) == 10, 120));
			Assert.False(scene.gasienica.isUnderAttack);
			AssertNoExceptions();
		}

		[Theory]
		[InlineData(3, 803, 7, 1)]
		[InlineData(3, 803, 8, 0)]
		[InlineData(27, 30172, 0, 1)]
		[InlineData(27, 30172, 1, 0)]
		public void The_evaluator_answers_from_the_variables(int expression, int variable, int value, int expected)
		{
			Levels.Load<KuchniaScene>(Location.Kuchnia, Build);
			AdventureManager.Instance.SetVariable(variable, value);
			Assert.Equal(expected, BaseSceneEvaluator.CreateEvaluator(Location.Kuchnia).EvaluateExpression(expression));
			AssertNoExceptions();
		}
	}
}
