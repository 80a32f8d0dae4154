// Unity engine stand-in: Debug (kept in EngineHost.Log), Screen, Cursor, QualitySettings, SystemInfo.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static void Write(string kind, object message)
		{
			string line = kind + (message == null ? "Null" : message.ToString());
			EngineHost.Log.Add(line);
		}

		public static void Log(object message) { Write("", message); }
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogError(object message, Object context) { Write("Error: ", message); }
		public static void LogException(Exception exception) { EngineHost.Exceptions.Add(exception); Write("Exception: ", exception); }
		public static void LogException(Exception exception, Object context) { LogException(exception); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void Break() { }
		public static void DebugBreak() { }
	}

	public static class Screen
	{
		/// <summary>
		/// Writable fields fixed at 1024 by 768; Unity's width and height are read-only properties
		/// that give the real screen size.
		/// </summary>
		public static int width = 1024;
		public static int height = 768;
		public static bool showCursor = true;
	}

	public static class Cursor
	{
		public static Texture2D texture { get; private set; }
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { Cursor.texture = texture; }
	}

	public enum CursorMode { Auto = 0, ForceSoftware = 1 }

	public static class QualitySettings
	{
		static int level = 3;
		/// <summary>
		/// A fixed list of six names; Unity reads them from the project's quality settings.
		/// </summary>
		public static string[] names { get { return new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; } }
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = Mathf.Clamp(index, 0, names.Length - 1); }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { SetQualityLevel(index); }
		internal static void Reset() { level = 3; }
	}

	public static class SystemInfo
	{
		/// <summary>
		/// Fixed values; Unity reports the graphics hardware of the running device.
		/// </summary>
		public static int graphicsMemorySize = 512;
		public static int graphicsShaderLevel = 30;
	}
}
