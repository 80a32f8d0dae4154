/*
 * Drives the menu, bestiary, credits and outro scenes through the MenuScenes and EngineHost
 * helpers by clicking buttons, pressing keys and stepping frames, then checks which screen is
 * active, which level loaded, and what ViolettPlayerPrefs, SoundSystem and Localization hold.
 * Persistence is tested by changing settings, calling Restart from GameTest, and reading the
 * values back. Each test ends with AssertNoExceptions so errors logged during the run fail it.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Screens = ViolettMenuScene.MenuScreens;

namespace Violett.Tests
{
	public class MenuTests : GameTest
	{
		/// <summary>
		/// Looked up again on every access with no caching, so it always returns the screen from
		/// the scene loaded most recently, even after Restart or a second LoadMenu.
		/// </summary>
		static MenuScreen_1 Main { get { return MenuScenes.Screen<MenuScreen_1>(); } }

		/// <summary>
		/// Writes only a save header with no body: the version, the current time as a ToBinary
		/// long, the given location, Location.Menu, then a zero int. The location written here is
		/// the one the load test later expects in AdventureManager.
		/// </summary>
		static void WriteSaveHeader(int slot, Location location)
		{
			using (GameBinaryWriter writer = new GameBinaryWriter(File.Create(Platform.Current.GetSaveGameFilePath(slot, false))))
			{
				writer.Write(AdventureManager.Version);
				writer.Write(System.DateTime.Now.ToBinary());
				writer.Write((int)location);
				writer.Write((int)Location.Menu);
				writer.Write(0);
			}
		}

		/// <summary>
		/// Button 0 opens the Load screen in NewGame mode and needs two Escape presses to reach
		/// Main. Button 1 opens it in Load mode and needs one, as do Options and Credits.
		/// </summary>
		[Theory]
		[InlineData(0, Screens.Load, 2)]
		[InlineData(1, Screens.Load, 1)]
		[InlineData(3, Screens.Options, 1)]
		[InlineData(4, Screens.Credits, 1)]
		public void Main_menu_button_opens_its_screen_and_Escape_goes_back(int button, Screens screen, int escapes)
		{
			ViolettMenuScene menu = MenuScenes.LoadMenu();
			MenuScenes.ClickAndWait(Main.button[button]);
			Assert.Equal(screen, menu.CurrentScreen);
			Assert.True(menu.menuScreen[(int)screen].gameObject.activeSelf);
			Assert.False(Main.gameObject.activeSelf);
			if (screen == Screens.Load) Assert.Equal(button == 0 ? MenuScreen_3.Mode.NewGame : MenuScreen_3.Mode.Load, MenuScenes.Screen<MenuScreen_3>().mode);

			// The result of RunUntil is not checked here, so a timeout in any step only shows up
			// in the Main-screen assertions after the loop.
			for (int i = 0; i < escapes; i++)
			{
				MenuScenes.PressKey(KeyCode.Escape);
				EngineHost.RunUntil(() => menu.IsInputEnabled(), 200);
			}
			Assert.Equal(Screens.Main, menu.CurrentScreen);
			Assert.True(Main.gameObject.activeSelf);
			AssertNoExceptions();
		}

		/// <summary>
		/// Button 2 goes to the bestiary. Button 5 goes through the registered "loading" level, and
		/// its callback sets the flag.
		/// </summary>
		[Theory]
		[InlineData(2, "bestiariusz")]
		[InlineData(5, "loading")]
		public void Main_menu_button_loads_its_level(int button, string level)
		{
			bool loading = false;
			EngineHost.RegisterLevel("loading", () => loading = true);
			// Platform is initialized first so that Platform.Current can supply the path for slot
			// 3. The slot is also stored as the last used one, and button 5 is asserted active
			// only after both steps.
			Platform.Initialize();
			WriteSaveHeader(3, Location.Kuchnia);
			ViolettPlayerPrefs.LastSaveGameSlot = 3;
			MenuScenes.LoadMenu();
			Assert.True(Main.button[5].IsButtonActive);

			MenuScenes.Click(Main.button[button]);
			Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == level, 200));
			// The callback must fire only for the loading case. For "bestiariusz", loading stays
			// false and the location check is skipped.
			Assert.Equal(level == "loading", loading);
			if (loading) Assert.Equal(Location.Kuchnia, AdventureManager.Instance.currentLocation);
			AssertNoExceptions();
		}

		/// <summary>
		/// Button 6 asks about exiting, and 7 or 8 answers. Sixty frames are stepped before
		/// checking whether a quit was requested and whether the screen moved to Exiting or back to
		/// Main.
		/// </summary>
		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void Exit_asks_and_Yes_quits(bool yes)
		{
			ViolettMenuScene menu = MenuScenes.LoadMenu();
			MenuScenes.ClickAndWait(Main.button[6]);
			MenuScenes.ClickAndWait(Main.button[yes ? 7 : 8]);
			EngineHost.Frames(60);
			Assert.Equal(yes, EngineHost.QuitRequested);
			Assert.Equal(yes ? Screens.Exiting : Screens.Main, menu.CurrentScreen);
			AssertNoExceptions();
		}

		[Fact]
		public void Options_are_kept_reach_the_sound_and_Back_reverts()
		{
			MenuScenes.LoadMenu();
			MenuScenes.ClickAndWait(Main.button[3]);
			MenuScreen_2 options = MenuScenes.Screen<MenuScreen_2>();
			// music 3/10, sfx 8/10, quality dragged to the lowest, hints off, touch, language back twice (English, Japanese, Polish)
			MenuScenes.Click(options.musicSlider, -2f);
			MenuScenes.Click(options.sfxSlider, 3f);
			MenuScenes.Click(options.gfxSlider, -4f, -2f);
			MenuScenes.Click(options.button[4]);
			MenuScenes.Click(options.button[5]);
			// Each language step gets 15 frames before the next click, so the second press is not
			// lost while the first change is still settling.
			MenuScenes.Click(options.button[2], -1f);
			EngineHost.Frames(15);
			MenuScenes.Click(options.button[2], -1f);
			EngineHost.Frames(15);
			// The volumes are already live here, before button 1 applies the changes.
			Assert.Equal(0.3f, SoundSystem.Instance.MusicVolume, 3);
			Assert.Equal(0.8f, SoundSystem.Instance.SfxVolume, 3);
			MenuScenes.Click(options.button[1]);
			EngineHost.Frames(15);
			// Button 5 now reads "Dotyk", which shows both that the touch mode was toggled and
			// that Polish is the active language.
			Assert.Equal("Dotyk", options.button[5].text.Text);
			Assert.Equal(0, QualitySettings.GetQualityLevel());

			// a change not applied: Back reverts it
			MenuScenes.Click(options.musicSlider, 5f);
			// A slider drag changes the live volume at once (1.0 here), but it is only reverted by
			// Back because nothing applied it.
			Assert.Equal(1f, SoundSystem.Instance.MusicVolume, 3);
			MenuScenes.ClickAndWait(options.button[0]);
			Assert.Equal(Screens.Main, MenuScenes.Menu.CurrentScreen);
			Assert.Equal(0.3f, SoundSystem.Instance.MusicVolume, 3);
			Assert.Equal("Opcje", Main.button[3].text.Text);
			AssertNoExceptions();

			// Restart shows which settings were written: the applied 0.3 music volume survives,
			// not the reverted 1.0.
			Restart();
			Assert.Equal(0.3f, ViolettPlayerPrefs.MusicVolume, 3);
			Assert.Equal(0.8f, ViolettPlayerPrefs.SfxVolume, 3);
			Assert.Equal(Localization.LanguageID.Polish, ViolettPlayerPrefs.LanguageID);
			Assert.True(ViolettPlayerPrefs.LanguageForced && ViolettPlayerPrefs.LowestQuality && ViolettPlayerPrefs.NoSwipe);
			Assert.False(ViolettPlayerPrefs.AllowHelpHints);
			MenuScenes.LoadMenu();
			Assert.Equal(0, QualitySettings.GetQualityLevel());
			Assert.Equal(0.3f, SoundSystem.Instance.MusicVolume, 3);
			Assert.Equal("Nowa gra", Main.button[0].text.Text);
			AssertNoExceptions();
		}

		[Theory]
		[InlineData(Localization.LanguageID.English, "New game")]
		[InlineData(Localization.LanguageID.German, "Neues Spiel")]
		[InlineData(Localization.LanguageID.Espaniol, "Nueva partida")]
		[InlineData(Localization.LanguageID.French, "Nouvelle partie")]
		[InlineData(Localization.LanguageID.Italian, "Nuova partita")]
		[InlineData(Localization.LanguageID.Russian, "Новая игра")]
		[InlineData(Localization.LanguageID.Polish, "Nowa gra")]
		[InlineData(Localization.LanguageID.Japanise, "ニューゲーム")]
		public void Texts_come_from_the_message_asset_of_the_chosen_language(int language, string newGame)
		{
			// Builds a bare label whose text comes only from its localized id. LanguageMonitor is
			// given empty small-text arrays so that only this one label is tracked.
			SpriteText text = null;
			EngineHost.Build(() =>
			{
				GameObject go = new GameObject("Label", typeof(MeshRenderer));
				text = go.AddComponent<SpriteText>();
				text.localizedId = "M_NewGame";
				go.AddComponent<LanguageMonitor>().spriteText = new[] { text };
				go.GetComponent<LanguageMonitor>().smallSpriteText = new SpriteText[0];
			});
			// One frame lets the label resolve its text, which is still English before any
			// language change.
			EngineHost.Frame();
			Assert.Equal("New game", text.Text);

			// The label text updates within ChangeLanguage itself, with no frame stepped, so the
			// monitor pushes the new text synchronously.
			Localization.Instance.ChangeLanguage(language);
			Assert.Equal(newGame, text.Text);
			// The keys checked are nine fixed ids, LEVEL0 through LEVEL19, and one M_Lang key per
			// language. A language with a null suffix falls back to "_EN".
			string[] ids = new[] { "LEVEL", "EMPTY", "M_LoadGame", "M_LoadQuestion", "M_Overwrite", "M_UseSlot", "M_ChangeSlot", "M_Touch", "M_Swipe" }
				.Concat(Enumerable.Range(0, 20).Select(i => "LEVEL" + i))
				.Concat(Localization.Instance.languages.Select(l => "M_Lang" + (l.suffix ?? "_EN"))).ToArray();
			Assert.All(ids, id => Assert.NotEqual("", Localization.current[id]));
			AssertNoExceptions();
		}

		[Fact]
		public void Bestiary_turns_the_unlocked_pages_and_Back_returns_to_the_menu()
		{
			MenuScenes.Register();
			// Only the Pinchers page is unlocked. From the first page "papier1", three turns show
			// "papier3" and then blank "pusta" pages.
			ViolettPlayerPrefs.SetBestiaryPageAvailable((int)BestiaryPage.Pinchers);
			EngineHost.LoadLevel("bestiariusz");
			BestiariuszScene book = Object.FindObjectOfType<BestiariuszScene>();
			Animation pages = book.ksiega.animation;
			EngineHost.Frames(45);
			Assert.Equal("papier1", book.matPrawy.mainTexture.name);

			foreach (string page in new[] { "papier3", "pusta", "pusta" })
			{
				MenuScenes.Click(book.pad, 5f);
				// Each turn waits for the book animation to stop before the right-hand material is
				// checked.
				EngineHost.RunUntil(() => !pages.isPlaying, 200);
				Assert.Equal(page, book.matPrawy.mainTexture.name);
			}
			MenuScenes.Click(book.back);
			Assert.True(EngineHost.RunUntil(() => MenuScenes.Menu != null, 200));
			Assert.Equal("menu", Application.loadedLevelName);
			AssertNoExceptions();
		}

		/// <summary>
		/// With theEnd set, the menu opens on TheEnd and moves to Credits by itself. Without it,
		/// Credits is reached through button 4.
		/// </summary>
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void Credits_run_and_return_to_the_main_menu(bool theEnd)
		{
			// The static flag must be set before LoadMenu because the first screen depends on it.
			ViolettMenuScene.IsTheEnd = theEnd;
			ViolettMenuScene menu = MenuScenes.LoadMenu();
			if (theEnd)
			{
				Assert.Equal(Screens.TheEnd, menu.CurrentScreen);
				Assert.True(EngineHost.RunUntil(() => menu.CurrentScreen == Screens.Credits, 300));
			}
			else MenuScenes.ClickAndWait(Main.button[4]);
			MenuScreen_4 credits = MenuScenes.Screen<MenuScreen_4>();
			EngineHost.RunUntil(() => menu.IsInputEnabled(), 200);
			Assert.Equal(Screens.Credits, menu.CurrentScreen);
			Assert.True(credits.animNapisy[0].IsPlaying);
			// While credits run, TraceCollider uses the menu's credits camera data instance.
			Assert.Same(menu.creditsCameraData, TraceCollider.Instance.cameras);

			// When the credits finish, the menu returns to Main, hides the credit text and clears
			// IsTheEnd, so the next menu load starts normally.
			Assert.True(EngineHost.RunUntil(() => menu.CurrentScreen == Screens.Main, 600));
			Assert.False(credits.animNapisy[0].gameObject.activeSelf);
			Assert.False(ViolettMenuScene.IsTheEnd);
			AssertNoExceptions();
		}

		[Fact]
		public void The_outro_movie_after_the_won_final_leads_to_The_End_and_the_credits_then_the_main_menu()
		{
			Levels.RegisterLoadingAndMovie();
			MenuScenes.Register();
			// The game is set up as if the won final had just led into the movie, with Outro
			// queued and Menu as the next stop.
			AdventureManager.Instance.SetLocation(Location.Final, Location.Movie, Location.Menu);
			AdventureManager.Instance.MovieName = "Outro";
			EngineHost.LoadLevel("movie");
			Assert.True(EngineHost.RunUntil(() => MenuScenes.Menu != null && MenuScenes.Menu.IsInputEnabled(), 600));
			ViolettMenuScene menu = MenuScenes.Menu;
			Assert.Equal(Screens.TheEnd, menu.CurrentScreen);
			Assert.True(EngineHost.RunUntil(() => menu.CurrentScreen == Screens.Credits, 300));
			Assert.True(MenuScenes.Screen<MenuScreen_4>().animNapisy[0].IsPlaying);
			Assert.True(EngineHost.RunUntil(() => menu.CurrentScreen == Screens.Main && Main.gameObject.activeSelf, 900));
			AssertNoExceptions();
		}

		[Theory]
		[InlineData(nameof(ViolettPlayerPrefs.LanguageForced))]
		[InlineData(nameof(ViolettPlayerPrefs.AllowHelpHints))]
		[InlineData(nameof(ViolettPlayerPrefs.LowestQuality))]
		[InlineData(nameof(ViolettPlayerPrefs.NoSwipe))]
		[InlineData(nameof(ViolettPlayerPrefs.NewHints))]
		[InlineData(nameof(ViolettPlayerPrefs.SocialAutoLogin))]
		public void A_preference_flag_is_written_at_the_end_of_its_group_and_alone(string flag)
		{
			// Every bool property of ViolettPlayerPrefs is gathered by reflection, so adding a new
			// flag widens the check without any edit here.
			PropertyInfo[] flags = typeof(ViolettPlayerPrefs).GetProperties().Where(p => p.PropertyType == typeof(bool)).ToArray();
			bool[] before = flags.Select(p => (bool)p.GetValue(null)).ToArray();
			PropertyInfo changed = flags.Single(p => p.Name == flag);
			string file = Platform.Current.GetViolettPrefsPath(false);

			ViolettPlayerPrefs.BeginCommitGroup();
			changed.SetValue(null, !(bool)changed.GetValue(null));
			// Inside a commit group, setting a flag must not write the prefs file yet. The file
			// appears only at EndCommitGroup.
			Assert.False(File.Exists(file));
			ViolettPlayerPrefs.EndCommitGroup();
			Assert.True(File.Exists(file));

			Restart();
			// After Restart, only the flipped flag differs from its starting value, so writing one
			// flag leaves all the others intact.
			for (int i = 0; i < flags.Length; i++)
				Assert.Equal(flags[i] == changed ? !before[i] : before[i], (bool)flags[i].GetValue(null));
		}

		/// <summary>
		/// The stored pref is Italian. When it is not forced, the system language wins: Polish
		/// gives Polish, German gives German, and Chinese falls back to English. When it is forced,
		/// Italian stays even on a Polish system.
		/// </summary>
		[Theory]
		[InlineData(SystemLanguage.Polish, false, Localization.LanguageID.Polish, "Opcje")]
		[InlineData(SystemLanguage.German, false, Localization.LanguageID.German, "Optionen")]
		[InlineData(SystemLanguage.Chinese, false, Localization.LanguageID.English, "Options")]
		[InlineData(SystemLanguage.Polish, true, Localization.LanguageID.Italian, "Opzioni")]
		public void The_language_follows_the_system_until_forced(SystemLanguage system, bool forced, int language, string options)
		{
			ViolettPlayerPrefs.BeginCommitGroup();
			ViolettPlayerPrefs.LanguageID = Localization.LanguageID.Italian;
			ViolettPlayerPrefs.LanguageForced = forced;
			ViolettPlayerPrefs.EndCommitGroup();
			Restart();
			Application.systemLanguage = system;

			Assert.Equal(language, Localization.Instance.languages.ToList().IndexOf(Localization.current));
			// The pref is rewritten to the language actually chosen, for example Polish replacing
			// the stored Italian in the first case.
			Assert.Equal(language, ViolettPlayerPrefs.LanguageID);
			Assert.Equal(options, Localization.current["M_Options"]);
		}
	}
}
