// The scenes' contents (what Unity's scene files held): one public static method per scene name, in Scenes/<name>.cs.
using System;
using System.Reflection;
using UnityEngine;

public static partial class Scenes {
	// EngineHost.SceneBuilder: builds the named scene, then wakes its objects
	public static void Build(string name) {
		MethodInfo m = typeof(Scenes).GetMethod(name, BindingFlags.Public | BindingFlags.Static, null, System.Type.EmptyTypes, null);
		if (m == null) { Debug.LogError("Player: no scene '" + name + "'"); return; }
		m.Invoke(null, null);
		Wiring.Activate();
	}

	// ---- what several scenes hold ----

	// makes c's fields (by name) as children of parent (a GameObject, or the field's component); returns the last one's transform
	static Transform Put(Component c, Transform parent, bool active, params string[] fields) {
		Transform last = null;
		foreach (string f in fields) {
			FieldInfo fi = c.GetType().GetField(f);
			Type t = fi.FieldType;
			last = t == typeof(GameObject) || t == typeof(Transform) ? Wiring.Obj(f, parent, active).transform : Wiring.Make(t, f, parent, active).transform;
			fi.SetValue(c, t == typeof(GameObject) ? (object)last.gameObject : t == typeof(Transform) ? last : last.GetComponent(t));
		}
		return last;
	}

	// the load window (dataloadStandalone): a saved slot loaded into the scene's preview machine
	static dataloadStandalone LoadWindow(Transform ui, buildMachine machine) {
		dataloadStandalone load = Wiring.Make<dataloadStandalone>("dataloadStandalone", ui);
		load._buildMachine = machine;
		load._buildWepL = machine._buildWepL;
		load._buildWepR = machine._buildWepR;
		load._buildData = machine.GetComponent<machineBuildingData>();
		Wiring.Fill(load);
		Wiring.Buttons(load);
		return load;
	}

	// the podium's places 1st..3rd (0..2): the winner raised in the middle
	static Vector3 Podium(int place) { return new Vector3(place == 0 ? 0f : place == 1 ? -12f : 12f, place == 0 ? 3f : 1.5f, 0f); }
}
