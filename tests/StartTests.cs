using System;
using System.IO;
using Xunit;

// The start as the README gives it: the player program with a data folder and a file of commands.
public class StartTests {
	[Fact]
	public void BootsThroughLoadingToTheMainMenuProfileLine() {
		string dir = Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, "savedata.json"), "{\"pLv\":\"2\",\"pMoney\":\"12000\"}");
		string commands = Path.Combine(dir, "commands.txt");
		File.WriteAllText(commands, "frames 3\nshow\nwait 7\nshow\nquit\n");
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try { Program.Main(new[] { "--data", dir, commands }); }
		finally { Console.SetOut(console); Directory.Delete(dir, true); }
		string text = output.ToString();
		int menu = text.IndexOf("scenes: mainMenu");
		Assert.True(text.IndexOf("label _tipsLabel: TIPS\\n\\n") is int tip && tip >= 0 && tip < menu, text);
		Assert.Contains("label _playerInfomationLabel: [ARTIST GRADE] 02-Fragment   [CAPITAL] $12000 ( 30% )", text.Substring(menu));
	}
}
