// Plain stand-in for the Unity engine: Input (state set by the start or a test; presses last one frame).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Delete,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow,
		F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Mouse0, Mouse1, Mouse2
	}

	public static class Input
	{
		public static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
		public static readonly HashSet<KeyCode> pressedKeys = new HashSet<KeyCode>();
		public static readonly bool[] mouseHeld = new bool[3], mousePressed = new bool[3], mouseReleased = new bool[3];
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;
		public static Vector2 mouseScrollDelta;
		public static string inputString = "";

		public static bool GetKey(KeyCode key) { return heldKeys.Contains(key) || pressedKeys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return pressedKeys.Contains(key); }
		public static bool GetMouseButton(int button) { return mouseHeld[button] || mousePressed[button]; }
		public static bool GetMouseButtonDown(int button) { return mousePressed[button]; }
		public static bool GetMouseButtonUp(int button) { return mouseReleased[button]; }
		public static bool anyKeyDown { get { return pressedKeys.Count > 0 || mousePressed[0] || mousePressed[1] || mousePressed[2]; } }
		/// <summary>
		/// An axis that was never set gives 0 here and the value is returned as set, with no
		/// smoothing; Unity throws for an axis not set up in its Input Manager.
		/// </summary>
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }

		internal static void EndFrame()
		{
			inputString = "";
			pressedKeys.Clear();
			for (int i = 0; i < 3; i++) mousePressed[i] = mouseReleased[i] = false;
		}
	}
}
