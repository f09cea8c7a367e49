using System.Diagnostics;
using System.Text.RegularExpressions;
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

	// Runs the commands in the mission, counting frames from its start.
	public string Mission(string commands, bool editor = false)
	{
		return Run("wait 310; touch 0 1000 200; release 0; wait 2; " + commands, editor);
	}

	// The output cut at each "show", which starts with its "level N time T" line.
	public static string[] Shows(string output) { return Regex.Split(output, "(?m)^(?=level \\d+ time)"); }

	// Where the show puts that object: x, y and z.
	public static float[] At(string show, string name)
	{
		Match m = Regex.Match(show, "object " + Regex.Escape(name) + "( tag \\S+)? at \\(([-\\d.]+), ([-\\d.]+), ([-\\d.]+)\\)");
		Assert.True(m.Success, name + " is not shown");
		return new[] { float.Parse(m.Groups[2].Value), float.Parse(m.Groups[3].Value), float.Parse(m.Groups[4].Value) };
	}

	// The width of the health bar's fill.
	public static float Health(string show) { return float.Parse(Regex.Match(show, "texture clockFG \\(50.4, 140, ([\\d.]+)").Groups[1].Value); }

	// Holds a finger on the fire button for that many frames.
	public static string Fire(int frames) { return "touch 0 1180 580; wait " + frames + "; release 0; "; }
}
