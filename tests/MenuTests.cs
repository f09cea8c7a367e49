/*
 * Drives the main menu through Game, with each test starting a fresh process and checking the
 * printed shows and the prefs file left behind. Each touch constant presses, releases and then
 * waits one frame, so the next command sees the result. Reusing one Game reuses its prefs file,
 * which is how the tests check that settings survive a restart.
 */
using Xunit;

public class MenuTests
{
	const string Settings = "touch 0 1000 300; release 0; wait 1; ";
	const string Music = "touch 0 600 300; release 0; wait 1; ";
	const string Sound = "touch 0 600 380; release 0; wait 1; ";
	const string Ok = "touch 0 600 460; release 0; wait 1; ";
	const string Share = "touch 0 1000 420; release 0; wait 1; ";
	const string MoreApps = "touch 0 1000 530; release 0; wait 1; ";

	/// <summary>
	/// Returns the text from the last occurrence of mark onward. If mark is absent, LastIndexOf
	/// gives -1, Substring throws and the test fails.
	/// </summary>
	static string After(string output, string mark) { return output.Substring(output.LastIndexOf(mark)); }

	[Fact]
	public void SettingsSwitchMusicAndSoundAndKeepThemAcrossStarts()
	{
		var game = new Game();
		string output = game.Run("wait 310; " + Settings + Music + Sound + "wait 1; show; " + Ok + Share + "show");
		Assert.Contains("button Music_off_Btn", output);
		Assert.Contains("button Sound_off_Btn", output);
		Assert.DoesNotContain("object MenuAudio", After(output, "level 1 time"));
		// Splitting on the line and subtracting one counts its occurrences, so the whole run must
		// print exactly two clicks.
		Assert.Equal(2, output.Split("sound buttonClick").Length - 1);
		Assert.Contains("MusicOn=False", File.ReadAllText(game.Prefs));
		Assert.Contains("SoundOn=False", File.ReadAllText(game.Prefs));

		// This is the same Game, so this run reads the prefs written above and starts with music
		// and sound off.
		output = game.Run("wait 310; show; " + Share + "show; " + Settings + Music + Sound + Ok + "wait 1; show");
		// Piece 0 is the text before the first show, so pieces 1 to 3 each run from one show to
		// the next.
		string[] shows = output.Split("level 1 time");
		Assert.DoesNotContain("object MenuAudio", shows[1]);
		// With sound stored as off, the Share press after the first show prints no sound at all.
		Assert.DoesNotContain("sound", shows[1]);
		Assert.Contains("object MenuAudio at (0, 0, 0) audio menuMusic", shows[3]);
		Assert.EndsWith("button More_Apps_Btn (896, 504, 256, 72)\nsound buttonClick\nsound buttonClick\n", shows[2]);
		Assert.Contains("MusicOn=True", File.ReadAllText(game.Prefs));
		Assert.Contains("SoundOn=True", File.ReadAllText(game.Prefs));
	}

	[Fact]
	public void StoredValuesOtherThanFalseCountAsOn()
	{
		var game = new Game();
		// Neither value is the text False, so both settings load as on and are written back as
		// True.
		File.WriteAllText(game.Prefs, "MusicOn=maybe\nSoundOn=\n");
		string output = game.Run("wait 310; " + Share + "show");
		Assert.Contains("sound buttonClick", output);
		Assert.Contains("object MenuAudio", output);
		Assert.Contains("MusicOn=True", File.ReadAllText(game.Prefs));
		Assert.Contains("SoundOn=True", File.ReadAllText(game.Prefs));
	}

	[Fact]
	public void EscapeOpensQuitDialogNoClosesYesQuits()
	{
		var game = new Game();
		string output = game.Run("wait 310; key Escape; wait 1; show; touch 0 800 450; release 0; wait 2; show; key Escape; wait 1; touch 0 400 450; release 0; wait 1; show");
		string[] shows = output.Split("level 1 time");
		// The later touches fall inside these buttons: (400, 450) inside the first, since 332.8 ≤
		// 400 ≤ 512.8 and 417.6 ≤ 450 ≤ 511.2, and (800, 450) inside the second, since 761.6 ≤ 800
		// ≤ 941.6.
		Assert.Contains("button \"\" (332.8, 417.6, 180, 93.6)", shows[1]);
		Assert.Contains("button \"\" (761.6, 417.6, 180, 93.6)", shows[1]);
		Assert.DoesNotContain("button \"\"", shows[2]);
		Assert.Contains("button Play_Btn", shows[2]);
		Assert.EndsWith("quit\n", output);
		// The last show is requested after the quit and prints nothing, so there are only the
		// leading text and two show pieces.
		Assert.Equal(3, shows.Length);
	}

	[Fact]
	public void TryMeCornerOpensAdWallOnPhoneOnly()
	{
		const string corner = "wait 310; touch 0 50 50; wait 1; release 0; wait 1";
		Assert.Contains("ad wall", new Game().Run(corner));
		// Held down, the corner opens the wall once; it opens again only after a release.
		Assert.Equal(2, new Game().Run(corner.Replace("wait 1; release", "wait 10; release") + "; touch 0 50 50; wait 1; release 0; wait 1").Split("ad wall").Length - 1);
		// In editor mode the same corner press opens no wall.
		Assert.DoesNotContain("ad wall", new Game().Run(corner, editor: true));
	}

	[Fact]
	public void ShareAndMoreAppsPlayTheClick()
	{
		var game = new Game();
		string output = game.Run("wait 310; " + Share + "show; " + MoreApps + "show");
		string[] parts = output.Split("level 1 time");
		// Both clicks are printed before the first show, so they are the last lines of the leading
		// piece.
		Assert.EndsWith("sound buttonClick\nsound buttonClick\n", parts[0]);
		Assert.Contains("sound buttonClick", parts[1].Substring(parts[1].IndexOf("button More_Apps_Btn")));
		Assert.DoesNotContain("level 2", output);
	}
}
