// Stand-in for Unity's PlayerPrefs (a real file playerprefs.txt in EngineHost.PersistentDataPath), Screen (its resolution kept in PlayerPrefs), QualitySettings and Cursor.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		// one line per key: type (i, f, s) TAB escaped key TAB escaped value
		static Dictionary<string, object> cache;
		static string FilePath { get { return Path.Combine(EngineHost.PersistentDataPath ?? ".", "playerprefs.txt"); } }
		static string Esc(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unesc(string s)
		{
			var b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 >= s.Length) { b.Append(s[i]); continue; }
				char c = s[++i]; b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return b.ToString();
		}
		static Dictionary<string, object> Prefs
		{
			get
			{
				if (cache != null) return cache;
				cache = new Dictionary<string, object>();
				if (!File.Exists(FilePath)) return cache;
				foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
				{
					string[] p = line.Split('\t');
					if (p.Length != 3) continue;
					string k = Unesc(p[1]), v = Unesc(p[2]);
					if (p[0] == "i" && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) cache[k] = i;
					else if (p[0] == "f" && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) cache[k] = f;
					else if (p[0] == "s") cache[k] = v;
				}
				return cache;
			}
		}
		public static void Save()
		{
			var b = new StringBuilder();
			foreach (var kv in Prefs)
			{
				string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : System.Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				b.Append(t).Append('\t').Append(Esc(kv.Key)).Append('\t').Append(Esc(v)).Append('\n');
			}
			string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
			Directory.CreateDirectory(dir);
			File.WriteAllText(FilePath, b.ToString(), new UTF8Encoding(false));
		}
		static void Set(string key, object v) { Prefs[key] = v; Save(); }
		static T Get<T>(string key, T def) { object v; return Prefs.TryGetValue(key, out v) && v is T t ? t : def; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Prefs.Remove(key)) Save(); }
		// forgets the cache; the next call reads the file under the current PersistentDataPath
		internal static void Reset() { cache = null; }
	}

	public struct Resolution
	{
		public int width, height, refreshRate;
		public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;
		public static bool fullScreen = true;
		// in full screen the resolution that was set, in a window the desktop's, 1920 x 1080 (as Unity)
		public static Resolution currentResolution { get { return new Resolution { width = fullScreen ? width : 1920, height = fullScreen ? height : 1080, refreshRate = 60 }; } }
		// the player keeps what was set in PlayerPrefs under its own keys and starts with it
		public static void SetResolution(int w, int h, bool full)
		{
			width = w; height = h; fullScreen = full;
			PlayerPrefs.SetInt("Screenmanager Resolution Width", w); PlayerPrefs.SetInt("Screenmanager Resolution Height", h); PlayerPrefs.SetInt("Screenmanager Is Fullscreen mode", full ? 1 : 0);
		}
		internal static void Reset()
		{
			width = PlayerPrefs.GetInt("Screenmanager Resolution Width", 1920); height = PlayerPrefs.GetInt("Screenmanager Resolution Height", 1080);
			fullScreen = PlayerPrefs.GetInt("Screenmanager Is Fullscreen mode", 1) == 1;
		}
	}

	public static class QualitySettings
	{
		// the project's three levels; the player starts at the highest
		public static string[] names = { "Low", "Medium", "High" };
		static int level = 2;
		public static ShadowResolution shadowResolution = ShadowResolution.High;
		public static int vSyncCount = 1;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { level = Mathf.Clamp(index, 0, names.Length - 1); }
		public static void IncreaseLevel(bool applyExpensiveChanges = false) { SetQualityLevel(level + 1); }
		public static void DecreaseLevel(bool applyExpensiveChanges = false) { SetQualityLevel(level - 1); }
		internal static void Reset() { level = names.Length - 1; shadowResolution = ShadowResolution.High; vSyncCount = 1; }
	}

	public static class Cursor
	{
		public static bool visible = true;
		internal static void Reset() { visible = true; }
	}

	// everything of the value types and components that a fresh world must forget (called by EngineHost.Reset)
	internal static class TypesHost
	{
		internal static void Reset()
		{
			Input.Reset(); PlayerPrefs.Reset(); Screen.Reset(); QualitySettings.Reset(); Cursor.Reset();
			Random.InitState(0); Physics.gravity = new Vector3(0f, -9.81f, 0f);
		}
	}
}
