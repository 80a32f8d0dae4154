/*
 * Checks the splash level frame by frame. LoadSplash registers a "splash" level that builds a
 * SplashScene with two 2-second animated nodes and a hidden error object. It also registers a
 * "Menu" level whose only effect is to set a flag. Each test loads the splash and advances frames,
 * in two of them after forcing the platform status through reflection. It then checks which node
 * is active, whether the menu was reached, whether the error shows, and whether a key requests
 * quit.
 */
using UnityEngine;
using Xunit;

namespace Violett.Tests
{
	public class GameFrameTests : GameTest
	{
		/// <summary>
		/// The clip's animation event sits at time = length, so OnFinished is sent when the clip
		/// reaches its end; the SplashNode is added last, on the same object as the Animation.
		/// </summary>
		static SplashNode Node(string name, float length)
		{
			GameObject go = new GameObject(name);
			AnimationClip clip = AnimationClip.CreatePlaceholder(name, length);
			clip.AddEvent(new AnimationEvent { time = length, functionName = "OnFinished" });
			Animation animation = go.AddComponent<Animation>();
			animation.AddClip(clip, name);
			animation.clip = clip;
			return go.AddComponent<SplashNode>();
		}

		SplashScene splash;
		bool menu;

		/// <summary>
		/// The registered builders run only when their level loads, so splash is assigned by
		/// LoadLevel and menu stays false until "Menu" is loaded.
		/// </summary>
		void LoadSplash()
		{
			EngineHost.RegisterLevel("splash", () =>
			{
				splash = new GameObject("Splash").AddComponent<SplashScene>();
				splash.error = new GameObject("Error");
				splash.error.SetActive(false);
				splash.nodes = new[] { Node("Logo", 2f), Node("Studio", 2f) };
			});
			EngineHost.RegisterLevel("Menu", () => menu = true);
			EngineHost.LoadLevel("splash");
		}

		/// <summary>
		/// Sets the private _status field of PCPlatform directly on Platform.Current, so a test can
		/// choose the status at any frame.
		/// </summary>
		static void SetPlatformStatus(PlatformStatus status)
		{
			typeof(PCPlatform).GetField("_status", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(Platform.Current, status);
		}

		[Fact]
		public void Splash_plays_its_nodes_in_turn_then_loads_the_menu()
		{
			LoadSplash();

			// After 45 frames the first node is still showing and the second not yet; 60 more
			// frames carry the run past the first node's end.
			EngineHost.Frames(45);
			Assert.True(splash.nodes[0].gameObject.activeSelf);
			Assert.False(splash.nodes[1].gameObject.activeSelf);
			EngineHost.Frames(60);
			Assert.False(splash.nodes[0].gameObject.activeSelf);
			Assert.True(splash.nodes[1].gameObject.activeSelf);
			// RunUntil's result is asserted, so the menu must load within 120 frames.
			Assert.True(EngineHost.RunUntil(() => menu, 120));
			Assert.Equal("Menu", Application.loadedLevelName);
			AssertNoExceptions();
		}
	
		[Fact]
		public void A_platform_that_initializes_after_the_last_node_still_leads_to_the_menu()
		{
			LoadSplash();
			// The status is forced right after loading, before any frame runs.
			SetPlatformStatus(PlatformStatus.NotInitialized);
			EngineHost.Frames(300);
			// After 300 frames the last node is off but, with the platform not initialized, the
			// splash holds and the menu is not loaded.
			Assert.False(splash.nodes[1].gameObject.activeSelf);
			Assert.False(menu);
			SetPlatformStatus(PlatformStatus.Initalized);
			// Once the status becomes initialized the menu must follow within 5 frames.
			Assert.True(EngineHost.RunUntil(() => menu, 5));
			AssertNoExceptions();
		}

		[Fact]
		public void With_the_platform_not_available_the_splash_shows_the_error_and_a_key_quits()
		{
			LoadSplash();
			SetPlatformStatus(PlatformStatus.NotAvailable);
			EngineHost.Frames(200);
			Assert.True(splash.error.activeSelf);
			Assert.False(menu);
			Assert.False(EngineHost.QuitRequested);
			// The key is set and one frame runs; quit is requested in that frame, and not before,
			// while the error showed.
			Input.SetKey(KeyCode.Space, true);
			EngineHost.Frame();
			Assert.True(EngineHost.QuitRequested);
		}
	}
}
