// The scenes' contents (what Unity's scene files held): one public static method per scene name, in Scenes/<name>.cs.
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
}
