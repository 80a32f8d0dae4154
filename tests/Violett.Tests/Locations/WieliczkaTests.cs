/*
 * Tests for the Wieliczka location. One test loads a single air item with one click cutscene and
 * checks that its power is granted once. The cutscene's requirement, evaluator expression 0, fails
 * after the first click has changed the item's variable. A theory checks evaluator expressions
 * against single variables.
 */
using UnityEngine;
using Xunit;

namespace Violett.Tests
{
	public class WieliczkaTests : GameTest
	{
		const int Air1 = 2601, Air2 = 2602;

		// WIELICZKA_AIR_1's OnClick: requires WieliczkaEvaluator expression 0 (Air1 == 10), sets Air1 to expression 1 (11)
		// and gives one air power.
		static readonly Cut Air1Click = Levels.Root(1, "Air1_Click", Air1, AdventureCutsceneMode.OnClick, new[] { Levels.Requires(2, 0) },
			Levels.Evaluate(3, Air1, 1),
			Levels.Node(CutsceneType.IncrementPower, 4, 0, w => { w.Write((int)AdventureManager.PowerType.Air); w.Write(1); }));

		[Fact]
		public void Clicking_a_power_of_Wieliczka_takes_it_once()
		{
			// The build callback only places the Air1 item, which the click cutscene belongs to.
			Level level = Levels.Load<WieliczkaScene>(Location.Wieliczka, l => Levels.Item<AdventureItem>(Air1, new Vector3(5f, 1f, 5f), new Vector3(2f, 2f, 2f)), Air1Click);
			Assert.IsType<WieliczkaEvaluator>(level.Scene.sceneEvaluator);
			AdventureManager.Instance.SetVariable(Air1, 10);
			Levels.ClickWorld(new Vector3(5f, 2f, 5f));
			// Expression 1 yields 11 whatever Air1 held, as the theory row (1, Air1, 0, 11) shows.
			Assert.Equal(11, AdventureManager.Instance.GetVariable(Air1));
			Assert.Equal(1, AdventureScene.Instance.GetPower(AdventureManager.PowerType.Air));
			Assert.True(EngineHost.RunUntil(() => !CutsceneManager.Instance.IsPlaying, 300));

			// Air1 is now 11, so expression 0 gives 0 and the requirement stops the cutscene. The
			// scene reports IsPlayingNoNoCutscene, and the power stays at 1.
			Levels.ClickWorld(new Vector3(5f, 2f, 5f));
			Assert.True(AdventureScene.Instance.IsPlayingNoNoCutscene);
			Assert.Equal(1, AdventureScene.Instance.GetPower(AdventureManager.PowerType.Air));
			AssertNoExceptions();
		}

		[Theory]
		[InlineData(0, Air1, 10, 1)]
		[InlineData(0, Air1, 11, 0)]
		[InlineData(2, Air2, 10, 1)]
		[InlineData(1, Air1, 0, 11)]
		public void The_evaluator_answers_from_the_variables(int expression, int variable, int value, int expected)
		{
			// Loaded with no build callback and no cutscenes.
			Levels.Load<WieliczkaScene>(Location.Wieliczka);
			AdventureManager.Instance.SetVariable(variable, value);
			Assert.Equal(expected, AdventureScene.Instance.sceneEvaluator.EvaluateExpression(expression));
		}
	}
}
