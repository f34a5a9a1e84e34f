// Stand-in for the KiiCloud SDK (KiiCorp.Cloud.Storage), a small working replacement kept on this machine under
// <persistentDataPath>/kii/: users (users.txt: name and password hash a line), app buckets (buckets/<name>.json),
// server code entries; the callback calls answer on the frame loop (UnityEngine.EngineHost.Post).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using JsonOrg;
using UnityEngine;

namespace KiiCorp.Cloud.Storage
{
	public class CloudException : Exception
	{
		public CloudException(string message) : base(message) { }
	}

	public static class Kii
	{
		public static KiiBucket Bucket(string name) { return new KiiBucket(name); }

		public static KiiServerCodeEntry ServerCodeEntry(string name) { return new KiiServerCodeEntry(name); }

		internal static string File(string name)
		{
			string path = Path.Combine(Application.persistentDataPath, "kii", name);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			return path;
		}

		// Seconds of simulated time a request's answer takes (tests: a slow server); 0: the next frame.
		public static float Latency;

		// Runs the request now and gives its result, or its failure, to the callback on the next frame (or after Latency).
		internal static void Call<T>(Func<T> request, Action<T, Exception> callback)
		{
			T result = default(T);
			Exception error = null;
			try { result = request(); } catch (Exception e) { error = e; }
			float due = Time.realtimeSinceStartup + Latency;
			Action answer = null;
			answer = () => { if (Time.realtimeSinceStartup < due) EngineHost.Post(answer); else callback(result, error); };
			EngineHost.Post(answer);
		}
	}

	public class KiiUser
	{
		public class Builder
		{
			readonly string _name;
			internal Builder(string name) { _name = name; }
			public KiiUser Build() { return new KiiUser { Username = _name }; }
		}

		public string Username { get; private set; }

		public static Builder BuilderWithName(string name) { return new Builder(name); }

		static Dictionary<string, string> Users()
		{
			string path = Kii.File("users.txt");
			return !System.IO.File.Exists(path) ? new Dictionary<string, string>()
				: System.IO.File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
		}

