// The Unity player's part: starts the engine stand-in on a data folder, loads the first scene and runs typed commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Host {
	static readonly Assembly[] _assemblies = { typeof(menuManageMain).Assembly, typeof(config).Assembly, typeof(UILabel).Assembly, typeof(GameObject).Assembly };
	StringBuilder _out = new StringBuilder();
	int _logSeen;
	public bool Quit;

	// the game's static fields (config, playerParameter, commonVariables, ...) as a new process has them: plain values read from a
	// second load of the game's assemblies; other objects start null or are made by the game
	static List<KeyValuePair<FieldInfo, object>> _statics;
	class Fresh : AssemblyLoadContext {
		public Fresh() : base(true) { }
		protected override Assembly Load(AssemblyName n) { return n.Name.StartsWith("Assembly-CSharp") ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, n.Name + ".dll")) : null; }
	}
	public static void FreshStatics() {
		if (_statics == null) {
			var fresh = new Fresh();
			_statics = new List<KeyValuePair<FieldInfo, object>>();
			foreach (Assembly a in _assemblies.Take(2)) {
				Assembly fa = fresh.LoadFromAssemblyName(a.GetName());
				foreach (System.Type t in a.GetTypes().Where(t => !t.ContainsGenericParameters))
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (f.IsLiteral || f.IsInitOnly) continue;
						object v = fa.GetType(t.FullName).GetField(f.Name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null);
						System.Type vt = v is Array arr ? arr.GetType().GetElementType() : v?.GetType();
						if (v == null || vt.Assembly == typeof(object).Assembly && (vt.IsPrimitive || vt == typeof(string)) || vt.IsValueType && !vt.Assembly.GetName().Name.StartsWith("Assembly-CSharp"))
							_statics.Add(new KeyValuePair<FieldInfo, object>(f, v));
					}
			}
		}
		foreach (var kv in _statics) kv.Key.SetValue(null, kv.Value is Array a ? a.Clone() : kv.Value);
	}

	// a fresh run on dataDir (persistentDataPath and PlayerPrefs): a new world, the game's statics as a new process has them, then the first scene
	public void Start(string dataDir) {
		Directory.CreateDirectory(dataDir);
		FreshStatics();
		PhotonNetwork.Disconnect();	// a new process starts disconnected; the server's rooms stay
		EngineHost.SceneBuilder = Scenes.Build;
		EngineHost.ResourceLoader = Prefabs.Load;
		EngineHost.RaycastProvider = null;
		EngineHost.Reset(Path.GetFullPath(dataDir));
		_logSeen = 0;
		Quit = false;
		SceneManager.LoadScene("boot");
		EngineHost.Frame();
	}

	// runs one command; returns what it prints
	public string Run(string line) {
		_out.Clear();
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#")) return "";
		int sp = line.IndexOf(' ');
		string cmd = sp < 0 ? line : line.Substring(0, sp), rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
		try {
			switch (cmd) {
			case "click": case "hover": Call(rest, cmd == "click"); EngineHost.Frame(); break;
			case "type": TypeInto(rest); break;
			case "press": Input.SetKey(Key(rest), true); EngineHost.Frame(); Input.SetKey(Key(rest), false); break;
			case "hold": Input.SetKey(Key(rest), true); break;
			case "release": Input.SetKey(Key(rest), false); break;
			case "wait": EngineHost.RunSeconds(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture)); break;
			case "frames": for (int i = int.Parse(rest); i > 0 && !EngineHost.QuitRequested; i--) EngineHost.Frame(); break;
			case "ray": Ray(rest); break;
			case "trigger": Trigger(rest.Split(' ')); break;
			case "show": Show(); break;
			case "log": Log(); break;
			case "scene": Print("scenes: " + string.Join(", ", LoadedScenes()) + " (active: " + SceneManager.GetActiveScene().name + ")"); break;
			case "quit": Quit = true; break;
			default: Print("unknown command: " + cmd); break;
			}
		} catch (Exception e) {
			Print("error: " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).Message);
		}
		if (EngineHost.QuitRequested && !Quit) { Quit = true; Print("application quit"); }
		return _out.ToString();
	}

	void Print(string s) { _out.Append(s).Append('\n'); }

	static KeyCode Key(string s) { return (KeyCode)Enum.Parse(typeof(KeyCode), s, true); }

	static System.Type FindType(string name) {
		foreach (Assembly a in _assemblies) { System.Type t = a.GetType(name); if (t != null) return t; }
		throw new Exception("no type " + name);
	}

	// "[object/]Type.member": the first active component of that type (on the named object)
	static Component Target(string spec, out string member) {
		int slash = spec.LastIndexOf('/'), dot = spec.IndexOf('.', slash + 1);
		if (dot < 0) throw new Exception("expected Type.member: " + spec);
		string obj = slash < 0 ? null : spec.Substring(0, slash);
		System.Type t = FindType(spec.Substring(slash + 1, dot - slash - 1));
		member = spec.Substring(dot + 1);
		foreach (GameObject go in EngineHost.AllObjects())
			if (go != null && go.activeInHierarchy && (obj == null || go.name == obj))
				foreach (Component c in go.GetComponents(t)) if (c != null) return c;
		throw new Exception("no active " + spec.Substring(0, dot));
	}

	// calls a method as an NGUI event does; one argument may follow
	static void Call(string rest, bool click) {
		string[] p = rest.Split(new[] { ' ' }, 2);
		string name;
		Component c = Target(p[0], out name);
		GameObject[] buttons = EngineHost.AllObjects().Where(go => click && go.name == c.GetType().Name + "." + name && go.GetComponent<UIButton>() != null).ToArray();
		if (buttons.Length > 0 && !buttons.Any(go => go.activeInHierarchy)) throw new Exception("button " + buttons[0].name + " is hidden");
		foreach (GameObject go in buttons)
			if (go.activeInHierarchy && !go.GetComponent<UIButton>().isEnabled) throw new Exception("button " + go.name + " is disabled");
		int n = p.Length > 1 ? 1 : 0;
		MethodInfo m = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
			.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == n);
		if (m == null) throw new Exception("no method " + name + " with " + n + " argument(s) on " + c.GetType().Name);
		object[] args = n == 0 ? null : new[] { Arg(p[1], m.GetParameters()[0].ParameterType) };
		object r = m.Invoke(c, args);
		if (r is System.Collections.IEnumerator co) ((MonoBehaviour)c).StartCoroutine(co);
	}

	static object Arg(string s, System.Type t) {
		if (t == typeof(string)) return s;
		if (t.IsEnum) return Enum.Parse(t, s, true);
		if (t == typeof(GameObject)) return GameObject.Find(s);
		return Convert.ChangeType(s, t, System.Globalization.CultureInfo.InvariantCulture);
	}

	// "Type.field text": what is typed into a UIInput (or a label or string field); "Type.property value" (a slider's value) is dragged to
	static void TypeInto(string rest) {
		string[] p = rest.Split(new[] { ' ' }, 2);
		string name, text = p.Length > 1 ? p[1] : "";
		Component c = Target(p[0], out name);
		FieldInfo f = c.GetType().GetField(name);
		PropertyInfo pr = f == null ? c.GetType().GetProperty(name) ?? throw new Exception("no field " + name) : null;
		if (pr != null) { pr.SetValue(c, Arg(text, pr.PropertyType)); return; }
		object v = f.GetValue(c);
		if (v is UIInput i) i.value = text;
		else if (v is UILabel l) l.text = text;
		else f.SetValue(c, text);
	}

	static void Ray(string name) {
		if (name == "none") { EngineHost.RaycastProvider = null; return; }
		GameObject go = GameObject.Find(name) ?? throw new Exception("no active object " + name);
		EngineHost.RaycastProvider = (ray, dist, mask) => {	// as physics: an inactive object or one of a layer outside the mask is missed
			if (go == null || !go.activeInHierarchy || (mask & 1 << go.layer) == 0) return null;
			Collider col = go.GetComponent<Collider>();
			return new RaycastHit { point = go.transform.position, distance = Vector3.Distance(ray.origin, go.transform.position), collider = col };
		};
	}

	// OnTriggerEnter(B's collider) on A's scripts ("exit" after them: OnTriggerExit)
	static void Trigger(string[] p) {
		GameObject a = GameObject.Find(p[0]) ?? throw new Exception("no active object " + p[0]);
		GameObject b = GameObject.Find(p[1]) ?? throw new Exception("no active object " + p[1]);
		Collider col = b.GetComponent<Collider>() ?? throw new Exception(p[1] + " has no collider");
		a.SendMessage(p.Length > 2 && p[2] == "exit" ? "OnTriggerExit" : "OnTriggerEnter", col, SendMessageOptions.DontRequireReceiver);	// as physics does: disabled scripts too
	}

	// the active objects' label and text-mesh texts, panels, enabled buttons and played tweens; the pad's last vibration
	void Show() {
		Print("scenes: " + string.Join(", ", LoadedScenes()));
		var buttons = new Dictionary<string, List<string>>();
		foreach (GameObject go in EngineHost.AllObjects()) {
			if (go == null || !go.activeInHierarchy) continue;
			foreach (Component c in go.GetComponents<Component>()) {
				if (c is UILabel l && l.enabled && l.text.Length > 0) Print("label " + go.name + ": " + l.text.Replace("\n", "\\n"));
				else if (c is TextMesh tm && tm.text.Length > 0) Print("text " + go.name + ": " + tm.text.Replace("\n", "\\n"));
				else if (c is UIPanel p && p.enabled) Print("panel " + go.name);
				else if (c is UITweener tw && tw.tweenFactor > 0) Print("tween " + go.name + " " + tw.tweenFactor.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
				else if (c is UIButton b && b.enabled && b.isEnabled) {
					int dot = go.name.IndexOf('.');
					string key = dot < 0 ? "" : go.name.Substring(0, dot);
					if (!buttons.ContainsKey(key)) buttons[key] = new List<string>();
					buttons[key].Add(go.name.Substring(dot + 1));
				}
			}
		}
		foreach (var kv in buttons) Print("buttons" + (kv.Key.Length > 0 ? " " + kv.Key : "") + ": " + string.Join(" ", kv.Value));
		if (XInputDotNetPure.GamePad.LeftMotor + XInputDotNetPure.GamePad.RightMotor > 0f)
			Print(string.Format(System.Globalization.CultureInfo.InvariantCulture, "vibration: {0:0.##} {1:0.##}", XInputDotNetPure.GamePad.LeftMotor, XInputDotNetPure.GamePad.RightMotor));
	}

	void Log() {
		List<string> log = EngineHost.Log;
		if (_logSeen > log.Count) _logSeen = 0;
		for (; _logSeen < log.Count; _logSeen++) Print(log[_logSeen]);
	}

	static IEnumerable<string> LoadedScenes() { return Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name); }
}
