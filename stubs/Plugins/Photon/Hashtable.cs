// Stand-in for ExitGames.Client.Photon (Photon's client library): Hashtable, ConnectionProtocol, DebugLevel (plain; the Photon cloud is a game's server, this is a single-client stand-in).
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
	public enum ConnectionProtocol : byte { Udp = 0 }
	public enum DebugLevel : byte { ERROR = 1, WARNING = 2 }

	// Photon's Hashtable: a dictionary whose missing key reads null.
	public class Hashtable : Dictionary<object, object>
	{
		public Hashtable() {}
		public Hashtable(IDictionary<object, object> d) : base(d) {}
		public new object this[object key] { get { object v; return key != null && TryGetValue(key, out v) ? v : null; } set { base[key] = value; } }
	}
}
