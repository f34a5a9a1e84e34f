// Stand-in for Unity's Input and KeyCode: key, mouse button and axis state that the host sets, with Down/Up edges per frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Percent = 37, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41,
		Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
		LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		LeftCurlyBracket = 123, Pipe = 124, RightCurlyBracket = 125, Tilde = 126, Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269, KeypadPlus = 270, KeypadEnter = 271, KeypadEquals = 272,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
		Numlock = 300, CapsLock = 301, ScrollLock = 302, RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306,
		RightAlt = 307, LeftAlt = 308, RightCommand = 309, RightApple = 309, LeftCommand = 310, LeftApple = 310, LeftWindows = 311, RightWindows = 312,
		AltGr = 313, Help = 315, Print = 316, SysReq = 317, Break = 318, Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
		JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13, JoystickButton14, JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19,
		Joystick1Button0 = 350, Joystick1Button1, Joystick1Button2, Joystick1Button3, Joystick1Button4, Joystick1Button5, Joystick1Button6, Joystick1Button7, Joystick1Button8, Joystick1Button9,
		Joystick1Button10, Joystick1Button11, Joystick1Button12, Joystick1Button13, Joystick1Button14, Joystick1Button15, Joystick1Button16, Joystick1Button17, Joystick1Button18, Joystick1Button19,
		Joystick2Button0 = 370, Joystick2Button1, Joystick2Button2, Joystick2Button3, Joystick2Button4, Joystick2Button5, Joystick2Button6, Joystick2Button7, Joystick2Button8, Joystick2Button9,
		Joystick2Button10, Joystick2Button11, Joystick2Button12, Joystick2Button13, Joystick2Button14, Joystick2Button15, Joystick2Button16, Joystick2Button17, Joystick2Button18, Joystick2Button19,
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		// host side
		public static void SetKey(KeyCode key, bool isHeld)
		{
			if (isHeld && held.Add(key)) pressed.Add(key);
			else if (!isHeld && held.Remove(key)) released.Add(key);
		}
		public static void SetAxis(string axis, float value) { axes[axis] = value; }
		public static Vector3 mousePosition { get; set; }
		internal static void BeginFrame()
		{
			down = new HashSet<KeyCode>(pressed); up = new HashSet<KeyCode>(released);
			pressed.Clear(); released.Clear();
			inputString = "";
			bool shift = held.Contains(KeyCode.LeftShift) || held.Contains(KeyCode.RightShift);
			foreach (KeyCode k in down)
			{
				if (k >= KeyCode.A && k <= KeyCode.Z) inputString += shift ? char.ToUpperInvariant((char)k) : (char)k;
				else if (k >= KeyCode.Space && k <= KeyCode.BackQuote) inputString += (char)k;
				else if (k >= KeyCode.Keypad0 && k <= KeyCode.Keypad9) inputString += (char)('0' + (k - KeyCode.Keypad0));
				else if (k == KeyCode.Backspace) inputString += "\b";
				else if (k == KeyCode.Return || k == KeyCode.KeypadEnter) inputString += "\n";
			}
		}
		internal static void Reset() { held.Clear(); pressed.Clear(); released.Clear(); down.Clear(); up.Clear(); axes.Clear(); mousePosition = Vector3.zero; inputString = ""; }

		// script side
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetKey(string name) { return held.Contains(KeyFromName(name)); }
		public static bool GetKeyDown(string name) { return down.Contains(KeyFromName(name)); }
		public static bool GetKeyUp(string name) { return up.Contains(KeyFromName(name)); }
		public static bool GetMouseButton(int b) { return GetKey(KeyCode.Mouse0 + b); }
		public static bool GetMouseButtonDown(int b) { return GetKeyDown(KeyCode.Mouse0 + b); }
		public static bool GetMouseButtonUp(int b) { return GetKeyUp(KeyCode.Mouse0 + b); }
		public static bool anyKey { get { return held.Count > 0; } }
		public static bool anyKeyDown { get { return down.Count > 0; } }
		public static string inputString { get; private set; } = "";
		public static Vector2 mouseScrollDelta { get { return new Vector2(0f, GetAxisRaw("Mouse ScrollWheel")); } }
		public static string[] GetJoystickNames() { return new string[0]; }

		// the default input manager's axes and buttons; a value set by the host wins
		public static float GetAxis(string name) { return GetAxisRaw(name); }
		public static float GetAxisRaw(string name)
		{
			float v;
			if (axes.TryGetValue(name, out v)) return v;
			if (name == "Horizontal") return Pair(KeyCode.LeftArrow, KeyCode.RightArrow) + Pair(KeyCode.A, KeyCode.D);
			if (name == "Vertical") return Pair(KeyCode.DownArrow, KeyCode.UpArrow) + Pair(KeyCode.S, KeyCode.W);
			return GetButton(name) ? 1f : 0f;
		}
		static float Pair(KeyCode neg, KeyCode pos) { return (GetKey(pos) ? 1f : 0f) - (GetKey(neg) ? 1f : 0f); }
		static KeyCode[] ButtonKeys(string name)
		{
			switch (name)
			{
				case "Fire1": return new[] { KeyCode.LeftControl, KeyCode.Mouse0, KeyCode.JoystickButton0 };
				case "Fire2": return new[] { KeyCode.LeftAlt, KeyCode.Mouse1, KeyCode.JoystickButton1 };
				case "Fire3": return new[] { KeyCode.LeftShift, KeyCode.Mouse2, KeyCode.JoystickButton2 };
				case "Jump": return new[] { KeyCode.Space, KeyCode.JoystickButton3 };
				case "Submit": return new[] { KeyCode.Return, KeyCode.KeypadEnter, KeyCode.JoystickButton0 };
				case "Cancel": return new[] { KeyCode.Escape, KeyCode.JoystickButton1 };
				default: return new KeyCode[0];
			}
		}
		public static bool GetButton(string name) { foreach (KeyCode k in ButtonKeys(name)) if (GetKey(k)) return true; float v; return axes.TryGetValue(name, out v) && v != 0f; }
		public static bool GetButtonDown(string name) { foreach (KeyCode k in ButtonKeys(name)) if (GetKeyDown(k)) return true; return false; }
		public static bool GetButtonUp(string name) { foreach (KeyCode k in ButtonKeys(name)) if (GetKeyUp(k)) return true; return false; }

		// Unity's key names: "a", "1", "[1]", "left shift", "up", "f1", "mouse 0", "joystick button 0", "joystick 1 button 0" ...
		public static KeyCode KeyFromName(string name)
		{
			if (string.IsNullOrEmpty(name)) return KeyCode.None;
			string n = name.Trim().ToLowerInvariant();
			if (n.Length == 1 && n[0] >= ' ' && n[0] < 127 && !(n[0] >= 'A' && n[0] <= 'Z')) return (KeyCode)n[0];
			if (n.Length == 3 && n[0] == '[' && n[2] == ']' && char.IsDigit(n[1])) return KeyCode.Keypad0 + (n[1] - '0');
			switch (n)
			{
				case "backspace": return KeyCode.Backspace; case "tab": return KeyCode.Tab; case "return": return KeyCode.Return; case "enter": return KeyCode.KeypadEnter;
				case "escape": return KeyCode.Escape; case "space": return KeyCode.Space; case "delete": return KeyCode.Delete; case "insert": return KeyCode.Insert;
				case "home": return KeyCode.Home; case "end": return KeyCode.End; case "page up": return KeyCode.PageUp; case "page down": return KeyCode.PageDown;
				case "up": return KeyCode.UpArrow; case "down": return KeyCode.DownArrow; case "left": return KeyCode.LeftArrow; case "right": return KeyCode.RightArrow;
				case "left shift": return KeyCode.LeftShift; case "right shift": return KeyCode.RightShift; case "left ctrl": return KeyCode.LeftControl; case "right ctrl": return KeyCode.RightControl;
				case "left alt": return KeyCode.LeftAlt; case "right alt": return KeyCode.RightAlt; case "[.]": return KeyCode.KeypadPeriod; case "[/]": return KeyCode.KeypadDivide;
				case "[*]": return KeyCode.KeypadMultiply; case "[-]": return KeyCode.KeypadMinus; case "[+]": return KeyCode.KeypadPlus; case "equals": return KeyCode.KeypadEquals;
			}
			if (n.Length >= 2 && n[0] == 'f' && int.TryParse(n.Substring(1), out int f) && f >= 1 && f <= 15) return KeyCode.F1 + (f - 1);
			if (n.StartsWith("mouse ") && int.TryParse(n.Substring(6), out int m) && m >= 0 && m <= 6) return KeyCode.Mouse0 + m;
			if (n.StartsWith("joystick button ") && int.TryParse(n.Substring(16), out int jb) && jb >= 0 && jb < 20) return KeyCode.JoystickButton0 + jb;
			if (n.StartsWith("joystick ") && n.Length > 10)
			{
				string[] p = n.Split(' ');
				if (p.Length == 4 && p[2] == "button" && int.TryParse(p[1], out int j) && int.TryParse(p[3], out int b) && j >= 1 && j <= 2 && b >= 0 && b < 20) return KeyCode.Joystick1Button0 + (j - 1) * 20 + b;
			}
			KeyCode k;
			if (System.Enum.TryParse(name, true, out k)) return k;
			throw new System.ArgumentException("Input Key named: " + name + " is unknown");
		}
	}
}
