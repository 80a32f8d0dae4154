// Unity engine stand-in: Application. Levels come from EngineHost.RegisterLevel; Quit and OpenURL are recorded.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get; private set; }
		public static bool isLoadingLevel { get { return EngineHost.loadingLevel; } }
		/// <summary>
		/// Fixed true; the Unity editor gives false outside play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		/// <summary>
		/// Writable and English by default; Unity's is read-only and follows the operating system's
		/// language.
		/// </summary>
		public static SystemLanguage systemLanguage = SystemLanguage.English;

		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(EngineHost.PersistentDataPath);
				return EngineHost.PersistentDataPath;
			}
		}

		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }

		public static void LoadLevel(string name) { EngineHost.RequestLevel(name); }
		/// <summary>
		/// The index counts registered levels in registration order, not Unity's build settings
		/// order.
		/// </summary>
		public static void LoadLevel(int index) { LoadLevel(EngineHost.LevelName(index)); }
		public static AsyncOperation LoadLevelAsync(string name) { return EngineHost.RequestLevel(name); }
		public static AsyncOperation LoadLevelAsync(int index) { return LoadLevelAsync(EngineHost.LevelName(index)); }
		public static bool CanStreamedLevelBeLoaded(string name) { return EngineHost.HasLevel(name); }
		public static bool CanStreamedLevelBeLoaded(int index) { return EngineHost.LevelName(index) != null; }

		public static void Quit() { EngineHost.QuitRequested = true; }
		public static void OpenURL(string url) { EngineHost.OpenedUrls.Add(url); }

		internal static void SetLoadedLevel(string name) { loadedLevelName = name; }

		internal static void ResetApplication()
		{
			loadedLevelName = null;
			systemLanguage = SystemLanguage.English;
		}
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, Unknown = 40
	}
}
