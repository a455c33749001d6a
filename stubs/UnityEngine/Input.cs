// Stand-in for Unity 4's UnityEngine (engine not available here): Input, KeyCode and touches, fed by the host (Host.Press, SetAxis...).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Delete,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadEnter,
		UpArrow, DownArrow, RightArrow, LeftArrow,
		F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Mouse0, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
	}

	public enum TouchPhase { Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		// Held state plus the Down edges of the current frame. The host's presses wait in the
		// pending set until the next frame begins, so a Down edge lasts exactly one frame.
		internal class Edges<T>
		{
			readonly HashSet<T> held = new HashSet<T>(), down = new HashSet<T>(), nextDown = new HashSet<T>();

			public void Set(T k, bool on)
			{
				if (on && held.Add(k)) nextDown.Add(k);
				else if (!on) held.Remove(k);
			}
			public void Begin() { down.UnionWith(nextDown); nextDown.Clear(); }
			public void End() { down.Clear(); }
			public void Clear() { held.Clear(); End(); nextDown.Clear(); }
			// A key pressed and released between two frames still counts as held for the frame it went down.
			public bool Held(T k) { return held.Contains(k) || down.Contains(k); }
			public bool Down(T k) { return down.Contains(k); }
		}

		internal static readonly Edges<KeyCode> keys = new Edges<KeyCode>();
		internal static readonly Edges<string> buttons = new Edges<string>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get { return Vector3.zero; } }
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { throw new IndexOutOfRangeException("Index out of bounds."); }

		internal static void BeginFrame() { keys.Begin(); buttons.Begin(); }
		internal static void EndFrame() { keys.End(); buttons.End(); }
		internal static void Reset() { keys.Clear(); buttons.Clear(); axes.Clear(); mousePosition = Vector3.zero; }

		public static bool GetKey(KeyCode key) { return keys.Held(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Down(key); }
		// "enter" is the keypad Enter in Unity; here the Return key answers to it too.
		public static bool GetKey(string name) { KeyCode k = Key(name); return keys.Held(k) || k == KeyCode.KeypadEnter && keys.Held(KeyCode.Return); }
		public static bool GetKeyDown(string name) { KeyCode k = Key(name); return keys.Down(k) || k == KeyCode.KeypadEnter && keys.Down(KeyCode.Return); }

		public static bool GetMouseButton(int button) { return keys.Held(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return keys.Down(KeyCode.Mouse0 + button); }

		public static bool GetButton(string name) { return buttons.Held(name); }
		public static bool GetButtonDown(string name) { return buttons.Down(name); }

		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }

		// Unity's key names: "a", "1", "[1]" (keypad), "up", "f1", "left shift", "return", "enter"...
		internal static KeyCode Key(string name)
		{
			string n = name.ToLowerInvariant();
			if (n.Length == 1 && n[0] >= 'a' && n[0] <= 'z') return KeyCode.A + (n[0] - 'a');
			if (n.Length == 1 && n[0] >= '0' && n[0] <= '9') return KeyCode.Alpha0 + (n[0] - '0');
			if (n.Length == 3 && n[0] == '[' && n[2] == ']' && n[1] >= '0' && n[1] <= '9') return KeyCode.Keypad0 + (n[1] - '0');
			int f;
			if (n.Length > 1 && n[0] == 'f' && int.TryParse(n.Substring(1), out f) && f >= 1 && f <= 12) return KeyCode.F1 + (f - 1);
			switch (n)
			{
				case "backspace": return KeyCode.Backspace;
				case "tab": return KeyCode.Tab;
				case "return": return KeyCode.Return;
				case "enter": return KeyCode.KeypadEnter;
				case "escape": return KeyCode.Escape;
				case "space": return KeyCode.Space;
				case "delete": return KeyCode.Delete;
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "right": return KeyCode.RightArrow;
				case "left": return KeyCode.LeftArrow;
				case "right shift": return KeyCode.RightShift;
				case "left shift": return KeyCode.LeftShift;
				case "right ctrl": return KeyCode.RightControl;
				case "left ctrl": return KeyCode.LeftControl;
				case "right alt": return KeyCode.RightAlt;
				case "left alt": return KeyCode.LeftAlt;
			}
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}
	}
}
