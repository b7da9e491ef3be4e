// Stand-in for the Unity engine: input, a device. The host sets what is held; the scripts read it
// with the edges of each frame.
using System.Collections.Generic;

namespace UnityEngine {

	public enum KeyCode {
		None, Backspace, Tab, Return, Escape, Space,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift,
		Slash, Backslash, Period, Comma, Minus, Equals, LeftBracket, RightBracket, BackQuote,
		Mouse0, Mouse1, Mouse2
	}

	public static class Input {
		static HashSet<string> held = new HashSet<string>(), now = new HashSet<string>(), before = new HashSet<string>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static string typed = "";

		// The virtual buttons of the input settings that a mouse button also drives.
		static readonly string[] mouseButtons = { "Left Skate", "Right Skate" };

		public static Vector3 mousePosition;
		public static string inputString { get; private set; }

		// --- what the host sets ---
		// A key (by KeyCode name), a virtual button (by its name) or a mouse button ("mouse0"): held or not.
		public static void SetHeld (string name, bool down) {
			if (down) held.Add(Canonical(name)); else held.Remove(Canonical(name));
		}
		public static void SetAxis (string name, float value) { axes[name] = value; }
		// Whether the last frame saw it held.
		public static bool HeldLastFrame (string name) { return now.Contains(Canonical(name)); }
		// Text typed since the last frame, given to inputString on the next one.
		public static void Type (string text) { typed += text; }

		static string Canonical (string name) {
			string lower = name.ToLowerInvariant();
			if (lower == "mouse0" || lower == "mouse1" || lower == "mouse2") return "Mouse" + lower.Substring(5);
			return name;
		}

		internal static void NextFrame () {
			HashSet<string> swap = before;
			before = now;
			now = swap;
			now.Clear();
			now.UnionWith(held);
			for (int i = 0; i < mouseButtons.Length; i++) if (held.Contains("Mouse" + i)) now.Add(mouseButtons[i]);
			inputString = typed;
			typed = "";
		}

		internal static void Reset () {
			held.Clear(); now.Clear(); before.Clear(); axes.Clear();
			typed = ""; inputString = ""; mousePosition = Vector3.zero;
		}

		public static bool GetKey (KeyCode key) { return now.Contains(key.ToString()); }
		public static bool GetKeyDown (KeyCode key) { return now.Contains(key.ToString()) && !before.Contains(key.ToString()); }
		public static bool GetKeyUp (KeyCode key) { return !now.Contains(key.ToString()) && before.Contains(key.ToString()); }
		public static bool GetButton (string name) { return now.Contains(name); }
		public static bool GetButtonDown (string name) { return now.Contains(name) && !before.Contains(name); }
		public static bool GetMouseButtonUp (int button) { return !now.Contains("Mouse" + button) && before.Contains("Mouse" + button); }
		public static float GetAxis (string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
		public static float GetAxisRaw (string name) { return GetAxis(name); }
	}
}
