/*
 * Checks the mission scene through Game.Mission, which first presses Play on the menu, so every
 * wait here counts from the mission's start. Each test splits the output with Game.Shows, where
 * piece 0 is the text printed before the first show. A sound printed by a command therefore lands
 * in the piece of the show before that command. Assertions read HUD widgets, object positions and
 * clips, sound lines and the prefs file. Best score and sound settings are seeded by writing the
 * Game's own prefs file before the run.
 */
using Xunit;

// The mission's frames are counted from its start; the example's scene is laid out so that the
// drifting crosshair comes onto each target at a known frame.
public class MissionTests
{
	/// <summary>
	/// Counts occurrences, since n matches split the text into n + 1 pieces.
	/// </summary>
	static int Count(string text, string line) { return text.Split(line).Length - 1; }

	[Fact]
	public void HudShowsScoreBestHealthAndBannerAndAppliesSoundSetting()
	{
		var game = new Game();
		File.WriteAllText(game.Prefs, "bestScore=5\n");
		string[] shows = Game.Shows(game.Mission("show; wait 130; show; wait 190; " + Game.Fire(10) + "wait 1; show; wait 125; show"));
		Assert.Contains("label \"Score : 0\"", shows[1]);
		Assert.Contains("label \"Best : 5\"", shows[1]);
		// The health fill starts at width 194.27 and is 190.15 after 130 frames, a drop of 4.12
		// while enemy gunfire is audible.
		Assert.Contains("texture clockFG (50.4, 140, 194.27, -18)", shows[1]);
		Assert.Contains("texture texTargetPointer", shows[1]);
		Assert.Contains("audio enemyGunfire (muted)", shows[1]);
		Assert.Contains("audio enemyGunfire\n", shows[2]);
		Assert.Contains("texture clockFG (50.4, 140, 190.15, -18)", shows[2]);
		// The banner reports 20 while the Best label still reads 5, so the label does not change
		// during the mission.
		Assert.Contains("label \"Congratulations..New High Score!!  20\"", shows[3]);
		Assert.Contains("label \"Best : 5\"", shows[3]);
		Assert.DoesNotContain("Congratulations", shows[4]);

		game = new Game();
		File.WriteAllText(game.Prefs, "SoundOn=False\n");
		string output = game.Mission(Game.Fire(10) + "show");
		Assert.Contains("volume 0", output);
		// With (?m), ^ matches at every line start, so no line may begin with sound.
		Assert.DoesNotMatch("(?m)^sound", output);
	}

	[Fact]
	public void FireButtonShootsBurstOfThirtyThenReloadsWithLock()
	{
		// The finger stays on the fire button for 1 + 1 + 1 + 97 + 180 + 60 = 340 frames without a
		// release.
		string output = new Game().Mission("touch 0 1180 580; wait 1; show; wait 1; show; wait 1; show; wait 97; show; wait 180; show; wait 60; release 0");
		string[] shows = Game.Shows(output);
		Assert.Contains("object MuzzleFlash at (100.52, -4.47, -51.1) hidden", shows[1]);
		Assert.Contains("object MuzzleFlash at (100.57, -4.47, -51.09)\n", shows[2]);
		// Taking 60 characters from the flash's line checks that hidden belongs to that line and
		// not to a later object.
		Assert.Contains(" hidden", shows[3].Substring(shows[3].IndexOf("object MuzzleFlash"), 60));
		// Only fire sounds before the first reload sound are counted, so the burst must be exactly
		// 30 shots.
		string beforeReload = output.Substring(0, output.IndexOf("sound reload"));
		Assert.Equal(30, Count(beforeReload, "sound fire"));
		Assert.Matches("object GunMachine at .* clips Reload", shows[4]);
		Assert.Equal(0, Count(shows[4], "sound fire"));
		// 180 frames later, firing resumes while the same finger is still down.
		Assert.NotEqual(0, Count(shows[5], "sound fire"));

		Assert.Contains("sound fire", new Game().Mission(Game.Fire(10), editor: true));
		// In editor mode, finger 1 on the fire button does not shoot.
		Assert.DoesNotContain("sound fire", new Game().Mission("touch 1 1180 580; wait 10", editor: true));
	}

