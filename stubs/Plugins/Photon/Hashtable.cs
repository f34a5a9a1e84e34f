// Stand-in for ExitGames.Client.Photon (Photon's client library): Hashtable, ConnectionProtocol, DebugLevel (plain; the Photon cloud is a game's server, this is a single-client stand-in).
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
	public enum ConnectionProtocol : byte { Udp = 0, Tcp = 1 }
	public enum DebugLevel : byte { OFF = 0, ERROR = 1, WARNING = 2, INFO = 3, ALL = 5 }

	// Photon's Hashtable: a dictionary whose missing key reads null.
	public class Hashtable : Dictionary<object, object>
	{
		public Hashtable() {}
		public Hashtable(IDictionary<object, object> d) : base(d) {}
		public new object this[object key] { get { object v; return key != null && TryGetValue(key, out v) ? v : null; } set { base[key] = value; } }
		public object Clone() { return new Hashtable(this); }
		public override string ToString()
		{
			var parts = new List<string>();
			foreach (KeyValuePair<object, object> kv in this) parts.Add(kv.Key + "=" + kv.Value);
			return "{" + string.Join(", ", parts) + "}";
		}
	}
}
