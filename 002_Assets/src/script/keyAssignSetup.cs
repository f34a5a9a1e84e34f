/*
 * Initialises cInput and registers the default keyboard and joystick binding for every action
 * named in keyAssignSc, along with the axes built from those actions.
 */
using UnityEngine;
using XInputDotNetPure;

public class keyAssignSetup : MonoBehaviour {

	/// <summary>
	/// Init runs in Awake so it precedes the SetKey and SetAxis calls in this object's Start.
	/// </summary>
	void Awake () {
		cInput.Init ();
	}

	void Start () {
		cInput.SetKey ("left", "A", "Joy1 Axis 1-");
		cInput.SetKey ("right", "D", "Joy1 Axis 1+");
		// "turn" is built from the "left" and "right" actions, which must already be defined above
		// it.
		cInput.SetAxis ("turn", "left", "right", 6f, 6f);
		
		cInput.SetKey ("brake", "S", "Joy1 Axis 2+");
		cInput.SetAxis ("brakeAxis", "brake", 4f, 4f);
		
		cInput.SetKey ("Latk", "Mouse0", "Joystick1Button4");
		cInput.SetKey ("Ratk", "Mouse1", "Joystick1Button5");
		
		cInput.SetKey ("boost", "W", "Joy1 Axis 9+");
		cInput.SetKey ("sboost", "Space", "Joy1 Axis 10+");
		cInput.SetKey ("override", "T", "Joystick1Button8");
		cInput.SetKey ("rs", "Tab", "Joystick1Button9");
		cInput.SetKey ("rep", "Z", "Joystick1Button6");

		cInput.SetKey ("ast1", "1", "Joystick1Button2");
		cInput.SetKey ("ast2", "2", "Joystick1Button0");
		cInput.SetKey ("ast3", "3", "Joystick1Button1");
		
		cInput.SetKey ("back", "LeftControl", "Joystick1Button3");
		
		cInput.SetKey ("camSwitch", "V", "Joy1 Axis 7-");
		cInput.SetKey ("camLeft", "", "Joy1 Axis 4-");
		cInput.SetKey ("camRight", "", "Joy1 Axis 4+");
		// "camTurn" is built from "camLeft" and "camRight" in the same way as "turn".
		cInput.SetAxis ("camTurn", "camLeft", "camRight", 5f, 5f);
		
		cInput.SetKey ("pause", "Joystick1Button7");
		
		cInput.SetKey ("ui", "Minus","");
		cInput.SetKey ("css", "F11", "Joy1 Axis 7+" );
	}
}
//EOF