		static string Hash(string name, string password)
		{
			return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(name + "\n" + password)));
		}

		public void Register(string password, Action<KiiUser, Exception> callback)
		{
			Kii.Call(() => {
				Dictionary<string, string> users = Users();
				if (users.ContainsKey(Username)) throw new CloudException("USER_ALREADY_EXISTS");
				System.IO.File.AppendAllText(Kii.File("users.txt"), Username + "\t" + Hash(Username, password) + "\n");
				return this;
			}, callback);
		}

		public static void LogIn(string name, string password, Action<KiiUser, Exception> callback)
		{
			Kii.Call(() => {
				string hash;
				if (name == null || !Users().TryGetValue(name, out hash) || hash != Hash(name, password)) throw new CloudException("invalid_grant: wrong user name or password");
				return new KiiUser { Username = name };
			}, callback);
		}
	}

	public class KiiBucket
	{
		public string Name { get; private set; }
		internal KiiBucket(string name) { Name = name; }

		public KiiObject NewKiiObject() { return new KiiObject(this, new Dictionary<string, object>()); }

		public void Query(KiiQuery query, Action<KiiQueryResult<KiiObject>, Exception> callback)
		{
			Kii.Call(() => {
				KiiQueryResult<KiiObject> result = new KiiQueryResult<KiiObject>();
				result.AddRange(query.Apply(Load()).Select(d => new KiiObject(this, d)));
				return result;
			}, callback);
		}

		public void Count(KiiQuery query, Action<KiiBucket, KiiQuery, int, Exception> callback)
		{
			Kii.Call(() => Load().Count(query.Matches), (n, e) => callback(this, query, n, e));
		}

		string Path { get { return Kii.File("buckets/" + Name + ".json"); } }

		internal List<Dictionary<string, object>> Load()
		{
			if (!System.IO.File.Exists(Path)) return new List<Dictionary<string, object>>();
			return JsonSerializer.Deserialize<List<Dictionary<string, JsonElement>>>(System.IO.File.ReadAllText(Path))
				.Select(o => o.ToDictionary(p => p.Key, p => Value(p.Value))).ToList();
		}

		internal void Store(List<Dictionary<string, object>> objects) { System.IO.File.WriteAllText(Path, JsonSerializer.Serialize(objects)); }

		internal static object Value(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: long l; return e.TryGetInt64(out l) ? (object)l : e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				case JsonValueKind.Null: return null;
				default: return e.GetRawText();
			}
		}
	}

	public class KiiObject
	{
		readonly KiiBucket _bucket;
		readonly Dictionary<string, object> _data;
		internal KiiObject(KiiBucket bucket, Dictionary<string, object> data) { _bucket = bucket; _data = data; }

		public string ID { get { object id; return _data.TryGetValue("_id", out id) ? (string)id : null; } }

		public object this[string key]
		{
			get { object v; return _data.TryGetValue(key, out v) ? v : null; }
			set { _data[key] = value; }
		}

		public double GetDouble(string key)
		{
			object v = this[key];
			if (!KiiClause.IsNumber(v)) throw new ArgumentException("no number at key " + key);
			return Convert.ToDouble(v);
		}

		// Writes the object to its bucket (the SDK's blocking Save).
		public void Save()
		{
			if (ID == null) _data["_id"] = Guid.NewGuid().ToString("N");
			List<Dictionary<string, object>> all = _bucket.Load();
			int at = all.FindIndex(o => o.TryGetValue("_id", out object id) && (string)id == ID);
			if (at < 0) all.Add(new Dictionary<string, object>(_data)); else all[at] = new Dictionary<string, object>(_data);
			_bucket.Store(all);
		}
	}

	public class KiiClause
	{
		readonly Func<Dictionary<string, object>, bool> _test;
		KiiClause(Func<Dictionary<string, object>, bool> test) { _test = test; }
		internal bool Test(Dictionary<string, object> o) { return _test(o); }

		public static KiiClause Equals(string key, object value) { return Where(key, value, c => c == 0); }
		public static KiiClause GreaterThan(string key, object value) { return Where(key, value, c => c > 0); }
		public static KiiClause LessThanOrEqual(string key, object value) { return Where(key, value, c => c <= 0); }
		public static KiiClause And(params KiiClause[] clauses) { return new KiiClause(o => clauses.All(c => c.Test(o))); }

		// the value goes to the server as JSON, as a stored one does: it compares as the stored value reads back
		static KiiClause Where(string key, object value, Func<int, bool> ok)
		{
			value = KiiBucket.Value(JsonSerializer.SerializeToElement(value));
			return new KiiClause(o => { object v; int? c; return o.TryGetValue(key, out v) && (c = Compare(v, value)) != null && ok(c.Value); });
		}

		internal static bool IsNumber(object v)
		{
			IConvertible c = v as IConvertible;
			return c != null && c.GetTypeCode() >= TypeCode.SByte && c.GetTypeCode() <= TypeCode.Decimal;
		}

		// Numbers compare with numbers, strings with strings; other pairs do not compare (null).
		internal static int? Compare(object a, object b)
		{
			if (IsNumber(a) && IsNumber(b)) return Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
			if (a is string && b is string) return string.CompareOrdinal((string)a, (string)b);
			return null;
		}
	}

	public class KiiQuery
	{
		readonly KiiClause _clause;
		string _sortKey;

		public KiiQuery(KiiClause clause) { _clause = clause; }

		public int Limit { get; set; }	// 0: no limit
		public void SortByAsc(string key) { _sortKey = key; }

		internal bool Matches(Dictionary<string, object> o) { return _clause == null || _clause.Test(o); }

		internal IEnumerable<Dictionary<string, object>> Apply(List<Dictionary<string, object>> all)
		{
			List<Dictionary<string, object>> found = all.Where(Matches).ToList();
			if (_sortKey != null)
			{
				IComparer<object> cmp = Comparer<object>.Create((a, b) => a == null ? (b == null ? 0 : -1) : b == null ? 1 : KiiClause.Compare(a, b) ?? 0);
				found = found.OrderBy(o => { object x; return o.TryGetValue(_sortKey, out x) ? x : null; }, cmp).ToList();	// stable
			}
			return Limit > 0 ? found.Take(Limit) : found;
		}
	}

	public class KiiQueryResult<T> : List<T> { }

	public class KiiServerCodeEntryArgument
	{
		public JsonObject Argument { get; private set; }
		public static KiiServerCodeEntryArgument NewArgument(JsonObject argument) { return new KiiServerCodeEntryArgument { Argument = argument }; }
	}

	public class KiiServerCodeExecResult
	{
		public JsonObject ReturnedValue { get; internal set; }
	}

	public class KiiServerCodeEntry
	{
		public string EntryName { get; private set; }
		internal KiiServerCodeEntry(string name) { EntryName = name; }

		public void Execute(KiiServerCodeEntryArgument argument, Action<KiiServerCodeEntry, KiiServerCodeEntryArgument, KiiServerCodeExecResult, Exception> callback)
		{
			Kii.Call(() => {
				if (EntryName != "server_time") throw new CloudException("ENDPOINT_NOT_FOUND: " + EntryName);	// the deployed server code: the server's clock
				return new KiiServerCodeExecResult { ReturnedValue = new JsonObject().Put("returnedValue", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString()) };
			}, (r, e) => callback(this, argument, r, e));
		}
	}
}
