// The player program: dotnet run --project stubs/Player [-- [--data DIR] [commands.txt]]; commands from the file or standard input.
// DIR is Application.persistentDataPath (saves, PlayerPrefs, screenshots); by default <local application data>/mechaRace.
using System;
using System.IO;

public static class Program {
	public static int Main(string[] args) {
		string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "mechaRace"), file = null;
		for (int i = 0; i < args.Length; i++) {
			if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
			else file = args[i];
		}
		var host = new Host();
		host.Start(data);
		TextReader input = file != null ? File.OpenText(file) : Console.In;
		string line;
		while (!host.Quit && (line = input.ReadLine()) != null) {
			if (file != null && line.Trim().Length > 0 && !line.TrimStart().StartsWith("#")) Console.WriteLine("> " + line.Trim());
			Console.Write(host.Run(line));
		}
		return 0;
	}
}
