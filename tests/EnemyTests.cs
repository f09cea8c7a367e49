/*
 * Plays missions of the game and checks enemy spawning, movement, animation clips, rockets, sounds
 * and the health they take from the player, all read from show text. Each mission is a script of
 * wait, show, send, touch and release commands. Wound compares two otherwise identical runs to
 * measure one attack's damage.
 */
using Xunit;

public class EnemyTests
{
	/// <summary>
	/// The show line of the Enemy2-tagged object standing at its rifle spot; the spawner test uses
	/// its absence and return to follow that slot.
	/// </summary>
	const string Rifle2 = "tag Enemy2 at (118, -4.1, -61.45)";

	// Health lost to one shot: the same run with and without the shot, one frame later.
	static float Wound(int frame, string send)
	{
		float before = Game.Health(new Game().Mission("wait " + frame + "; show"));
		return before - Game.Health(new Game().Mission("wait " + (frame - 1) + "; send " + send + "; wait 1; show"));
	}

	[Fact]
	public void SpawnerFillsSlotsReplacesShotEnemiesAndRespawnsSlotsTwoAndSevenInTurn()
	{
		// Per the assertions below, after the first volley a ragdoll appears and Enemy2 is
		// replaced elsewhere. The launcher is gone in shows[3] and shows[5] and back in shows[6].
		// The rifle slot stays empty through shows[7] and is filled again in shows[8].
		string[] shows = Game.Shows(new Game().Mission("wait 1; show; wait 319; " + Game.Fire(10) + "wait 1; show; wait 77; " + Game.Fire(10) + "wait 1; show; wait 309; "
			+ Game.Fire(10) + "wait 1; show; wait 30; show; wait 20; show; wait 580; show; wait 20; show"));
		Assert.Equal(7, System.Text.RegularExpressions.Regex.Matches(shows[1], "tag Enemy\\d").Count);
		Assert.Contains("object Ragdoll(Clone)", shows[2]);
		Assert.Contains("tag Enemy2 at (66.17, -4.08, -44.68)", shows[2]);
		Assert.DoesNotContain("Launcher_enemy(Clone)", shows[3]);
		Assert.DoesNotContain(Rifle2, shows[4]);
		Assert.DoesNotContain("Launcher_enemy(Clone)", shows[5]);
		Assert.Contains("Launcher_enemy(Clone) tag Enemy1 at (75.43, -4.1, -57.21)", shows[6]);
		Assert.DoesNotContain(Rifle2, shows[6]);
		Assert.DoesNotContain(Rifle2, shows[7]);
		Assert.Contains(Rifle2, shows[8]);
	}

	[Fact]
	public void RifleEnemyIdlesOutOfRangeAndShootsInRange()
	{
		string[] shows = Game.Shows(new Game().Mission("show; wait 61; show; wait 569; show"));
		// The newline after the clip name means Fire_standing is the only clip playing on that
		// enemy.
		Assert.Contains(Rifle2 + " clips Fire_standing\n", shows[1]);
		Assert.Contains("object EnemyMuzzleFlash(Clone)", shows[1]);
		Assert.Contains("tag Enemy2 at (133.38, -4.12, -30.32) clips Idle\n", shows[2]);
		// The player came into its range and left it again: it stops shooting.
		Assert.Contains("tag Enemy2 at (133.38, -4.12, -30.32) clips Idle\n", shows[3]);
		Assert.InRange(Wound(100, "Rifle_enemy(Clone) Anim"), 0.03f, 0.05f);
	}

	[Fact]
	public void GroundEnemyRunsTowardThePlayerThenStopsAndShoots()
	{
		string[] shows = Game.Shows(new Game().Mission("wait 1; show; wait 60; show; wait 340; show; wait 30; show"));
		// The line ends right after the position, so no clip is playing yet at frame 1.
		Assert.Contains("tag Enemy3 at (65.65, -4.12, -48.07)\n", shows[1]);
		Assert.Contains("tag Enemy3 at (74.22, -4.12, -48.05) clips Run\n", shows[2]);
		// The position is the same in shows[3] and shows[4], 30 frames apart, so the enemy has
		// stopped. It moved from x 74.22 to 90.17 between shows[2] and shows[3].
		Assert.Contains("tag Enemy3 at (90.17, -4.12, -47.63) clips", shows[3]);
		Assert.Contains("tag Enemy3 at (90.17, -4.12, -47.63) clips Fire_standing", shows[4]);
		Assert.InRange(Wound(100, "Ground_enemy(Clone) Anim"), 0.01f, 0.03f);
	}

