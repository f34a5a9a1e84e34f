// Host scene wiring (what a Unity scene file holds): makes the scene's objects and fills unset public fields with blank placeholders.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Wiring {
	static readonly List<GameObject> _pending = new List<GameObject>();

	// a new object carrying T; a root is made inactive so that Awake runs after the builder has wired it (see Activate);
	// active false: the object stays inactive until the game activates it
	public static T Make<T>(string name, Transform parent = null, bool active = true) where T : Component { return (T)Make(typeof(T), name, parent, active); }

	public static Component Make(Type t, string name, Transform parent = null, bool active = true) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		if (parent == null || !active) go.SetActive(false);
		if (parent == null && active) _pending.Add(go);
		return go.GetComponent(t) ?? go.AddComponent(t);
	}

	public static GameObject Obj(string name, Transform parent = null, bool active = true) { return Make<Transform>(name, parent, active).gameObject; }

	// blank objects name0..name(n-1)
	public static GameObject[] Objs(string name, int n, Transform parent, bool active = true) {
		GameObject[] a = new GameObject[n];
		for (int i = 0; i < n; i++) a[i] = Obj(name + i, parent, active);
		return a;
	}

	// an NGUI button "<Type>.<method>" for each public parameterless method of c's own class (the host's click finds disabled ones)
	public static void Buttons(Component c, Transform parent = null) {
		foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			if (m.ReturnType == typeof(void) && m.GetParameters().Length == 0 && !m.IsSpecialName)
				Make<UIButton>(c.GetType().Name + "." + m.Name, parent ?? c.transform);
	}

	// the button made by Buttons for c's method (under parent if Buttons was given one)
	public static UIButton Button(Component c, string method, Transform parent = null) { return (parent ?? c.transform).Find(c.GetType().Name + "." + method).GetComponent<UIButton>(); }

	// activates the roots made since the last call, in creation order (Awake, OnEnable now; Start before the first Update)
	public static void Activate() {
		GameObject[] roots = _pending.ToArray();
		_pending.Clear();
		foreach (GameObject go in roots) if (go != null) go.SetActive(true);
	}

	// fills every null public field (and null array entry) of c that holds a scene object: a blank child named after the field.
	// The game's own components are not made up: the builder wires them.
	public static void Fill(Component c, int arrayLength = 8) {
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			if (f.DeclaringType.Assembly == typeof(Component).Assembly) continue;
			Type t = f.FieldType;
			if (t.IsArray && Placeable(t.GetElementType())) {
				Array a = (Array)f.GetValue(c);
				if (a == null || a.Length == 0) { a = Array.CreateInstance(t.GetElementType(), arrayLength); f.SetValue(c, a); }
				for (int i = 0; i < a.Length; i++)
					if (a.GetValue(i) as UnityEngine.Object == null) a.SetValue(Placeholder(t.GetElementType(), f.Name + i, c.transform), i);
			} else if (Placeable(t) && f.GetValue(c) as UnityEngine.Object == null) {
				f.SetValue(c, Placeholder(t, f.Name, c.transform));
			}
		}
	}

	static bool Placeable(Type t) {
		if (t == typeof(GameObject)) return true;
		if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract) return false;
		return !t.Assembly.GetName().Name.StartsWith("Assembly-CSharp");
	}

	static UnityEngine.Object Placeholder(Type t, string name, Transform parent) {
		if (t == typeof(GameObject)) return Obj(name, parent);
		return Make(t, name, parent);
	}

	// the object's component T, made if missing
	public static T Get<T>(GameObject go) where T : Component { return go.GetComponent<T>() ?? go.AddComponent<T>(); }
}
