using System.IO;
using System.Linq;
using UnityEngine;

// What the tests that drive the host by commands share: a host on a fresh data folder, command lines run in a row, objects found by name.
public abstract class HostTests {
	protected readonly Host _host = new Host();
	protected readonly string _dir = Directory.CreateTempSubdirectory("host").FullName;

	protected string run(params string[] lines) { return string.Concat(lines.Select(l => _host.Run(l))); }

	// the live object of that name, active or not
	protected static GameObject obj(string name) { return EngineHost.AllObjects().First(g => g != null && g.name == name); }
	protected static T find<T>(string name) where T : Component { return obj(name).GetComponent<T>(); }
}