	[Fact]
	public void HitsOnEnemiesScoreAndRemoveThem()
	{
		string[] shows = Game.Shows(new Game().Mission("wait 320; " + Game.Fire(10) + "wait 1; show; wait 77; " + Game.Fire(10) + "wait 1; show; wait 64; "
			+ Game.Fire(20) + "wait 1; show; wait 90; show; wait 266; " + Game.Fire(8) + "wait 1; show; wait 60; show"));
		// The score reads 20, 40, 70 and 80 after the four hits, so they add 20, 20, 30 and 10.
		Assert.Contains("object Ragdoll(Clone)", shows[1]);
		Assert.Contains("label \"Score : 20\"", shows[1]);
		Assert.Contains("object LauncherRagdoll(Clone)", shows[2]);
		Assert.DoesNotContain("Launcher_enemy(Clone)", shows[2]);
		Assert.Contains("tag Enemy3 at (90.17, -4.12, -47.63) clips Fire_standing, Daying_on_back", shows[2]);
		Assert.Contains("label \"Score : 40\"", shows[2]);
		Assert.Contains("object HeliSoldier tag HeliEnmies at (97.26, -4.1, -47.52) clips Daying_squat", shows[3]);
		Assert.Contains("label \"Score : 70\"", shows[3]);
		// Ninety frames after the hit, the dead heli soldier and the dead Enemy3 are gone from the
		// scene.
		Assert.DoesNotContain("HeliSoldier", shows[4]);
		Assert.DoesNotContain("tag Enemy3 at (90.17, -4.12, -47.63)", shows[4]);
		Assert.Contains("object TowerEnemy tag TowerEnemy at (124.85, -4.96, -44.35) clips Fire_standing, Daying_on_back", shows[5]);
		Assert.Contains("label \"Score : 80\"", shows[5]);
		Assert.DoesNotContain("TowerEnemy", shows[6]);
	}

	[Fact]
	public void OtherTargetsGiveTheirEffectAndSound()
	{
		string[] shows = Game.Shows(new Game().Mission("wait 20; " + Game.Fire(8) + "wait 1; show; wait 86; " + Game.Fire(8) + "wait 1; show; wait 91; "
			+ Game.Fire(8) + "wait 1; show; wait 146; " + Game.Fire(8) + "wait 1; show; wait 206; " + Game.Fire(8) + "wait 1; show; wait 61; "
			+ Game.Fire(8) + "wait 1; show; wait 50; show"));
		// The first shot's hit sound is printed before any show, so shows[0] holds it. From then
		// on, shows[i] lists the effect of shot i and the sound of shot i + 1.
		Assert.Contains("sound metal", shows[0]);
		Assert.Contains("object MetalEffect(Clone)", shows[1]);
		Assert.Contains("sound concrete", shows[1]);
		Assert.Contains("object TerrainEffect(Clone)", shows[2]);
		Assert.Contains("sound concrete", shows[2]);
		Assert.Contains("object TerrainEffect(Clone)", shows[3]);
		Assert.Contains("sound wood", shows[3]);
		Assert.Contains("object WoodEffect(Clone)", shows[4]);
		Assert.Contains("sound metal", shows[4]);
		Assert.Contains("object HeliSpark(Clone)", shows[5]);
		Assert.DoesNotContain("smokeEffect", shows[5]);
		// After the pause button's line, the sixth shot prints only fire and shell pairs, with no
		// hit sound.
		Assert.Matches("^(sound fire\nsound shell\n)+$", shows[5].Substring(shows[5].LastIndexOf("button texPause")).Split('\n', 2)[1]);
		Assert.Contains("object Dust(Clone)", shows[6]);
		Assert.Contains("object smokeEffect", shows[7]);
	}

