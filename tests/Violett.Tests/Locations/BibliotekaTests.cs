using UnityEngine;
using Xunit;

namespace Violett.Tests
{
	public class BibliotekaTests : GameTest
	{
		const int Symbole = 30223, Marker = 30144;
		static readonly bool[] Good = { true, true, true, false, true, false, true, false, false, false };

		static Vector3 SymbolAt(int i) { return new Vector3(-9f + 2f * i, 1f, 4f); }

		// The symbols, the books and the moles' boxes as the Biblioteka scene holds them.
		static void Build(Level l)
		{
			BibliotekaScene scene = (BibliotekaScene)l.Scene;
			BibliotekaSymbole symbole = scene.minigraSymbole = Levels.Part("Symbole", Vector3.zero).AddComponent<BibliotekaSymbole>();
			symbole.broadcastCollider = new System.Collections.Generic.List<BroadcastCollider>();
			symbole.redSymbols = new GameObject[10];
			symbole.yellowSymbols = new GameObject[10];
			for (int i = 0; i < 10; i++)
			{
				symbole.broadcastCollider.Add(Levels.Clickable("Symbol" + i, SymbolAt(i), new Vector3(1.5f, 1f, 1.5f)));
				symbole.redSymbols[i] = Levels.Part("Red" + i, SymbolAt(i), "red");
				symbole.yellowSymbols[i] = Levels.Part("Yellow" + i, SymbolAt(i), "yellow");
				symbole.redSymbols[i].animation.clip = symbole.redSymbols[i].animation.GetClip("red");
				symbole.yellowSymbols[i].animation.clip = symbole.yellowSymbols[i].animation.GetClip("yellow");
			}
			scene.minigraKsiegi = Levels.Part("Ksiegi", Vector3.zero).AddComponent<BibliotekaKsiegi>();
			MoleManager moles = scene.moleManager = Levels.Part("MoleManager", Vector3.zero).AddComponent<MoleManager>();
			moles.box = new GameObject[3];
			moles.boxShadow = new GameObject[3];
			moles.boxSpawn = new Transform[3];
			moles.boxTarget = new Transform[3];
			for (int i = 0; i < 3; i++)
			{
				moles.box[i] = Levels.Clickable("Box" + i, new Vector3(-6f + 3f * i, 1f, -6f), Vector3.one).gameObject;
				moles.boxShadow[i] = Levels.Part("BoxShadow" + i, Vector3.zero);
				moles.boxSpawn[i] = Levels.Part("BoxSpawn" + i, new Vector3(-6f + 3f * i, 1f, -6f)).transform;
				moles.boxTarget[i] = Levels.Part("BoxTarget" + i, new Vector3(-6f + 3f * i, 1f, -8f)).transform;
			}
		}

		[Fact]
		public void Clicking_the_five_right_symbols_lights_them_and_solves_the_symbol_puzzle()
		{
			BibliotekaScene scene = null;
			Levels.Load<BibliotekaScene>(Location.Biblioteka, l => { Build(l); scene = (BibliotekaScene)l.Scene; },
				// 49: the symbol's animation that calls back the scene; 4: the puzzle solved.
				Levels.Root(49, "Symbol_Click", -1, AdventureCutsceneMode.Utility, null, Levels.Call(50, -2, "OnSymbolAnimationFinished", 0)),
				Levels.Root(4, "Symbole_Done", -1, AdventureCutsceneMode.Utility, null, Levels.Evaluate(5, Marker, 10)));
			AdventureManager.Instance.SetVariable(Symbole, 1);
			for (int i = 0; i < 10; i++)
			{
				if (!Good[i]) continue;
				Levels.ClickWorld(SymbolAt(i));
				Assert.True(scene.minigraSymbole.redSymbols[i].activeSelf);
				EngineHost.Frames(5);
			}
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(Symbole) == 2, 200));
			Assert.Equal(7, AdventureManager.Instance.GetVariable(Marker));
			Assert.True(EngineHost.RunUntil(() => scene.minigraSymbole.yellowSymbols[0].activeSelf, 100));
			Assert.False(scene.minigraSymbole.yellowSymbols[3].activeSelf);
			AssertNoExceptions();
		}

		[Theory]
		[InlineData(2, Symbole, 0, 1)]
		[InlineData(2, Symbole, 1, 0)]
		[InlineData(13, 30212, 3, 1)]
		[InlineData(13, 30212, 2, 0)]
		[InlineData(16, 30248, 2, 3)]
		public void The_evaluator_answers_from_the_variables(int expression, int variable, int value, int expected)
		{
			Levels.Load<BibliotekaScene>(Location.Biblioteka, Build);
			AdventureManager.Instance.SetVariable(variable, value);
			Assert.Equal(expected, AdventureScene.Instance.sceneEvaluator.EvaluateExpression(expression));
		}
	}
}
