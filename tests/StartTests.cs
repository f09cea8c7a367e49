/*
 * Waits past the splash, which is printed before level 1, and checks that the menu text up to
 * level 2 holds the Play button. Touching (1000, 200), inside 896–1152 by 180–252, then loads the
 * mission, whose HUD starts at zero from a fresh prefs file.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void SplashGivesWayToMenuThenPlayLoadsMission()
	{
		var game = new Game();
		string output = game.Run("wait 290; show; wait 20; show; touch 0 1000 200; release 0; wait 2; show");
		Assert.Contains("texture splash", output.Substring(0, output.IndexOf("level 1\n")));
		string menu = output.Substring(output.IndexOf("level 1\n"), output.IndexOf("level 2\n") - output.IndexOf("level 1\n"));
		Assert.Contains("button Play_Btn (896, 180, 256, 72)", menu);
		string mission = output.Substring(output.IndexOf("level 2\n"));
		Assert.Contains("object Player tag Player", mission);
		Assert.Contains("label \"Score : 0\"", mission);
		Assert.Contains("label \"Best : 0\"", mission);
		Assert.Contains("texture clockFG", mission);
	}
}
