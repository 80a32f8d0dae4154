// Unity engine stand-in: Input, whose state EngineHost's caller sets (mouse, keys, axes); it has no touches.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), heldLast = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> pressedSince = new HashSet<KeyCode>();
		static readonly bool[] buttons = new bool[3], buttonsLast = new bool[3], buttonsPressedSince = new bool[3];
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static bool frameKeyDown;

		public static Vector3 mousePosition;
		public static bool simulateMouseWithTouches = true;

		/// <summary>Host: puts the mouse at a screen position.</summary>
		public static void SetMousePosition(Vector3 position) { mousePosition = position; }
		/// <summary>Host: holds or releases a mouse button (0 left, 1 right, 2 middle).</summary>
		public static void SetMouseButton(int button, bool down) { buttons[button] = down; if (down) buttonsPressedSince[button] = true; }
		/// <summary>Host: holds or releases a key.</summary>
		public static void SetKey(KeyCode key, bool down) { if (down) { held.Add(key); pressedSince.Add(key); } else held.Remove(key); }
		/// <summary>Host: sets the value of a named axis.</summary>
		public static void SetAxis(string axis, float value) { axes[axis] = value; }

		static bool downFrame(KeyCode k) { return (held.Contains(k) || pressedSince.Contains(k)) && !heldLast.Contains(k); }

		public static bool GetKey(KeyCode key) { return held.Contains(key) || downFrame(key); }
		public static bool GetKeyDown(KeyCode key) { return downFrame(key); }
		public static bool GetKeyUp(KeyCode key) { return !held.Contains(key) && heldLast.Contains(key); }
		public static bool anyKeyDown { get { return frameKeyDown; } }
		public static bool GetMouseButton(int button) { return buttons[button] || GetMouseButtonDown(button); }
		public static bool GetMouseButtonDown(int button) { return (buttons[button] || buttonsPressedSince[button]) && !buttonsLast[button]; }
		public static bool GetMouseButtonUp(int button) { return !buttons[button] && buttonsLast[button]; }
		/// <summary>
		/// An axis that was never set gives 0 here, with no smoothing. Unity instead throws for an
		/// axis not set up in its input settings and smooths keyboard axes over time.
		/// </summary>
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
		/// <summary>
		/// This is always 0 here, and touches below is always empty, unlike Unity, which reports
		/// the device's current touches.
		/// </summary>
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }

		internal static void BeginFrame()
		{
			frameKeyDown = false;
			foreach (KeyCode k in held) if (!heldLast.Contains(k)) frameKeyDown = true;
			foreach (KeyCode k in pressedSince) if (!heldLast.Contains(k)) frameKeyDown = true;
			for (int i = 0; i < 3; i++) if (GetMouseButtonDown(i)) frameKeyDown = true;
		}

		internal static void EndFrame()
		{
			heldLast.Clear();
			foreach (KeyCode k in held) heldLast.Add(k);
			foreach (KeyCode k in pressedSince) heldLast.Add(k);
			pressedSince.Clear();
			for (int i = 0; i < 3; i++) { buttonsLast[i] = buttons[i] || buttonsPressedSince[i]; buttonsPressedSince[i] = false; }
		}

		internal static void ResetInput()
		{
			held.Clear(); heldLast.Clear(); pressedSince.Clear(); axes.Clear();
			for (int i = 0; i < 3; i++) buttons[i] = buttonsLast[i] = buttonsPressedSince[i] = false;
			mousePosition = Vector3.zero;
			frameKeyDown = false;
		}
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Escape = 27, Space = 32,
		Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56,
		LeftBracket = 91, RightBracket = 93,
		J = 106, K = 107, L = 108, O = 111, P = 112, S = 115,
		PageDown = 281, F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286,
		CapsLock = 301, LeftShift = 304, LeftAlt = 308
	}
}
