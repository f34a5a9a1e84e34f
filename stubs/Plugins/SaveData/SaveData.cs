// Replacement for the SaveData key/value store asset: values kept in memory and written to
// savedata.json under Application.persistentDataPath on every change and on Save().
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class SaveData
{
	static Dictionary<string, string> _values;
	static string _file;

	static Dictionary<string, string> values
	{
		get
		{
			string file = Path.Combine(Application.persistentDataPath, "savedata.json");
			if (_values == null || _file != file)
			{
				_file = file;
				_values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
			}
			return _values;
		}
	}

	public static int GetInt(string key, int defaultValue) { string v; return values.TryGetValue(key, out v) && int.TryParse(v, out int n) ? n : defaultValue; }
	public static string GetString(string key, string defaultValue) { string v; return values.TryGetValue(key, out v) ? v : defaultValue; }
	public static void SetInt(string key, int value) { values[key] = value.ToString(); Save(); }
	public static void SetString(string key, string value) { values[key] = value; Save(); }
	public static void Remove(string key) { if (values.Remove(key)) Save(); }

	public static void Save()
	{
		string json = JsonSerializer.Serialize(values);
		Directory.CreateDirectory(Path.GetDirectoryName(_file));
		File.WriteAllText(_file, json);
	}
}
