// Stand-in for NGUI's UIButton, UIInput and UISlider (plain: keep what the scripts and the host set).
using UnityEngine;

public class UIButton : MonoBehaviour {
	public Color defaultColor = Color.white;
	public bool isEnabled = true;
}

public class UIInput : MonoBehaviour {
	public UILabel label;
	string mValue = "";
	// what is typed; shown in the label as NGUI does
	public string value {
		get { return mValue; }
		set { mValue = value ?? ""; if (label != null) label.text = mValue; }
	}
}

public class UISlider : MonoBehaviour {
	float mValue = 1f;
	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}
