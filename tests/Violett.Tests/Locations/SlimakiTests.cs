/*
 * Slimaki tests build the dancing crabs item, one clickable crab and the fishing rod. They then
 * check that the dances alternate, that clicking the crab turns its collider off, and that
 * clicking the rod plays WedkaClick. The evaluator rows load the scene with no extra items.
 */
using UnityEngine;
using Xunit;

namespace Violett.Tests
{
	public class SlimakiTests : GameTest
	{
		const int Kraby = 3201, Wedka = 3210, ZlowionychKrabow = 30378;

		// The rod's OnClick: one more crab caught (expression 45: Zlowionych_krabow + 1).
		static readonly Cut WedkaClick = Levels.Root(1, "Wedka_Click", Wedka, AdventureCutsceneMode.OnClick, null, Levels.Evaluate(2, ZlowionychKrabow, 45));

		[Fact]
		public void The_crabs_dance_a_clicked_crab_stops_taking_input_and_the_rod_catches_a_crab()
		{
			SlimakiKraby kraby = null;
			Crab crab = null;
			Levels.Load<SlimakiScene>(Location.Slimaki, l =>
			{
				kraby = Levels.Item<SlimakiKraby>(Kraby, new Vector3(-6f, 1f, 6f), Vector3.one);
				Animation animation = kraby.gameObject.AddComponent<Animation>();
				// Two 0.5 second dance clips are added under their own names, so the test can see
				// the switch within 300 frames.
				kraby.clips = new[] { AnimationClip.CreatePlaceholder("taniec_1", 0.5f), AnimationClip.CreatePlaceholder("taniec_2", 0.5f) };
				foreach (AnimationClip clip in kraby.clips) animation.AddClip(clip, clip.name);
				GameObject go = Levels.Part("Crab", new Vector3(-5f, 1f, -5f));
				// The crab's box is 2 units on a side, centred at (-5,1,-5); the click at
				// (-5,2,-5) hits its top.
				go.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 2f);
				go.AddComponent<BroadcastCollider>();
				crab = go.AddComponent<Crab>();
				crab.sourcePosition = Levels.Part("CrabSource", new Vector3(-5f, 1f, -5f)).transform;
				crab.fallingTarget = Levels.Part("CrabTarget", new Vector3(-5f, 0f, -5f)).transform;
				// The rod reacts to TouchUp. Its 2 unit box at (5,1,5) is hit by the click at
				// (5,2,5).
				Levels.Item<FishingRodItem>(Wedka, new Vector3(5f, 1f, 5f), new Vector3(2f, 2f, 2f)).gestureType = GestureType.TouchUp;
			}, WedkaClick);

			// the crabs play their dances one after another, never the same twice in a row
			Assert.True(EngineHost.RunUntil(() => kraby.animation.isPlaying, 300));
			// Whichever dance plays first, the test waits for the other one.
			string next = kraby.animation.IsPlaying("taniec_1") ? "taniec_2" : "taniec_1";
			Assert.True(EngineHost.RunUntil(() => kraby.animation.IsPlaying(next), 300));

			Levels.ClickWorld(new Vector3(-5f, 2f, -5f));
			Assert.False(crab.collider.enabled);

			// The count starts at 0, so one rod click should leave 1.
			Levels.ClickWorld(new Vector3(5f, 2f, 5f));
			Assert.Equal(1, AdventureManager.Instance.GetVariable(ZlowionychKrabow));
			AssertNoExceptions();
		}

		/// <summary>
		/// Expression 47 returns 1 for 3215 = 1, while expression 46 returns 0 for the same value.
		/// </summary>
		[Theory]
		[InlineData(27, ZlowionychKrabow, 1, 1)]   // at least one crab caught
		[InlineData(27, ZlowionychKrabow, 0, 0)]
		[InlineData(31, ZlowionychKrabow, 5, 1)]   // all five caught
		[InlineData(31, ZlowionychKrabow, 4, 0)]
		[InlineData(47, 3215, 1, 1)]               // the mess tin is on the scene
		[InlineData(46, 3215, 1, 0)]
		[InlineData(9, 30025, 64, 1)]              // Violett's layer flag
		[InlineData(9, 30025, 128, 0)]
		public void The_evaluator_answers_from_the_variables(int expression, int variable, int value, int expected)
		{
			Levels.Load<SlimakiScene>(Location.Slimaki);
			AdventureManager.Instance.SetVariable(variable, value);
			Assert.Equal(expected, AdventureScene.Instance.sceneEvaluator.EvaluateExpression(expression));
		}
	}
}
