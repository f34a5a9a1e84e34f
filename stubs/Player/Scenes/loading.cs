// Scene "loading": the loading screen with its tip; loadingScenes loads commonVariables._loadSceneName.
using UnityEngine;

public static partial class Scenes {
	public static void loading() {
		Transform ui = Wiring.Make<UIPanel>("loadingPanel").transform;
		Wiring.Fill(Wiring.Make<loadingScenes>("loadingScenes", ui));
	}
}
