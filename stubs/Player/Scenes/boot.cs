// Scene "boot", the first scene: the game's start-up (gameBoot) and the objects that live through every scene.
using UnityEngine;

public static partial class Scenes {
	public static void boot() {
		SoundManager sound = Wiring.Make<SoundManager>("SoundManager");
		Component steam = Wiring.Make(typeof(gameBoot).Assembly.GetType("SteamAchievements"), "SteamAchievements");
		keyAssignSetup keys = Wiring.Make<keyAssignSetup>("keyAssignSetup");
		forcefeedbackManage vibration = Wiring.Make<forcefeedbackManage>("forcefeedbackManage");
		screenshotCaptureSc shot = Wiring.Make<screenshotCaptureSc>("screenshotCaptureSc", null, false);
		shot._savedPanel = Wiring.Make<UIPanel>("_savedPanel", shot.transform, false).gameObject;
		shot._savedText = Wiring.Make<TextMesh>("_savedText", shot._savedPanel.transform);
		gameBoot start = Wiring.Make<gameBoot>("gameBoot");
		start._keepObjects = new[] { sound.gameObject, steam.gameObject, keys.gameObject, vibration.gameObject, shot.gameObject };
		start._inputReaders = new[] { shot.gameObject };
	}
}
