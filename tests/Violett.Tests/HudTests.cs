/*
 * Tests the in-game HUD of the Poczatek level: pause menu and its options, inventory bar, amulet
 * and powers, talk cloud, and hints. Each test loads the level through Levels.Load with a setup
 * lambda that adds the GUI parts or items it needs. It also passes cutscenes built from nodes
 * whose payload a writer lambda fills in. Input is simulated through Input and EngineHost frames,
 * and results are read from GUI objects, AdventureManager variables and player prefs. Some tests
 * save and reload the game, or call Restart, to check that the state persists.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Violett.Tests
{
	/// <summary>The in-game HUD: pause menu, inventory bar, amulet, hints, talk cloud.</summary>
	public class HudTests : GameTest
	{
		/// <summary>
		/// Spinacz and Kartka are used as item ids, and Temp1 as the id of the variable the use
		/// cutscene evaluates into.
		/// </summary>
		const int Spinacz = 203, Kartka = 202, Temp1 = 30143;

		/// <summary>
		/// The InventorySet payload is written in the order item id, the text "kartka", expression.
		/// </summary>
		static Cut Give(int id, int item, int expression) { return Levels.Node(CutsceneType.InventorySet, id, 0, w => { w.Write(item); w.Write("kartka"); w.Write(expression); }); }
		/// <summary>
		/// The InventoryRemove payload puts the count before the item, the reverse of Give's order.
		/// </summary>
		static Cut Take(int id, int item, int count) { return Levels.Node(CutsceneType.InventoryRemove, id, 0, w => { w.Write(count); w.Write(item); }); }
		/// <summary>
		/// A Utility root named "Test" plus its id, with -1 where the OnUse root below puts the
		/// item id Spinacz.
		/// </summary>
		static Cut Utility(int id, params Cut[] cuts) { return Levels.Root(id, "Test" + id, -1, AdventureCutsceneMode.Utility, null, cuts); }

		static void Play(int cutscene)
		{
			// The root is polled until it stops and the GUI task queue is empty; failing within
			// 600 frames fails the test.
			RootCutscene root = AdventureScene.Instance.PlayCutscene(cutscene);
			Assert.True(EngineHost.RunUntil(() => !root.IsPlaying && !SuperGuiBusy, 600));
		}

		static bool SuperGuiBusy { get { return Levels.Current.Gui.tasks.IsThereAnyTask; } }

		/// <summary>
		/// GUI elements are projected with the GUI camera, while world items elsewhere use
		/// Camera.main.
		/// </summary>
		static Vector3 GuiScreen(Component c) { return Levels.Current.Gui.cam.WorldToScreenPoint(c.transform.position); }

		/// <summary>Presses the mouse at a screen point, drags it through the given points a frame each, releases at the last.</summary>
		static void Drag(Vector3 from, params Vector3[] through)
		{
			// The button goes down for one frame at the start, each point holds 5 frames so the
			// drag is seen moving, and the release frame happens at the last point.
			Input.SetMousePosition(from);
			Input.SetMouseButton(0, true);
			EngineHost.Frame();
			foreach (Vector3 p in through)
			{
				Input.SetMousePosition(p);
				EngineHost.Frames(5);
			}
			Input.SetMouseButton(0, false);
			EngineHost.Frame();
		}

		// ---- pause menu ----

		static PauseUI LoadWithPause()
		{
			// PauseMenu adds the pause menu during the level's setup, so Gui.pause exists once
			// Load returns.
			Levels.Load<PoczatekScene>(Location.Poczatek, l => Levels.PauseMenu(l));
			return Levels.Current.Gui.pause;
		}

		static void ClickGui(Component c)
		{
			// The 30 frames after the click let the GUI react and animate before the test looks at
			// it.
			Levels.Click(GuiScreen(c));
			EngineHost.Frames(30);
		}

		[Fact]
		public void Escape_pauses_the_game_on_the_pause_cameras_and_Continue_resumes_it()
		{
			PauseUI pause = LoadWithPause();
			Level l = Levels.Current;
			// A repeating sfx is started before pausing so the test can see it stop while the
			// music keeps playing.
			SoundPlayer sfx = SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx | SoundSystem.SoundPlayFlags.Repeat, "nope");
			// Escape is held for a single frame and then released, so it acts as one press.
			Input.SetKey(KeyCode.Escape, true);
			EngineHost.Frame();
			Input.SetKey(KeyCode.Escape, false);
			EngineHost.Frames(30);
			Assert.True(pause.IsPaused);
			Assert.Equal(0f, Time.timeScale);
			// While paused, TraceCollider uses the scene's pause camera data; Continue switches it
			// back to the playing data.
			Assert.Same(l.Scene.pauseCameraData, TraceCollider.Instance.cameras);
			Assert.True(pause.rightButtons.activeSelf);
			Assert.False(sfx.audioSource.isPlaying);
			Assert.True(SoundSystem.Instance.MusicPlayer.audioSource.isPlaying);
			// button[0] is Continue here: it unpauses, restores timeScale 1 and resumes the sfx.
			ClickGui(pause.button[0]);
			Assert.False(pause.IsPaused);
			Assert.Equal(1f, Time.timeScale);
			Assert.True(sfx.audioSource.isPlaying);
			Assert.Same(l.Scene.playingCameraData, TraceCollider.Instance.cameras);
			AssertNoExceptions();
		}

		[Fact]
		public void The_pause_button_opens_the_menu_whose_Options_button_shows_the_options()
		{
			PauseUI pause = LoadWithPause();
			// button[3] opens the pause menu and button[2] then swaps the right buttons for the
			// options.
			ClickGui(pause.button[3]);
			Assert.True(pause.IsPaused);
			ClickGui(pause.button[2]);
			Assert.True(pause.optionsButtons.activeSelf);
			Assert.False(pause.rightButtons.activeSelf);
			AssertNoExceptions();
		}

		// ---- the pause menu's options ----

		/// <summary>The camera effect the lowest quality switches off (found by its name).</summary>
		class Bloom : MonoBehaviour { }

		/// <summary>
		/// The drag ends dx world units to the right of the component, both ends projected by the
		/// GUI camera, so a negative dx drags left.
		/// </summary>
		static void DragGui(Component c, float dx) { Drag(GuiScreen(c), Levels.Current.Gui.cam.WorldToScreenPoint(c.transform.position + new Vector3(dx, 0f, 0f))); }

		// music 3/10, sfx 8/10, the next language, hints off, touch; the lowest quality kept in the prefs reaches the level at its start
		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void Pause_options_are_kept_on_Apply_reach_the_sound_and_Back_reverts_them(bool apply)
		{
			// LowestQuality is set before the level loads so the level reads it at its start:
			// quality level 0, Bloom disabled and the LowEnd part deactivated.
			ViolettPlayerPrefs.LowestQuality = true;
			GameObject lowEnd = null;
			// lowEnd is assigned inside the setup lambda so the test can check the object the
			// scene was told to disable.
			PauseUI pause = Levels.Load<PoczatekScene>(Location.Poczatek, l => { Levels.PauseMenu(l); l.Scene.gameObject.AddComponent<Bloom>(); l.Scene.objectsToDisable.Add(lowEnd = Levels.Part("LowEnd", Vector3.zero)); }).Gui.pause;
			Assert.Equal(0, QualitySettings.GetQualityLevel());
			Assert.False(Levels.Current.Scene.GetComponent<Bloom>().enabled || lowEnd.activeSelf);
			ClickGui(pause.button[3]);
			ClickGui(pause.button[2]);
			// The offsets are chosen so music lands on 0.3 and sfx on 0.8, checked to three
			// decimals before Apply or Back.
			DragGui(pause.musicSlider, -0.65f);
			DragGui(pause.sfxSlider, 0.85f);
			Assert.Equal(0.3f, SoundSystem.Instance.MusicVolume, 3);
			Assert.Equal(0.8f, SoundSystem.Instance.SfxVolume, 3);
			// These three clicks make the language, hint and swipe changes the comment above
			// lists; the hint checkbox is off after them.
			Levels.Click(GuiScreen(pause.button[8]) + new Vector3(10f, 0f, 0f));
			ClickGui(pause.button[10]);
			ClickGui(pause.button[15]);
			Assert.False(pause.hintCheckbox.activeSelf);
			// button[6] applies and button[7] goes back; either way the right buttons return
			// within 120 frames.
			ClickGui(pause.button[apply ? 6 : 7]);
			Assert.True(EngineHost.RunUntil(() => pause.rightButtons.activeSelf, 120));
			// With Back, both volumes are again 1, the value the test started with on an empty
			// save folder.
			Assert.Equal(apply ? 0.3f : 1f, SoundSystem.Instance.MusicVolume, 3);
			Assert.Equal(apply ? 0.8f : 1f, SoundSystem.Instance.SfxVolume, 3);
			Assert.Equal(apply ? Localization.LanguageID.German : Localization.LanguageID.English, Localization.Instance.languages.ToList().IndexOf(Localization.current));
			AssertNoExceptions();

			// Restart resets the engine and statics but keeps the save folder, so the prefs read
			// below come from what was stored.
			Restart();
			Assert.Equal(apply ? 0.3f : 1f, ViolettPlayerPrefs.MusicVolume, 3);
			Assert.Equal(apply ? 0.8f : 1f, ViolettPlayerPrefs.SfxVolume, 3);
			Assert.Equal(apply ? Localization.LanguageID.German : Localization.LanguageID.English, ViolettPlayerPrefs.LanguageID);
			// Apply stores swipe off and help hints off; Back leaves both at their starting
			// values.
			Assert.Equal(apply, ViolettPlayerPrefs.NoSwipe && !ViolettPlayerPrefs.AllowHelpHints);
			Assert.Equal(!apply, !ViolettPlayerPrefs.NoSwipe && ViolettPlayerPrefs.AllowHelpHints);
		}

		// ---- inventory ----

		[Fact]
		public void An_item_given_by_a_cutscene_shows_on_the_bar_and_dragged_onto_a_scene_item_plays_its_use_cutscene()
		{
			// Spinacz sits at (5,1,5) with size 2; cutscene 1 gives Kartka; cutscene 3 is
			// Spinacz's use cutscene, evaluating into Temp1 and then taking 4.
			Levels.Load<PoczatekScene>(Location.Poczatek, l => { Levels.Item<AdventureItem>(Spinacz, new Vector3(5f, 1f, 5f), new Vector3(2f, 2f, 2f)); l.Gui.backPack.button.transform.localPosition = new Vector3(-35f, -20f, 0f); },
				Utility(1, Give(2, Kartka, 3)),
				Levels.Root(3, "Spinacz_Use", Spinacz, AdventureCutsceneMode.OnUse, null, Levels.Node(CutsceneType.Evaluate, 4, 0, w => { w.Write(Temp1); w.Write(3); }), Take(5, -1, 4)));
			Play(1);
			GuiInventory bar = Levels.Current.Gui.inventory;
			GuiItem item = bar.GetInventoryItem(Kartka);
			// Expression 3 leaves a count of 10, the same value Temp1 gets later from the Evaluate
			// node.
			Assert.Equal(10, item.count);
			Levels.Click(GuiScreen(Levels.Current.Gui.backPack.button));
			// Clicking the backpack opens the bar; the wait covers the GUI tasks and both movers
			// before the item's screen point is taken.
			EngineHost.RunUntil(() => !SuperGuiBusy && !bar.isMoving && !bar.mover.isMoving, 300);
			Assert.True(bar.visible);
			Vector3 start = GuiScreen(item);
			// The drag goes 200 pixels up and then onto the screen point of (5,2,5), inside
			// Spinacz's box, which plays its use cutscene.
			Drag(start, start + new Vector3(0f, 200f, 0f), Camera.main.WorldToScreenPoint(new Vector3(5f, 2f, 5f)));
			EngineHost.RunUntil(() => !CutsceneManager.Instance.IsPlaying && !SuperGuiBusy, 600);
			Assert.Equal(10, AdventureManager.Instance.GetVariable(Temp1));
			// Take with item -1 and count 4 takes from Kartka, the dragged item: 10 − 4 = 6, and
			// the bar keeps the same GuiItem.
			Assert.Equal(6, item.count);
			Assert.Same(item, bar.GetInventoryItem(Kartka));
			AssertSavedAndLoaded(() => AdventureManager.Instance.GetUIItemCount(Kartka), 6);
			AssertNoExceptions();
		}

		/// <summary>Saves the game, spoils the state and loads it back: the value read must be the saved one.</summary>
		static void AssertSavedAndLoaded(System.Func<int> value, int expected)
		{
			// Slot 3 is saved, then the inventory and FloraPower are spoiled, so the expected
			// value can only come back from the save. The three load calls run in this order.
			Assert.True(AdventureManager.Instance.SaveGame(3));
			AdventureManager.Instance.RemoveInventory(Kartka, 100);
			AdventureManager.Instance.FloraPower = 0;
			AdventureManager.Instance.LoadGame(3);
			AdventureManager.Instance.ContinueLoad();
			AdventureManager.Instance.FinalizeLoading();
			Assert.Equal(expected, value());
		}

		/// <summary>
		/// Expression 3 with take 4 leaves 6; taking 10 removes the item, so -1 is the count once
		/// the item is gone. With expression 5, taking 1 or 3 both end at -1.
		/// </summary>
		[Theory]
		[InlineData(3, 4, 6)]
		[InlineData(3, 10, -1)]
		[InlineData(5, 1, -1)]
		[InlineData(5, 3, -1)]
		public void Removing_from_the_inventory_lowers_the_count_and_takes_the_item_off_the_bar_at_zero(int giveExpression, int take, int left)
		{
			Levels.Load<PoczatekScene>(Location.Poczatek, null, Utility(1, Give(2, Kartka, giveExpression), Take(3, Kartka, take)));
			Play(1);
			Assert.Equal(left, AdventureManager.Instance.GetUIItemCount(Kartka));
			GuiItem item = Levels.Current.Gui.inventory.GetInventoryItem(Kartka);
			if (left < 0) Assert.Null(item); else Assert.Equal(left, item.count);
			AssertNoExceptions();
		}

		// ---- powers and amulet ----

		static Cut Power(CutsceneType type, int id, AdventureManager.PowerType power, int value) { return Levels.Node(type, id, 0, w => { w.Write((int)power); w.Write(value); }); }

		/// <summary>
		/// In the third row the power ends at 66, not at the increment 70.
		/// </summary>
		[Theory]
		[InlineData(2, 59, 59, AchievementType.WladcaMocyZiemii)]
		[InlineData(2, 33, 33, AchievementType.CzeladnikMocyZiemii)]
		[InlineData(1, 70, 66, AchievementType.CzeladnikMocyZiemii)]
		public void Power_cutscenes_set_the_amulet_and_the_power_and_unlock_its_achievements(int state, int increment, int power, AchievementType achievement)
		{
			// The PowerTutorial item gets id 226 so the Call node can send it PowerShow, which
			// sets IsPowerTutorial to 1.
			Level l = Levels.Load<PoczatekScene>(Location.Poczatek, lv => Levels.Item<PowerTutorial>(226, Vector3.zero, Vector3.one),
				Utility(1, Power(CutsceneType.EnablePower, 2, AdventureManager.PowerType.Flora, state), Power(CutsceneType.IncrementPower, 3, AdventureManager.PowerType.Flora, increment), Levels.Call(4, 226, "PowerShow")));
			// The achievement list is indexed by the enum value minus one.
			Assert.False(Platform.Current.GetAchievements()[(int)achievement - 1].achieved);
			Play(1);
			Assert.Equal(state, l.Gui.amulet.Flora.state);
			// The state set on the amulet is also read back from variable 30011.
			Assert.Equal(state, AdventureManager.Instance.GetVariable(30011));
			Assert.Equal(power, AdventureManager.Instance.FloraPower);
			Assert.Equal(1, AdventureManager.Instance.GetVariable(AdventureVariables.IsPowerTutorial));
			Assert.True(Platform.Current.GetAchievements()[(int)achievement - 1].achieved);
			// A Flora power must not unlock WladcaMocyWody.
			Assert.False(Platform.Current.GetAchievements()[(int)AchievementType.WladcaMocyWody - 1].achieved);
			AssertSavedAndLoaded(() => AdventureManager.Instance.FloraPower, power);
			AssertNoExceptions();
		}

		// ---- talk ----

		[Fact]
		public void A_talk_cutscene_shows_the_cloud_over_the_speaker_and_ends_with_the_talk()
		{
			AdventureTalk talk = null;
			Level l = Levels.Load<PoczatekScene>(Location.Poczatek, lv =>
			{
				// The talk hangs under the GUI with the hero as its socket and a 1-second talk;
				// its text object gets a 1-second placeholder "talk" clip.
				talk = new GameObject("Talk").AddComponent<AdventureTalk>();
				talk.transform.parent = lv.Gui.transform;
				talk.socket = lv.Hero.gameObject;
				talk.cloudScale = 0.1f;
				talk.talkLength = 1f;
				GameObject text = new GameObject("TalkText");
				text.transform.parent = talk.transform;
				text.AddComponent<Animation>().AddClip(AnimationClip.CreatePlaceholder("talk", 1f), "talk");
				talk.talkAnimation = text.animation;
				lv.Scene.talks = new[] { talk };
			}, Utility(1, Levels.Node(CutsceneType.Talk, 2, CutsceneFlags.Blocker, w => { w.Write(0); w.Write(true); w.Write(""); })),
				Utility(3, Levels.Node(CutsceneType.SetBreak, 4, CutsceneFlags.Default, w => w.Write(true)), Levels.Node(CutsceneType.Talk, 5, CutsceneFlags.Blocker, w => { w.Write(0); w.Write(true); w.Write(""); })));
			RootCutscene root = AdventureScene.Instance.PlayCutscene(1);
			EngineHost.Frames(20);
			Assert.True(root.IsPlaying && talk.IsPlaying);
			Assert.True(l.Gui.talkCloud.gameObject.activeSelf);
			// The cloud, projected by the GUI camera, must lie within 200 pixels of the hero
			// projected by the main camera.
			Vector3 cloud = l.Gui.cam.WorldToScreenPoint(talk.transform.position), hero = Camera.main.WorldToScreenPoint(l.Hero.transform.position);
			Assert.InRange(Vector2.Distance(cloud, hero), 0f, 200f);
			Assert.True(EngineHost.RunUntil(() => !root.IsPlaying, 300));
			Assert.False(talk.IsPlaying);
			Assert.False(l.Gui.talkCloud.gameObject.activeSelf);

			// a click on the floor breaks a breakable talk and its cloud goes
			talk.talkLength = 1000f;
			// With talkLength 1000 only the break can end this talk; cutscene 3 turns breaking on
			// with SetBreak before its Talk node.
			root = AdventureScene.Instance.PlayCutscene(3);
			EngineHost.Frames(20);
			// The click on the floor stops the root at once, while the talk and its cloud go
			// within 100 frames.
			Levels.ClickWorld(new Vector3(-8f, 0f, 0f));
			Assert.False(root.IsPlaying);
			Assert.True(EngineHost.RunUntil(() => !talk.IsPlaying && !l.Gui.talkCloud.gameObject.activeSelf, 100));
			AssertNoExceptions();
		}

		// ---- hints ----

		static GuiUseHint HelpHint(Level l)
		{
			// The hint starts inactive; firstHintDisplayInterval of 5 lets an idle player get it
			// within the 300 frames waited below.
			GameObject go = new GameObject("HelpHint");
			go.transform.parent = l.Gui.transform;
			go.AddComponent<MeshRenderer>();
			go.AddComponent<Sprite>();
			go.SetActive(false);
			l.Gui.hintManager.helpHints = new[] { go.AddComponent<GuiUseHint>() };
			l.Scene.firstHintDisplayInterval = 5f;
			return l.Gui.hintManager.helpHints[0];
		}

		[Theory]
		[InlineData(true, true)]
		[InlineData(false, false)]
		public void An_idle_player_gets_a_help_hint_over_an_item_on_screen_unless_a_hint_cutscene_forbids_it(bool allow, bool shown)
		{
			GuiUseHint hint = null;
			AdventureItem item = null;
			Levels.Load<PoczatekScene>(Location.Poczatek, l => { hint = HelpHint(l); item = Levels.Item<AdventureItem>(Spinacz, new Vector3(5f, 1f, 5f), new Vector3(2f, 2f, 2f)); },
				Utility(1, Levels.Node(CutsceneType.SetHint, 2, 0, w => { w.Write(Spinacz); w.Write((int)HintCutsceneFlags.AllowHelpHint); w.Write(allow); })));
			Play(1);
			// The RunUntil result is compared with shown, so with the hint forbidden the hint must
			// stay off for all 300 frames.
			Assert.Equal(shown, EngineHost.RunUntil(() => hint.gameObject.activeSelf, 300));
			if (shown)
			{
				Assert.Same(item, hint.item);
				Vector3 screen = Levels.Current.Gui.cam.WorldToScreenPoint(hint.transform.position);
				// When shown, the hint points at Spinacz and sits within 20 pixels of its screen
				// position.
				Assert.InRange(Vector2.Distance(screen, Camera.main.WorldToScreenPoint(item.transform.position)), 0f, 20f);
			}
			AssertNoExceptions();
		}

		/// <summary>The level's four hint popups (PoczatekTempItem_01-04, named in their order) sharing the under collider that closes them.</summary>
		static HintPopup[] HintPopups()
		{
			// The popups get ids 226 to 229 at x = -8, -6, -4, -2. The names come out Hint0,
			// Hint3, Hint2, Hint1 for i = 0..3, so sorting by name yields ids 226, 229, 228, 227.
			BroadcastCollider under = Levels.Clickable("HintUnder", Vector3.zero, new Vector3(200f, 200f, 1f));
			HintPopup[] popups = new HintPopup[4];
			for (int i = 0; i < 4; i++)
			{
				popups[i] = Levels.Item<HintPopup>(226 + i, new Vector3(-8f + 2f * i, 1f, -8f), Vector3.one);
				popups[i].name = "Hint" + (4 - i) % 4;
				popups[i].underCollider = under;
				popups[i].gameObject.AddComponent<MeshRenderer>();
				Animation show = popups[i].elemAnim = popups[i].gameObject.AddComponent<Animation>();
				// The show clip lasts 60 seconds and does not play on its own, so
				// IsPlaying("show") is true only after a hint is shown.
				show.AddClip(show.clip = AnimationClip.CreatePlaceholder("show", 60f), "show");
				show.playAutomatically = false;
			}
			return popups.OrderBy(p => p.name).ToArray();
		}

		static void SetVariables(int unlocked, int uses)
		{
			// uses goes into variable 30034 and the unlocked bits into "Poczatek_Hints"; 30033 is
			// set to 1.
			AdventureManager.Instance.SetVariable(30033, 1);
			AdventureManager.Instance.SetVariable(30034, uses);
			AdventureManager.Instance.SetVariable("Poczatek_Hints", unlocked);
		}

		// Unlocked pages are bits from the first page down: 8 = "1000", the first page; 12 = "1100", the first two.
		[Theory]
		[InlineData(0, 10, 0, 8, 9)]
		[InlineData(8, 10, 1, 12, 9)]
		[InlineData(8, 0, 1, 8, 0)]
		public void The_hint_book_spends_a_hint_use_and_unlocks_the_next_hint_of_the_level(int unlocked, int uses, int page, int unlockedAfter, int usesAfter)
		{
			GuiHints book = null;
			HintPopup[] popups = null;
			// Levels.Hints(4) builds the book; the variables are set during setup, before the book
			// is first used.
			Levels.Load<PoczatekScene>(Location.Poczatek, l => { book = Levels.Hints(4); popups = HintPopups(); SetVariables(unlocked, uses); });
			book.askButton.transform.localPosition = new Vector3(20f, -20f, -1f);
			// The first page button is enabled only when some page is already unlocked.
			Assert.Equal(unlocked > 0, book.hintButtons[0].IsButtonEnabled);
			ClickGui(book.askButton);
			Assert.Equal(unlockedAfter, AdventureManager.Instance.GetVariable("Poczatek_Hints"));
			Assert.Equal(usesAfter, AdventureManager.Instance.GetVariable(30034));
			// With uses 0 the ask does nothing: bits stay 8, uses stay 0, and the page and popup
			// stay off.
			Assert.Equal(uses > 0, book.hintButtons[page].IsButtonEnabled);
			Assert.Equal(uses > 0, popups[page].renderer.enabled);
			Assert.Equal(uses > 0, popups[page].elemAnim.IsPlaying("show"));
			// Only the unlocked page's popup shows; the next one stays hidden.
			Assert.False(popups[(page + 1) % 4].renderer.enabled);
			// This click lands on the shared under collider and closes the popup.
			Levels.Click(new Vector3(100f, 400f, 0f));
			Assert.False(popups[page].renderer.enabled);
			Assert.Equal(0, AdventureManager.Instance.GetVariable(AdventureVariables.IsPowerTutorial));
			// Reopening the first page from its button shows popup 0 without spending a use.
			ClickGui(book.hintButtons[0]);
			Assert.True(popups[0].renderer.enabled);
			Assert.Equal(usesAfter, AdventureManager.Instance.GetVariable(30034));
			AssertNoExceptions();
		}

		/// <summary>The mobile twin of the hint book: the counter (ask button) and four hint pages with their backgrounds, ten hint uses.</summary>
		static GuiHintsMobile MobileBook(Level l)
		{
			// Show, Hide, parent and levelBar are all the book's own transform. The four page
			// buttons sit at x = -20, -15, -10, -5 and the counter at 20.
			GuiHintsMobile book = Levels.Part("HintsMobile", l.Gui.transform.position).AddComponent<GuiHintsMobile>();
			book.gui = l.Gui;
			book.Show = book.Hide = book.parent = book.levelBar = book.transform;
			book.levelBarGameobj = Levels.Part("LevelBar", book.transform.position);
			book.askButton = MobileButton(book, "AskButton", 20f);
			book.hintButtons = Enumerable.Range(1, 4).Select(i => MobileButton(book, "hint_" + i + "_button", -25f + 5f * i)).ToArray();
			book.hintUseBar = Enumerable.Range(0, 10).Select(i => Levels.Part("HintUse" + i, book.transform.position, "use")).ToArray();
			return book;
		}

		static ButtonMobile MobileButton(GuiHintsMobile book, string name, float x)
		{
			// Each button is a 3×3 clickable, 20 units below the book and 1 unit nearer, with a
			// background part on its "idle" animation.
			GameObject go = Levels.Clickable(name, book.transform.position + new Vector3(x, -20f, -1f), new Vector3(3f, 3f, 1f)).gameObject;
			ButtonMobile button = go.AddComponent<ButtonMobile>();
			button.broadCollider = go.GetComponent<BroadcastCollider>();
			button.background = Levels.Part(name + "Background", go.transform.position, "idle").renderer;
			return button;
		}

		// With the new hints the first tap on the counter opens the pages and the second asks.
		[Theory]
		[InlineData(false, 1)]
		[InlineData(true, 2)]
		public void The_mobile_hint_book_spends_a_hint_use_and_unlocks_the_first_hint_on_a_tap_of_its_counter(bool newHints, int taps)
		{
			GuiHintsMobile book = null;
			HintPopup[] popups = null;
			// NewHints is set before the level loads so the book is built with it.
			ViolettPlayerPrefs.NewHints = newHints;
			Levels.Load<PoczatekScene>(Location.Poczatek, l => { book = MobileBook(l); popups = HintPopups(); SetVariables(0, 10); });
			for (int i = 0; i < taps; i++)
			{
				// Before each tap no page is unlocked yet, so with new hints the first tap only
				// opens the pages.
				Assert.Equal(0, AdventureManager.Instance.GetVariable("Poczatek_Hints"));
				ClickGui(book.askButton);
			}
			Assert.Equal(8, AdventureManager.Instance.GetVariable("Poczatek_Hints"));
			Assert.Equal(9, AdventureManager.Instance.GetVariable(30034));
			Assert.True(book.hintButtons[0].IsButtonEnabled && popups[0].renderer.enabled);
			Assert.False(book.hintButtons[1].IsButtonEnabled);
			AssertNoExceptions();
		}

		static GuiInputHint InputHint(Level l, string name)
		{
			// The part carries a "hint" animation whose clip is made the default, which the hint
			// plays when shown.
			GameObject go = Levels.Part(name, l.Gui.transform.position, "hint");
			go.animation.clip = go.animation.GetClip("hint");
			return go.AddComponent<GuiInputHint>();
		}

		[Theory]
		[InlineData(AdvenutreItemInputHintType.Swipe)]
		[InlineData(AdvenutreItemInputHintType.Drag)]
		public void A_failed_swipe_on_an_item_shows_its_input_hint_until_the_hint_animation_ends(AdvenutreItemInputHintType type)
		{
			GuiInputHint drag = null, swipe = null;
			AdventureItem item = null;
			Levels.Load<PoczatekScene>(Location.Poczatek, l =>
			{
				drag = l.Gui.hintManager.dragHint = InputHint(l, "DragHint");
				swipe = l.Gui.hintManager.swipeHint = InputHint(l, "SwipeHint");
				item = Levels.Item<AdventureItem>(Spinacz, new Vector3(5f, 1f, 5f), new Vector3(2f, 2f, 2f));
				item.gestureType = GestureType.Swipe;
				item.inputHint = type;
				item.allowViolettHmmCutscene = false;
				// The swipe can fail and has a single default SwipeData entry; the Hmm cutscene is
				// off.
				item.swipeDetector = item.gameObject.AddComponent<SwipeDetector>();
				item.swipeDetector.canFailSwipe = true;
				item.swipeDetector.swipeData = new System.Collections.Generic.List<SwipeDetector.SwipeData> { new SwipeDetector.SwipeData() };
			});
			GuiInputHint shown = type == AdvenutreItemInputHintType.Swipe ? swipe : drag, other = shown == swipe ? drag : swipe;
			// A plain click one unit above the item's center, inside its box, is a failed swipe
			// and shows the hint for the item's type only.
			Levels.ClickWorld(item.transform.position + Vector3.up);
			Assert.True(shown.gameObject.activeSelf);
			Assert.False(other.gameObject.activeSelf);
			// The hint reaches Visible within 60 frames, then hides within 300 as its animation
			// ends, leaving the state Hidden.
			Assert.True(EngineHost.RunUntil(() => shown.state == GuiInputHint.InputHintState.Visible, 60));
			Assert.True(EngineHost.RunUntil(() => !shown.gameObject.activeSelf, 300));
			Assert.Equal(GuiInputHint.InputHintState.Hidden, shown.state);
			AssertNoExceptions();
		}
	}
}