	[Fact]
	public void SniperButtonTogglesScope()
	{
		const string sniper = "touch 0 1220 330; release 0; wait 2; show; ";
		string[] shows = Game.Shows(new Game().Mission(sniper + sniper));
		// One press zooms to fov 10 with the scope overlay, and a second press restores fov 40 and
		// the pointer.
		Assert.Contains("fov 10", shows[1]);
		Assert.Contains("texture snipper (0, 0, 1280, 720)", shows[1]);
		Assert.DoesNotContain("texTargetPointer", shows[1]);
		Assert.Contains("fov 40", shows[2]);
		Assert.DoesNotContain("texture snipper", shows[2]);
		Assert.Contains("texTargetPointer", shows[2]);
	}

	[Fact]
	public void PauseDialogResumesOrLoadsMenuOrRestarts()
	{
		const string pause = "touch 0 1200 140; release 0; wait 2; ";
		// The touch at (800, 300) lies inside texResume, since 518.4 ≤ 800 ≤ 1158.4 and 216 ≤ 300
		// ≤ 396.
		string[] shows = Game.Shows(new Game().Mission(pause + "show; touch 0 800 300; release 0; wait 1; show; " + pause + "touch 0 800 450; release 0; wait 1"));
		Assert.Contains("object pause", shows[1]);
		Assert.Contains("object myadds(Clone)", shows[1]);
		Assert.Contains("volume 0", shows[1]);
		Assert.DoesNotContain("object heliAudio", shows[1]);
		Assert.Contains("button texResume (518.4, 216, 640, 180)", shows[1]);
		Assert.Contains("sound buttonClick", shows[1]);
		Assert.DoesNotContain("object pause", shows[2]);
		Assert.Contains("volume 1", shows[2]);
		// Pausing again and touching (800, 450) loads level 1, the menu.
		Assert.EndsWith("level 1\n", shows[2]);

		// Touching (800, 520) in the pause dialog reloads the mission as level 2.
		Assert.EndsWith("level 2\n", new Game().Mission(pause + "touch 0 800 520; release 0; wait 1"));
		Assert.DoesNotContain("myadds", new Game().Mission(pause + "show", editor: true));
	}

	[Fact]
	public void DeathShowsGameOverAndSavesBestScoreWithoutLoweringIt()
	{
		// The 21700-frame wait after the single kill lasts until the player dies.
		string killAndDie = "wait 320; " + Game.Fire(10) + "wait 21700; show; ";
		var game = new Game();
		string[] shows = Game.Shows(game.Mission(killAndDie + "touch 0 800 450; release 0; wait 1"));
		Assert.Contains("texture Game_Over", shows[1]);
		// The y value 300 lies inside texRestart's 216–396 but above texMenu's 324, while 450 lies
		// only inside texMenu's 324–504. So the first run returns to level 1 and the second
		// reloads level 2.
		Assert.Contains("button texRestart (518.4, 216, 640, 180)", shows[1]);
		Assert.Contains("button texMenu (518.4, 324, 640, 180)", shows[1]);
		Assert.Contains("object killed", shows[1]);
		Assert.Equal(1, Count(shows[1], "object myadds(Clone)"));
		Assert.DoesNotContain("EnemyMuzzleFlash", shows[1]);
		Assert.DoesNotContain("Fire_standing", shows[1]);
		Assert.EndsWith("level 1\n", shows[1]);
		// A score of 20 over an empty prefs file is saved as the best.
		Assert.Contains("bestScore=20", File.ReadAllText(game.Prefs));

		game = new Game();
		File.WriteAllText(game.Prefs, "bestScore=50\n");
		shows = Game.Shows(game.Mission(killAndDie + "touch 0 800 300; release 0; wait 1"));
		Assert.Contains("label \"Score : 20\"", shows[1]);
		Assert.Contains("label \"Best : 50\"", shows[1]);
		Assert.EndsWith("level 2\n", shows[1]);
		// The lower score of 20 leaves the stored best of 50 unchanged.
		Assert.Contains("bestScore=50", File.ReadAllText(game.Prefs));
	}
}
