// Stand-in for NGUI's Localization, UILocalize and NGUITools (plain: a key/value table per language).
using System.Collections.Generic;
using UnityEngine;

public static class Localization {
	public static string[] knownLanguages = { "Japanese", "English", "ChinaT", "ChinaS", "Korean" };
	// key -> one value per known language
	public static Dictionary<string, string[]> dictionary = new Dictionary<string, string[]>();
	static string mLanguage = "Japanese";
	public static string language {
		get { return mLanguage; }
		set { mLanguage = value; UILocalize.active.RemoveAll(l => l == null); foreach (UILocalize l in UILocalize.active.ToArray()) l.OnLocalize(); }
	}
	// the value in the current language, or the key itself when there is none (as NGUI does)
	public static string Get(string key) {
		string[] vals;
		int i = System.Array.IndexOf(knownLanguages, mLanguage);
		if (key != null && dictionary.TryGetValue(key, out vals) && i >= 0 && i < vals.Length && vals[i] != null) return vals[i];
		return key;
	}
}

public class UILocalize : MonoBehaviour {
	public static List<UILocalize> active = new List<UILocalize>();
	public string key;
	void Start() { OnLocalize(); }
	void OnEnable() { if (!active.Contains(this)) active.Add(this); OnLocalize(); }
	void OnDisable() { active.Remove(this); }
	void OnDestroy() { active.Remove(this); }
	// sets the label on this object from the key; an empty key leaves the text alone
	public void OnLocalize() {
		if (string.IsNullOrEmpty(key)) return;
		UILabel lbl = GetComponent<UILabel>();
		if (lbl != null) lbl.text = Localization.Get(key);
	}
}

public static class NGUITools {
	public static bool GetActive(this GameObject go) { return go != null && go.activeInHierarchy; }
}
