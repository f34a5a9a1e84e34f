// Stand-in for JsonOrg's JsonObject (the Kii SDK's JSON type): a plain key/value object.
using System.Collections.Generic;

namespace JsonOrg
{
	public class JsonException : System.Exception { public JsonException(string m) : base(m) { } }

	public class JsonObject
	{
		readonly Dictionary<string, object> _values = new Dictionary<string, object>();

		public JsonObject Put(string key, object value) { _values[key] = value; return this; }

		public string GetString(string key)
		{
			object v;
			if (!_values.TryGetValue(key, out v) || v == null) throw new JsonException("JSONObject[\"" + key + "\"] not found.");
			return System.Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
