using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Violett.Tests
{
	public class SystemsTests : GameTest
	{
		const int Temp1 = 30143, Marker = 30144;
		const string Temp1Name = "PoczatekTempVariable_01";
		const float Master = 0.95f;

		public SystemsTests() { DebugConsole.Clear(); }

		public override void Dispose()
		{
			Screen.width = 1024;
			base.Dispose();
		}

		static void Sync(GameBinaryWriter w) { w.Write(-1); w.Write(-1); w.Write(-1); w.Write(-1); }

		static Cut Sound(int id, bool wait, SoundSystem.SoundPlayFlags flags = SoundSystem.SoundPlayFlags.None)
		{
			return Levels.Node(CutsceneType.Sound, id, wait ? CutsceneFlags.Blocker : 0, w => { Sync(w); w.Write("nope"); w.Write(wait); w.Write((int)flags); });
		}

		/// <summary>A Utility root of the given cutscenes that sets Marker to 1 (expression 5) as it finishes.</summary>
		static Cut Test(params Cut[] cuts)
		{
			return Levels.Root(10, "Test", -1, AdventureCutsceneMode.Utility, null, cuts.Concat(new[] { Levels.Node(CutsceneType.Evaluate, 99, 0, w => { w.Write(Marker); w.Write(5); }) }).ToArray());
		}

		static RootCutscene PlayToEnd()
		{
			RootCutscene root = AdventureScene.Instance.PlayCutscene(10);
			Assert.True(EngineHost.RunUntil(() => !root.IsPlaying, 900));
			Assert.Equal(1, AdventureManager.Instance.GetVariable(Marker));
			return root;
		}

		static SoundPlayer[] Players() { return SoundSystem.Instance.GetComponentsInChildren<SoundPlayer>(); }

		// ---- sound and music ----

		[Fact]
		public void The_levels_music_and_a_sound_cutscene_play_on_pooled_players_at_the_volumes_of_the_options()
		{
			Levels.Load<PoczatekScene>(Location.Poczatek, null, Test(Sound(11, true)));
			SoundPlayer music = SoundSystem.Instance.MusicPlayer;
			Assert.True(music.IsPlayingClip("1-12"));
			Assert.True(music.audioSource.loop);
			Assert.Equal(ViolettPlayerPrefs.MusicVolume * Master, music.audioSource.volume, 3);

			float start = Time.time;
			AdventureScene.Instance.PlayCutscene(10);
			EngineHost.Frame();
			SoundPlayer sfx = Players().Single(p => p.IsPlayingClip("nope"));
			Assert.Equal(ViolettPlayerPrefs.SfxVolume * Master, sfx.audioSource.volume, 3);
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(Marker) == 1, 300));
			Assert.True(Time.time - start >= 1f);
			Assert.False(sfx.IsPlaying);
			Assert.Contains(sfx, Enumerable.Range(1, SoundSystem.PreallocatedPlayers - 1).Select(i => SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "nope")));
			Assert.Equal(SoundSystem.PreallocatedPlayers, Players().Length);
			AssertNoExceptions();
		}

		[Theory]
		[InlineData(3, 10)]
		[InlineData(12, 13)]
		public void Finished_players_go_back_to_the_pool_and_it_grows_only_when_all_are_busy(int sounds, int players)
		{
			Levels.Load<PoczatekScene>(Location.Poczatek);
			for (int round = 0; round < 2; round++)
			{
				SoundPlayer[] playing = Enumerable.Range(0, sounds).Select(i => SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "nope")).ToArray();
				Assert.Equal(sounds, playing.Distinct().Count());
				Assert.True(EngineHost.RunUntil(() => playing.All(p => !p.IsPlaying), 100));
				Assert.Equal(players, Players().Length);
			}
			AssertNoExceptions();
		}

		[Theory]
		[InlineData(0.5f, 0.2f)]
		[InlineData(1f, 0f)]
		[InlineData(0f, 1f)]
		public void Changed_volumes_reach_the_playing_music_and_sounds(float musicVolume, float sfxVolume)
		{
			Levels.Load<PoczatekScene>(Location.Poczatek);
			SoundPlayer sfx = SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx | SoundSystem.SoundPlayFlags.Repeat, "nope");
			SoundSystem.Instance.MusicVolume = musicVolume;
			SoundSystem.Instance.SfxVolume = sfxVolume;
			Assert.Equal(musicVolume * Master, SoundSystem.Instance.MusicPlayer.audioSource.volume, 3);
			Assert.Equal(sfxVolume * Master, sfx.audioSource.volume, 3);
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void Stop_sound_stops_a_looping_sound_and_ends_anyway_when_none_plays(bool looping)
		{
			Levels.Load<PoczatekScene>(Location.Poczatek, null, Test(Sound(11, false, SoundSystem.SoundPlayFlags.Sfx | SoundSystem.SoundPlayFlags.Repeat),
				Levels.Node(CutsceneType.WaitForSeconds, 12, CutsceneFlags.Blocker, w => { Sync(w); w.Write(looping ? 2f : 0f); }),
				Levels.Node(CutsceneType.StopSound, 13, 0, w => w.Write(looping ? "nope" : "none"))));
			SoundCutscene sound = (SoundCutscene)PlayToEnd().FindCutscene(11);
			Assert.Equal(!looping, sound.player.IsPlaying);
			AssertNoExceptions();
		}

		// ---- camera ----

		/// <summary>Loads Poczatek with the camera rig turned to be the camera plane (x, y = world x, z; z the zoom), the camera
		/// following the hero and moving on its axes; a "LookTarget" stands at (5, 0, -5).</summary>
		static AdventureCamera LoadWithCamera(bool ortho, bool zAxis, params Cut[] cuts)
		{
			Levels.Load<PoczatekScene>(Location.Poczatek, l =>
			{
				l.Camera.transform.parent.rotation = Quaternion.Euler(90f, 0f, 0f);
				l.Camera.transform.localRotation = Quaternion.identity;
				l.Camera.orthographic = ortho;
				AdventureCamera c = l.Scene.adventureCamera;
				c.followTarget = l.Hero.transform;
				c.XAxisMovePossible = c.YAxisMovePossible = true;
				c.ZAxisMovePossible = zAxis;
				c.perspConfig = new AdventureCamera.PerspConfig { Persp_ZMin = -5f, Persp_ZMax = 5f, Persp_ZMin_YMin = -10f, Persp_ZMin_YMax = 10f, Persp_ZMax_YMin = -10f, Persp_ZMax_YMax = 10f };
				c.aspect_4_3 = new AdventureCamera.Aspect_4_3 { Persp_ZMin_XMin = -10f, Persp_ZMin_XMax = 10f, Persp_ZMax_XMin = -10f, Persp_ZMax_XMax = 10f };
				new GameObject("LookTarget").transform.position = new Vector3(5f, 0f, -5f);
			}, cuts.Length > 0 ? new[] { Test(cuts) } : new Cut[0]);
			return Levels.Current.Scene.adventureCamera;
		}

		static void AssertAt(AdventureCamera camera, float x, float y, float z = 0f)
		{
			Vector3 p = camera.transform.localPosition;
			Assert.True(Vector3.Distance(p, new Vector3(x, y, z)) < 0.1f, "camera at " + p);
		}

		[Fact]
		public void The_camera_follows_the_hero_as_he_walks()
		{
			AdventureCamera camera = LoadWithCamera(true, true);
			AssertAt(camera, 0f, 0f);
			Levels.ClickWorld(new Vector3(6f, 0f, 4f));
			Assert.True(EngineHost.RunUntil(() => Levels.Current.Controller.state == NPCController.State.Idle, 600));
			EngineHost.Frames(90);
			Vector3 hero = Levels.Current.Hero.transform.position;
			Assert.InRange(hero.x, 5.5f, 6.5f);
			AssertAt(camera, hero.x, hero.z);
			AssertNoExceptions();
		}

		[Theory]
		[InlineData(5f, 30f, 20f)]
		[InlineData(10f, 23.333f, 15f)]
		[InlineData(15f, 16.667f, 10f)]
		public void The_camera_stays_within_the_bounds_of_its_ortho_size(float size, float xMax, float yMax)
		{
			AdventureCamera camera = LoadWithCamera(true, true);
			camera.SetOrthographicSize(size);
			GameObject far = new GameObject("Far");
			far.transform.position = new Vector3(100f, 0f, 100f);
			camera.SetFollowTarget(far.transform);
			EngineHost.Frames(300);
			AssertAt(camera, xMax, yMax);
			Assert.Equal(size, Levels.Current.Camera.orthographicSize, 3);
		}

		static Cut ZoomIn(int id) { return Levels.Node(CutsceneType.CameraZoomIn, id, CutsceneFlags.Blocker, w => { w.Write("LookTarget"); w.Write(3f); w.Write(2f); w.Write(true); }); }

		public static TheoryData<string, bool, bool, Cut[]> CameraCutscenes = new TheoryData<string, bool, bool, Cut[]>
		{
			{ "zoomin", false, true, new[] { ZoomIn(11) } },
			{ "zoomin", false, false, new[] { ZoomIn(11) } },
			{ "zoomout", false, true, new[] { ZoomIn(11), Levels.Node(CutsceneType.CameraZoomOut, 12, CutsceneFlags.Blocker, w => { w.Write(2f); w.Write(true); }) } },
			{ "zoomout", false, false, new[] { ZoomIn(11), Levels.Node(CutsceneType.CameraZoomOut, 12, CutsceneFlags.Blocker, w => { w.Write(2f); w.Write(true); }) } },
			{ "lookat", false, true, new[] { Levels.Node(CutsceneType.CameraLookAt, 11, CutsceneFlags.Blocker, w => { w.Write("LookTarget"); w.Write(3f); w.Write(1f); w.Write(false); w.Write(true); }) } },
			{ "lookat", true, true, new[] { Levels.Node(CutsceneType.CameraLookAt, 11, CutsceneFlags.Blocker, w => { w.Write("LookTarget"); w.Write(8f); w.Write(1f); w.Write(false); w.Write(true); }) } },
			{ "follow", true, true, new[] { Levels.Node(CutsceneType.CameraFollowTarget, 11, 0, w => { w.Write("LookTarget"); w.Write(0f); w.Write(true); }) } },
			{ "displacement", true, true, new[] { Levels.Node(CutsceneType.SetCameraDisplacement, 11, 0, w => w.Write(new Vector3(2f, 0f, 0f))) } },
			{ "orthosize", true, true, new[] { Levels.Node(CutsceneType.SetCameraOrthoSize, 11, 0, w => { w.Write(12f); w.Write(false); }) } },
		};

		[Theory]
		[MemberData(nameof(CameraCutscenes))]
		public void A_camera_cutscene_moves_the_camera_and_ends_when_it_gets_there(string type, bool ortho, bool zAxis, Cut[] cuts)
		{
			AdventureCamera camera = LoadWithCamera(ortho, zAxis, cuts);
			PlayToEnd();
			Assert.False(camera.IsZooming);
			Assert.False(camera.IsAproachingAt);
			EngineHost.Frames(60);
			switch (type)
			{
				case "zoomin": AssertAt(camera, 5f, -5f, zAxis ? 3f : 0f); break;
				case "zoomout": AssertAt(camera, 0f, 0f); break;
				case "lookat": AssertAt(camera, 5f, -5f, ortho ? 0f : 3f); if (ortho) Assert.Equal(8f, camera.camera.orthographicSize, 2); break;
				case "follow": AssertAt(camera, 5f, -5f); break;
				case "displacement": AssertAt(camera, 2f, 0f); break;
				case "orthosize": EngineHost.Frames(240); Assert.Equal(12f, camera.camera.orthographicSize, 1); break;
			}
			AssertNoExceptions();
		}

		[Theory]
		[InlineData(1024, 0f, 1f)]
		[InlineData(2048, 1f / 6f, 2f / 3f)]
		public void Courtains_narrow_the_cameras_of_a_screen_wider_than_16_9(int width, float x, float w)
		{
			Screen.width = width;
			Level level = Levels.Load<PoczatekScene>(Location.Poczatek);
			Assert.Equal(x, level.Camera.rect.x, 3);
			Assert.Equal(w, level.Camera.rect.width, 3);
			AssertNoExceptions();
		}

		// ---- achievements ----

		static bool[] Achieved() { return Platform.Current.GetAchievements().Select(a => a.achieved).ToArray(); }

		[Fact]
		public void An_achievement_set_by_the_scene_is_unlocked_once()
		{
			Levels.Load<PoczatekScene>(Location.Poczatek);
			AdventureScene.Instance.SetAchievement(string.Empty, 5);
			AdventureScene.Instance.SetAchievement(string.Empty, 5);
			Assert.Equal(new[] { 4 }, Enumerable.Range(0, 23).Where(i => Achieved()[i]));
			AssertNoExceptions();
		}

		[Theory]
		[InlineData(0)]
		[InlineData(24)]
		[InlineData(-3)]
		public void An_achievement_id_out_of_range_unlocks_nothing(int id)
		{
			Levels.Load<PoczatekScene>(Location.Poczatek);
			AdventureScene.Instance.SetAchievement(string.Empty, id);
			Assert.DoesNotContain(true, Achieved());
			AssertNoExceptions();
		}

		// ---- developer mode ----

		static Level LoadAsDeveloper(bool developer = true)
		{
			Platform.Initialize();
			AdventureManager._ISDEVELOPER = developer;
			Levels.RegisterLoadingAndMovie();
			return Levels.Load<PoczatekScene>(Location.Poczatek);
		}

		[Theory]
		[InlineData(true, "\"" + Temp1Name + "\" = 0")]
		[InlineData(false, "Command var not found.")]
		public void Only_a_developer_gets_the_console_commands(bool developer, string answer)
		{
			LoadAsDeveloper(developer);
			Assert.Equal(answer, DebugConsole.Execute("var " + Temp1Name));
			AssertNoExceptions();
		}

		[Theory]
		[InlineData("21002", true)]
		[InlineData("21012", false)]
		public void The_credits_tap_code_turns_developer_mode_on(string taps, bool developer)
		{
			MenuScenes.LoadMenu();
			MenuScenes.ClickAndWait(MenuScenes.Screen<MenuScreen_1>().button[4]);
			MenuScreen_4 credits = MenuScenes.Screen<MenuScreen_4>();
			foreach (char tap in taps) MenuScenes.Click(credits.secredPassword[tap - '0']);
			Assert.Equal(developer, AdventureManager.IsDeveloper);
			AssertNoExceptions();
		}

		[Theory]
		[InlineData("save 2", "Saving...")]
		[InlineData("var " + Temp1Name + " 7", "\"" + Temp1Name + "\" = 7")]
		[InlineData("achiev 3 1", "Achievements 3 set to True")]
		[InlineData("achiev reset", "Achievements has been reset")]
		[InlineData("pathvisible off", "Path visibility: False")]
		[InlineData("loc Kuchnia", "Setting location \"Kuchnia\"")]
		public void A_console_command_does_what_its_handler_says(string command, string answer)
		{
			MeshRenderer path = null;
			Levels.Register<AdventureScene>(Location.Kuchnia);
			LoadAsDeveloper();
			EngineHost.Build(() =>
			{
				path = Levels.Item<AdventureItem>(500, new Vector3(8f, 0f, 8f), Vector3.one).gameObject.AddComponent<MeshRenderer>();
				path.gameObject.layer = GlobalLayers.Path;
			});
			Platform.Current.SetAchievement((AchievementType)1, null, true);
			Assert.Equal(answer, DebugConsole.Execute(command));
			EngineHost.Frames(60);
			switch (command.Split(' ')[0])
			{
				case "save": Assert.True(File.Exists(Platform.Current.GetSaveGameFilePath(2, false))); break;
				case "var": Assert.Equal(7, AdventureManager.Instance.GetVariable(Temp1)); break;
				case "achiev": Assert.Equal(command == "achiev 3 1", Achieved()[2]); Assert.Equal(command == "achiev 3 1", Achieved()[0]); break;
				case "pathvisible": Assert.False(path.enabled); break;
				case "loc": Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "kuchnia", 300)); break;
			}
			AssertNoExceptions();
		}

		[Theory]
		[InlineData("load", "Save games: ")]
		[InlineData("achiev", "Achievements: 23")]
		[InlineData("var Nothing", "Variable \"Nothing\" not found")]
		[InlineData("var " + Temp1Name + " x", "Error parsing vaule \"x\"")]
		[InlineData("save x", "Incorrect slot number")]
		[InlineData("loc Nowhere", "Unknown location \"Nowhere\"")]
		[InlineData("pathvisible", "Usage: pathvisible [on|off]")]
		public void A_console_query_or_a_wrong_argument_answers_and_changes_nothing(string command, string answer)
		{
			LoadAsDeveloper();
			Assert.StartsWith(answer, (string)DebugConsole.Execute(command));
			EngineHost.Frames(60);
			Assert.Equal("poczatek", Application.loadedLevelName);
			Assert.Equal(0, AdventureManager.Instance.GetVariable(Temp1));
			AssertNoExceptions();
		}

		[Theory]
		[InlineData(KeyCode.F2, 1)]
		[InlineData(KeyCode.F3, 2)]
		[InlineData(KeyCode.F5, 4)]
		public void A_developers_function_key_saves_its_slot(KeyCode key, int slot)
		{
			LoadAsDeveloper();
			MenuScenes.PressKey(key);
			Assert.True(File.Exists(Platform.Current.GetSaveGameFilePath(slot, false)));
			AssertNoExceptions();
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void A_developer_loads_a_slot_back_by_console_or_shift_and_its_key(bool console)
		{
			LoadAsDeveloper();
			AdventureManager.Instance.SetVariable(Temp1, 7);
			DebugConsole.Execute("save 3");
			AdventureManager.Instance.SetVariable(Temp1, 1);
			if (console) DebugConsole.Execute("load 3");
			else
			{
				Input.SetKey(KeyCode.LeftShift, true);
				MenuScenes.PressKey(KeyCode.F4);
			}
			Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "loading", 120));
			Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "poczatek" && TraceCollider.Instance.IsEnabled, 300));
			Assert.Equal(7, AdventureManager.Instance.GetVariable(Temp1));
			AssertNoExceptions();
		}
	}
}
