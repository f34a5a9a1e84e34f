// Stand-in for cInput, the key-binding manager (a small working replacement): actions bound to two inputs, axes over
// actions, rebinding by the next key pressed, defaults and PlayerPrefs persistence. Joystick inputs never read as pressed.
using System;
using System.Collections.Generic;
using UnityEngine;

public class cInput : MonoBehaviour
{
	class Axis { public string neg, pos; public float sens, grav, value; }

	static readonly Dictionary<string, string[]> _keys = new Dictionary<string, string[]>(), _defaults = new Dictionary<string, string[]>();
	static readonly Dictionary<string, Axis> _axes = new Dictionary<string, Axis>();
	static cInput _instance;
	static string _listenName;
	static int _listenSlot;
	static bool _listenArmed;

	public static event Action OnKeyChanged;

	// Creates the hidden "cInput" object whose Update smooths the axes and listens for a rebinding (as cInput does).
	public static void Init()
	{
		if (_instance != null) return;
		GameObject go = new GameObject("cInput");
		DontDestroyOnLoad(go);
		_instance = go.AddComponent<cInput>();
		_listenName = null;
		foreach (Axis a in _axes.Values) a.value = 0f;
	}

	// Declares an action's default inputs; a binding saved in PlayerPrefs wins.
	public static void SetKey(string name, string primary, string secondary = "")
	{
		Init();
		_defaults[name] = new[] { primary ?? "", secondary ?? "" };
		string saved = PlayerPrefs.HasKey("cInput_" + name) ? PlayerPrefs.GetString("cInput_" + name) : null;
		_keys[name] = saved != null && saved.Contains("\t") ? saved.Split('\t') : (string[])_defaults[name].Clone();
	}

	public static void SetAxis(string name, string negative, string positive, float sensitivity = 3f, float gravity = 3f)
	{
		Init();
		_axes[name] = new Axis { neg = negative, pos = positive, sens = sensitivity, grav = gravity };
	}

	public static void SetAxis(string name, string positive, float sensitivity = 3f, float gravity = 3f) { SetAxis(name, null, positive, sensitivity, gravity); }

	public static bool GetKeyDown(string name) { return Read(name, 1); }
	public static bool GetButton(string name) { return Read(name, 0); }
	public static bool GetButtonDown(string name) { return Read(name, 1); }

	public static float GetAxis(string name)
	{
		Axis a;
		return _axes.TryGetValue(name, out a) ? a.value : 0f;
	}

	// The name bound to an action's input 1 (primary) or 2 (secondary); "None" when nothing is bound.
	public static string GetText(string name, int input = 1)
	{
		string[] k;
		if (!_keys.TryGetValue(name, out k) || input < 1 || input > 2) return "";
		return k[input - 1] == "" ? "None" : k[input - 1];
	}

	// Binds the next key or mouse button pressed to the action's input 1 or 2, then raises OnKeyChanged.
	public static void ChangeKey(string name, int input = 1)
	{
		if (!_keys.ContainsKey(name)) return;
		Init();
		_listenName = name;
		_listenSlot = Mathf.Clamp(input, 1, 2) - 1;
		_listenArmed = false;
	}

	public static void ResetInputs()
	{
		foreach (KeyValuePair<string, string[]> d in _defaults)
		{
			_keys[d.Key] = (string[])d.Value.Clone();
			PlayerPrefs.DeleteKey("cInput_" + d.Key);
		}
		_listenName = null;
		Raise();
	}

	// Handlers of objects destroyed without OnDisable (a host reset) are dropped.
	static void Raise()
	{
		if (OnKeyChanged == null) return;
		foreach (Action a in OnKeyChanged.GetInvocationList())
			if (a.Target is UnityEngine.Object && (UnityEngine.Object)a.Target == null) OnKeyChanged -= a; else a();
	}

	static bool Read(string name, int mode)
	{
		string[] k;
		if (!_keys.TryGetValue(name, out k)) return false;
		return Pressed(k[0], mode) || Pressed(k[1], mode);
	}

	// mode 0 held, 1 went down this frame.
	static bool Pressed(string input, int mode)
	{
		KeyCode code;
		if (!ToKeyCode(input, out code)) return false;
		return mode == 0 ? Input.GetKey(code) : Input.GetKeyDown(code);	// mouse buttons are KeyCodes there too
	}

	// Key names are KeyCode names ("A", "Space", "Mouse0", "F11"); a single digit means the Alpha key. Joystick names read as unbound.
	static bool ToKeyCode(string input, out KeyCode code)
	{
		code = KeyCode.None;
		if (string.IsNullOrEmpty(input) || input.StartsWith("Joy")) return false;
		if (input.Length == 1 && char.IsDigit(input[0])) input = "Alpha" + input;
		return !char.IsDigit(input[0]) && Enum.TryParse(input, out code) && code != KeyCode.None;
	}

	static float Target(Axis a)
	{
		return (a.pos != null && Read(a.pos, 0) ? 1f : 0f) - (a.neg != null && Read(a.neg, 0) ? 1f : 0f);
	}

	void Update()
	{
		if (_instance != this) return;
		foreach (Axis a in _axes.Values)
		{
			float t = Target(a);
			a.value = Mathf.MoveTowards(a.value, t, (t != 0f ? a.sens : a.grav) * Time.deltaTime);
		}
		if (_listenName == null) return;
		if (!_listenArmed) { _listenArmed = true; return; }	// keys count from the frame after ChangeKey
		foreach (KeyCode code in Enum.GetValues(typeof(KeyCode)))
		{
			string n = code.ToString();
			if (code == KeyCode.None || n.StartsWith("Joy") || !Input.GetKeyDown(code)) continue;
			foreach (string[] other in _keys.Values)
				for (int i = 0; i < 2; i++) { KeyCode c; if (ToKeyCode(other[i], out c) && c == code) other[i] = ""; }	// no duplicates, as cInput's default
			string name = _listenName;
			_keys[name][_listenSlot] = n;
			_listenName = null;
			foreach (KeyValuePair<string, string[]> k in _keys) PlayerPrefs.SetString("cInput_" + k.Key, k.Value[0] + "\t" + k.Value[1]);
			Raise();
			return;
		}
	}
}
