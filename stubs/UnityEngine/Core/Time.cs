// Unity engine stand-in: Time, advanced by EngineHost.Frame.
namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1f;

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		/// <summary>
		/// Returns the raw deltaTime, unlike Unity, which smooths it over recent frames.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
		public static int frameCount { get; private set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale { get { return scale; } set { scale = value; } }

		static float levelLoadTime;

		internal static void Advance(float realDelta)
		{
			deltaTime = realDelta * scale;
			time += deltaTime;
			realtimeSinceStartup += realDelta;
			frameCount++;
		}

		internal static void LevelLoaded() { levelLoadTime = time; }

		internal static void ResetTime()
		{
			time = deltaTime = realtimeSinceStartup = levelLoadTime = 0f;
			frameCount = 0;
			scale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}
}