	[Fact]
	public void LauncherFiresRocketsThatHideOnThePlayerOrAWoodenTower()
	{
		string[] shows = Game.Shows(new Game().Mission("wait 20; show; wait 29; show; wait 2; show; wait 206; show; wait 2; show; wait 77; show; wait 2; show; "
			+ "wait 171; show; wait 2; show"));
		Assert.Contains("object Rocket(Clone) tag Rocket", shows[1]);
		Assert.Contains("object Rocket(Clone) tag Rocket at (101.01, -4.5, -52.59)", shows[2]);
		Assert.DoesNotContain("Rocket(Clone)", shows[3]);
		Assert.DoesNotContain("Rocket(Clone)", shows[4]);
		Assert.Contains("object Rocket(Clone)", shows[5]);
		Assert.Contains("object Rocket(Clone) tag Rocket at (136.94, 0.19", shows[6]);
		Assert.DoesNotContain("Rocket(Clone)", shows[7]);
		Assert.Contains("object Rocket(Clone) tag Rocket at (82.99, -6.36", shows[8]);
		Assert.DoesNotContain("Rocket(Clone)", shows[9]);
		// A rocket hitting the tower while an older one is still in flight hides itself, not the older one.
		shows = Game.Shows(new Game().Mission("wait 440; send Launcher_enemy(Clone) Anim; wait 70; show"));
		Assert.Contains("object Rocket(Clone) tag Rocket at (122.92, -0.26, -21.65)", shows[1]);
		Assert.DoesNotContain("(83.61, -6.21, -49.86)", shows[1]);
		// One launcher attack costs between 3.87 and 3.9 health, far more than the rifle's 0.03 to
		// 0.05.
		Assert.InRange(Wound(100, "Launcher_enemy(Clone) Anim"), 3.87f, 3.9f);
	}

	[Fact]
	public void TowerEnemyRunsClimbsWalksThenAttacks()
	{
		string[] shows = Game.Shows(new Game().Mission("show; wait 60; show; wait 147; show; wait 30; show"));
		Assert.Contains("object TowerEnemy tag TowerEnemy at (133.45, -8.1, -45.76) clips Run", shows[1]);
		Assert.Contains("object TowerEnemy tag TowerEnemy at (126.5, -7.88, -44.51) clips Climbing_ladder_up", shows[2]);
		Assert.Contains("object TowerEnemy tag TowerEnemy at (126.42, -4.96, -44.51) clips Run", shows[3]);
		Assert.Contains("object TowerEnemy tag TowerEnemy at (124.85, -4.96, -44.35) clips Fire_standing", shows[4]);
		Assert.InRange(Wound(100, "TowerEnemy Anim"), 0.01f, 0.03f);
	}

	[Fact]
	public void StairSoldierClimbsIntoRangeThenIdlesAndItsAttackWounds()
	{
		string[] shows = Game.Shows(new Game().Mission("show; wait 400; show; send StairSoldier Attack; show"));
		// Only the first line of the StairSoldier entry is checked, so a "clips Climb" belonging
		// to another object cannot satisfy it.
		Assert.Contains("clips Climb", shows[1].Substring(shows[1].IndexOf("object StairSoldier")).Split('\n')[0]);
		Assert.Contains("object StairSoldier at (100, -7.63, -40) clips Idle", shows[2]);
		Assert.Contains("object Flame(Clone)", shows[3]);
		Assert.InRange(Wound(400, "StairSoldier Attack"), 0.005f, 0.025f);
	}

	[Fact]
	public void PauseStopsEnemyFireAndResumeStartsItAgain()
	{
		// The touch at (1200, 140) is the pause press and the one at (800, 300) resumes. Each
		// finger is released at once, and that release is what a GUI button takes as its click.
		string[] shows = Game.Shows(new Game().Mission("wait 100; touch 0 1200 140; release 0; wait 120; show; touch 0 800 300; release 0; wait 10; show"));
		Assert.DoesNotContain("clips", shows[1]);
		Assert.DoesNotContain("EnemyMuzzleFlash", shows[1]);
		Assert.DoesNotContain("Rocket(Clone)", shows[1]);
		Assert.Contains("clips Fire_standing", shows[2]);
	}

	[Fact]
	public void AnimationEventsPlayVoicesSoundsAndEffects()
	{
		var game = new Game();
		string[] shows = Game.Shows(game.Mission("wait 20; show; send Player PlayFirstVoiceSound; send Player PlaySeconVoiceSound; send Player PlayThirdVoiceSound; "
			+ "send Player PlayForthVoiceSound; send Player PlayFithVoiceSound; send Player PlaySixthVoiceSound; send Player Explosion; "
			+ "send Ground_enemy(Clone) ZombieHitPlayer; send Launcher_enemy(Clone) ZombieRun; wait 5; show; "
			+ "send Player shake; send Player shake; send Player shake; wait 5; show; touch 0 1200 140; release 0; wait 60; send Rifle_enemy(Clone) ShowMuzzleEffect; show; wait 1; show"));
		// The sounds print in the order of the sends: the six voice messages, Explosion,
		// ZombieHitPlayer and ZombieRun. A sound added or lost anywhere shifts this tail.
		Assert.EndsWith("sound circleBack\nsound ctAffirm\nsound allQuiet\nsound anyoneSeeAnything\nsound nothingHappeningOverHere\nsound ctEnemys\n"
			+ "sound explosion\nsound zombieAttack1\nsound footStep\n", shows[1]);
		// The gun's height is still -4.47 before the shake messages and differs after the three
		// shakes.
		Assert.Equal(-4.47f, Game.At(shows[2], "GunMachine")[1]);
		Assert.NotEqual(-4.47f, Game.At(shows[3], "GunMachine")[1]);
		// ShowMuzzleEffect is sent while the game is paused, yet it still makes a flash and logs
		// "Muzzle Flash"; one frame later the flash is gone.
		Assert.Contains("object EnemyMuzzleFlash(Clone)", shows[4]);
		Assert.Contains("Muzzle Flash", game.Log);
		Assert.DoesNotContain("EnemyMuzzleFlash", shows[5]);
	}
}
