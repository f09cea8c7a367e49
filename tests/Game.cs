using System.Diagnostics;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the README does, types the commands, and gives back what it printed.
public class Game
{
	public readonly string Prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
	public string Log = "";

	public string Run(string commands, bool editor = false)
	{
		var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll") + (editor ? " --editor" : "") + " --prefs " + Prefs)
		{
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
		};
		using Process game = Process.Start(start);
		Task<string> output = game.StandardOutput.ReadToEndAsync(), log = game.StandardError.ReadToEndAsync();
		game.StandardInput.Write(commands.Replace("; ", "\n") + "\n");
		game.StandardInput.Close();
		game.WaitForExit();
		Log = log.Result;
		Assert.DoesNotContain("Exception", Log);
		return output.Result;
	}

	public const string ToMission = "wait 310; touch 0 1000 200; release 0; wait 2";
}
