// Scene "keyAssign" (loaded additively over the main menu): the key binding labels, the wait screen and the buttons.
using UnityEngine;

public static partial class Scenes {
	public static void keyAssign() {
		Transform ui = Wiring.Make<UIPanel>("keyAssignPanel").transform;
		keyAssignSc keys = Wiring.Make<keyAssignSc>("keyAssignSc", ui);
		keys.waitScreen = Wiring.Make<UIPanel>("waitScreen", keys.transform, false).gameObject;	// "press the new key"
		Wiring.Fill(keys, 2);
		Wiring.Buttons(keys);
	}
}
