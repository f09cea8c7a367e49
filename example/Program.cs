// The start, doing the host's part: Unity would load the game's three scenes, which are not
// written here. This program makes each level's objects, components, clips and field values, as
// the scenes and the inspector would, and hands them to the engine stand-in's frame loop, which
// reads the typed commands of shared/design.md from standard input.
// Usage: example [--editor] [--prefs FILE]
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		// The order of the builders sets their level numbers: Splash is level 0, which Run loads
		// first, MainMenu is 1 and Mission is 2. After that, commands are read from standard input
		// until the input ends or the game quits.
		Engine.Run(args, Console.In, Splash, MainMenu, Mission);
	}

	// Level 0: the splash screen.
	static void Splash()
	{
		// The splash texture is sized to the screen, which this engine reports as 1280 by 720.
		new GameObject("SplashScreen").AddComponent<SplashScreen>().splashTexture = new Texture2D(Screen.width, Screen.height) { name = "splash" };
	}

	// Level 1: the main menu and its music.
	static void MainMenu()
	{
		GameObject music = Make("MenuAudio", Vector3.zero);
		// MenuAudio, set below, refers to this object and its source. The AudioSource added to the
		// Menu object next is a second, separate one.
		Loop(music, "menuMusic");
		GameObject menuObject = Make("Menu", Vector3.zero);
		menuObject.AddComponent<AudioSource>();
		Menu menu = menuObject.AddComponent<Menu>();
		menu.mySkin = Skin(1);
		menu.buttonClick = new AudioClip("buttonClick");
		menu.MenuAudio = music;
	}

	// Level 2: the mission. The player orbits the enemy base; what it can shoot stands beyond the
	// base, so the crosshair comes onto each thing in turn as the orbit drifts.
	static void Mission()
	{
		Vector3 center = new Vector3(100, -12, -40);
		GameObject enemyBase = Make("EnemyBase", center);
		// The controls start 12.5 units from the base on its -z side, and SmoothLookAt is given
		// the base as the target it turns toward.
		GameObject controls = Make("First Person Controls", center + new Vector3(0, 0, -12.5f));
		controls.AddComponent<SmoothLookAt>().target = enemyBase.transform;

		// Because the player is a child of the controls, it moves with them. Before any turn, its
		// world start is the controls' position plus 7.934039 up: (100, -4.07, -52.5).
		GameObject player = Make("Player", new Vector3(0, 7.934039f, 0), controls, "Player");
		CharacterController character = player.AddComponent<CharacterController>();
		character.radius = 1.5f;
		player.AddComponent<Camera>().fieldOfView = 40;
		player.AddComponent<AudioSource>();
		Box("Hit", Vector3.zero, new Vector3(4, 4, 4), "Hit", player);
		// This unit box sits 4 above the player and carries the same Player tag. Its transform
		// goes to the stair soldier as checkHitByEnemy near the end of Mission.
		GameObject hiTarget = Box("hiTarget", new Vector3(0, 4, 0), Vector3.one, "Player", player);
		// The second camera, tagged MainCamera, sits at the player's own position with the same
		// 40-degree field of view.
		Make("Main Camera", Vector3.zero, player, "MainCamera").AddComponent<Camera>().fieldOfView = 40;
		GameObject gun = Make("GunMachine", new Vector3(0.4f, -0.4f, 0.8f), player);
		Clip(gun, "Fire", 0.05f);
		Clip(gun, "Reload", 2);
		Headbobber bobber = gun.AddComponent<Headbobber>();
		// The engine runs neither Start nor Update on a disabled script, so the gun stays still.
		// Its midpoint is only read once something enables it. GameManager receives it below as
		// script.
		bobber.enabled = false;
		Renderer flash = Make("MuzzleFlash", new Vector3(0, 0, 0.6f), gun).AddComponent<Renderer>();

		Loop(Make("Enemybulletsound", center), "enemyGunfire");
		GameObject heliAudio = Make("heliAudio", center);
		Loop(heliAudio, "helicopter");
		GameObject pause = Make("pause", Vector3.zero);
		// Show leaves inactive objects out. As with Unity's GameObject.Find, send reaches only
		// active ones. GameManager receives both objects, as pause and killed.
		pause.SetActive(false);
		GameObject killed = Make("killed", Vector3.zero);
		killed.SetActive(false);

		// Things to shoot, each beyond the base at its own bearing.
		Box("Container", At(center, 350, 22), new Vector3(3, 3, 3), "Container");
		Box("Helicopter", At(center, 180, 25), new Vector3(4, 3, 4), "HeliEffct");
		// This shares the helicopter's spot at (100, −4.1, −65) and starts inactive. GameManager
		// holds it as smokeEffect.
		GameObject smokeEffect = Make("smokeEffect", At(center, 180, 25));
		smokeEffect.SetActive(false);
		Box("Sandbags", At(center, 160, 20), new Vector3(3, 1.5f, 3), "Sandbags");
		Box("HeliPad", At(center, 290, 22), new Vector3(4, 1.5f, 4), "HeliPad");
		Box("WoodenTower", At(center, 245, 20), new Vector3(3, 12, 3), "WoodenTower");
		Box("Ground", At(center, 320, 22), new Vector3(4, 1.5f, 4));
		// The HeliSoldier is only 8 units out, inside the ring of targets. Clip adds an Animation
		// component for it, since Box adds none.
		GameObject heliSoldier = Box("HeliSoldier", At(center, 200, 8), new Vector3(3, 2, 3), "HeliEnmies");
		Clip(heliSoldier, "Daying_squat", 1.5f);

		// Prefabs are kept under one inactive object, as assets would be.
		GameObject prefabs = Make("Prefabs", Vector3.zero);
		prefabs.SetActive(false);
		// Each prefab is made as a child of the inactive Prefabs object, so none of them is active
		// in the hierarchy, whatever its own flag says.
		Func<string, GameObject> prefab = name => Make(name, Vector3.zero, prefabs);
		// This one flash object is shared by the rifle, ground and tower enemies.
		GameObject enemyFlash = prefab("EnemyMuzzleFlash");

		GameManager game = player.AddComponent<GameManager>();
		game.myadds = prefab("myadds");
		game.pause = pause;
		game.killed = killed;
		game.prefebFireEffect = prefab("FireEffect");
		game.prefebTerrain = prefab("TerrainEffect");
		game.metal = prefab("MetalEffect");
		game.bloodSplash = prefab("BloodSplash");
		game.wood = prefab("WoodEffect");
		game.Regdoll = prefab("Ragdoll");
		game.LauncherRegdoll = prefab("LauncherRagdoll");
		game.dust = prefab("Dust");
		game.heiSmokeEffect = prefab("HeliSpark");
		game.GunMachine = gun;
		game.heliAudio = heliAudio;
		game.smokeEffect = smokeEffect;
		game.guiSkin = Skin(3);
		game.character = character;
		game.muzzleFlash = flash;
		game.script = bobber;
		game.ReloadSound = new AudioClip("reload");
		game.FireSound = new AudioClip("fire");
		game.playerBurstSound = new AudioClip("emptyGun");
		game.metalSound = new AudioClip("metal");
		game.concreteSound = new AudioClip("concrete");
		game.shellSound = new AudioClip("shell");
		game.woodSound = new AudioClip("wood");
		game.circleBackSound = new AudioClip("circleBack");
		game.ctAffirmSound = new AudioClip("ctAffirm");
		game.allQuietSound = new AudioClip("allQuiet");
		game.anyoneSeeAnythingSound = new AudioClip("anyoneSeeAnything");
		game.nothingHappeningOverHereSound = new AudioClip("nothingHappeningOverHere");
		game.ctEnemysSound = new AudioClip("ctEnemys");
		game.hit1EnemyDownSound = new AudioClip("hit1EnemyDown");
		game.hit2GoodShotCommanderSound = new AudioClip("hit2GoodShotCommander");
		game.hit3WellDoneSound = new AudioClip("hit3WellDone");
		game.buttonclick = new AudioClip("buttonClick");
		game.explosionSound = new AudioClip("explosion");

		// Since all three enemy kinds are built under Prefabs, they stay inactive templates; the
		// spawner is the only thing given them.
		GameObject rifleObject = Enemy("Rifle_enemy", "Enemy2", prefabs);
		RifleEnmey rifle = rifleObject.AddComponent<RifleEnmey>();
		rifle.model = rifleObject.transform;
		rifle.muzzelFlash = enemyFlash;
		rifle.muzzelFlashPosition = Make("MuzzlePosition", new Vector3(0, 0.5f, 0.8f), rifleObject);
		rifle.idleAnim = Clip(rifleObject, "Idle", 1);
		rifle.attackAnim = Clip(rifleObject, "Fire_standing", 0.5f);
		// The attack distances are 30 for the rifle enemy, 25 for the ground enemy and 13 for the
		// stair soldier.
		rifle.attackDist = 30;

		GameObject groundObject = Enemy("Ground_enemy", "Enemy3", prefabs);
		Rifle_GroundEnemy ground = groundObject.AddComponent<Rifle_GroundEnemy>();
		ground.player = player.transform;
		ground.model = groundObject.transform;
		ground.muzzelFlash = enemyFlash;
		ground.muzzelFlashPosition = Make("MuzzlePosition", new Vector3(0, 0.5f, 0.8f), groundObject);
		ground.moveAnim = Clip(groundObject, "Run", 0.7f);
		ground.attackAnim = Clip(groundObject, "Fire_standing", 0.5f);
		ground.dieAnim = Clip(groundObject, "Daying_on_back", 1);
		ground.zombieFootStep = new AudioClip("footStep");
		ground.zombieAttack1 = new AudioClip("zombieAttack1");
		ground.zombieAttack2 = new AudioClip("zombieAttack2");
		ground.attackDist = 25;

		GameObject launcherObject = Enemy("Launcher_enemy", "Enemy1", prefabs);
		LauncherEnemy launcher = launcherObject.AddComponent<LauncherEnemy>();
		launcher.model = launcherObject.transform;
		launcher.attackAnim = Clip(launcherObject, "Fire_rocket", 1);
		launcher.dieAnim = Clip(launcherObject, "MRG_Fire_squat", 1);
		launcher.rocketPostion = Make("rocketPostion", new Vector3(0, -3.4f, 1), launcherObject);
		Make("Rocket", new Vector3(0, 0.5f, 0.3f), launcherObject).AddComponent<RocketCollision>();
		// The launcher reuses the ground enemy's three AudioClip objects rather than new ones.
		launcher.zombieFootStep = ground.zombieFootStep;
		launcher.zombieAttack1 = ground.zombieAttack1;
		launcher.zombieAttack2 = ground.zombieAttack2;

		EnemyInstantiate spawner = Make("EnemyInstantiate", Vector3.zero).AddComponent<EnemyInstantiate>();
		// Of the seven slots, enemy1, 2, 4 and 5 get the rifle template, 3 and 6 the ground one,
		// and 7 the launcher.
		spawner.enemy1 = rifleObject;
		spawner.enemy2 = rifleObject;
		spawner.enemy3 = groundObject;
		spawner.enemy4 = rifleObject;
		spawner.enemy5 = rifleObject;
		spawner.enemy6 = groundObject;
		spawner.enemy7 = launcherObject;
		// enmPos2 lies 28 out on bearing 140: (118, −4.1, −61.45).
		spawner.enmPos2 = Make("enmPos2", At(center, 140, 28)).transform;
		spawner.enmPos3 = Make("enmPos3", At(center, 235, 30)).transform;

		// The tower enemy runs in from the smoke down in a trench, climbs the stair and walks to its
		// post.
		Vector3 trench = new Vector3(0, -4, 0), runPoint = At(center, 100, 26) + trench;
		// With no parent, unlike the spawned kinds, the tower enemy is active in the scene from
		// the first frame. It starts 34 out on bearing 100, 4 below ground at y −8.1.
		GameObject towerObject = Enemy("TowerEnemy", "TowerEnemy", null);
		towerObject.transform.position = At(center, 100, 34) + trench;
		TowerEnemy tower = towerObject.AddComponent<TowerEnemy>();
		// The runPoint is 26 out on bearing 100, lowered into the trench: (125.6, −8.1, −44.51).
		// The stairPoint is 6 above that, at y −1.9 on the same spot.
		tower.runPoint = Make("runPoint", runPoint).transform;
		tower.stairPoint = Make("stairPoint", runPoint + new Vector3(0, 6, 0)).transform;
		// The walkPoint has no trench offset, so it sits at ground height −4.1, 24 out on the same
		// bearing.
		tower.walkPoint = Make("walkPoint", At(center, 100, 24)).transform;
		tower.model = towerObject.transform;
		tower.muzzelFlash = enemyFlash;
		tower.muzzelFlashPosition = Make("MuzzlePosition", new Vector3(0, 0.5f, 0.8f), towerObject);
		tower.moveAnim = Clip(towerObject, "Run", 0.7f);
		tower.attackAnim = Clip(towerObject, "Fire_standing", 0.5f);
		tower.dieAnim = Clip(towerObject, "Daying_on_back", 1);
		tower.idleAnim = Clip(towerObject, "Idle", 1);
		// This clip is only added to the Animation; no field keeps it.
		Clip(towerObject, "Climbing_ladder_up", 1);
		tower.runDist = 1;
		tower.stairDist = 3;
		tower.moveDist = 1.5f;

		// The stair soldier climbs up inside the base until the player is in range.
		GameObject soldierObject = Enemy("StairSoldier", "Untagged", null);
		soldierObject.transform.position = center;
		StairSoldierAI soldier = soldierObject.AddComponent<StairSoldierAI>();
		soldier.player = player.transform;
		soldier.checkHitByEnemy = hiTarget.transform;
		soldier.model = soldierObject.transform;
		soldier.moveAnim = Clip(soldierObject, "Climb", 1);
		soldier.attackAnim = Clip(soldierObject, "Fire_standing", 0.5f);
		soldier.idleAnim = Clip(soldierObject, "Idle", 1);
		soldier.attackDist = 13;
		soldier.flame = prefab("Flame");
		soldier.posGo = Make("FlamePosition", new Vector3(0, 0.5f, 0.8f), soldierObject).transform;
		// The tower enemy is handed the stair soldier's script as AIScriptInvoke.
		tower.AIScriptInvoke = soldier;
	}

	static GameObject Make(string name, Vector3 localPosition, GameObject parent = null, string tag = "Untagged")
	{
		var o = new GameObject(name) { tag = tag };
		if (parent != null)
			o.transform.parent = parent.transform;
		// The local position is set after parenting, so the offset is measured from the parent. In
		// Unity, assigning a parent keeps the world position, which would shift an offset set
		// earlier.
		o.transform.localPosition = localPosition;
		return o;
	}

	static GameObject Box(string name, Vector3 localPosition, Vector3 size, string tag = "Untagged", GameObject parent = null)
	{
		GameObject o = Make(name, localPosition, parent, tag);
		// The collider size is the box's full extent, for example 3 by 12 by 3 for the
		// WoodenTower.
		o.AddComponent<BoxCollider>().size = size;
		return o;
	}

	// An enemy: a man-sized box with a rigidbody that floats, an animation and a voice.
	static GameObject Enemy(string name, string tag, GameObject parent)
	{
		GameObject o = Box(name, Vector3.zero, new Vector3(1, 2, 1), tag, parent);
		o.AddComponent<Rigidbody>().useGravity = false;
		o.AddComponent<Animation>();
		o.AddComponent<AudioSource>();
		return o;
	}

	// On the ground at that bearing (degrees from +z) and distance from the centre.
	static Vector3 At(Vector3 center, float bearing, float distance)
	{
		// The center's y is ignored, and every point comes out at ground height −4.1. Since sin(90
		// − b) equals cos b, bearing 0 lies toward +z and 90 toward +x.
		return new Vector3(center.x + distance * Mathf.Sin(bearing * Mathf.Deg2Rad), -4.1f, center.z + distance * Mathf.Sin((90 - bearing) * Mathf.Deg2Rad));
	}

	static AnimationClip Clip(GameObject o, string name, float length)
	{
		// Any Animation already on the object, such as the one Enemy adds, is reused, so later
		// clips join the same component instead of adding another one.
		var clip = new AnimationClip(name, length);
		(o.animation ?? o.AddComponent<Animation>()).AddClip(clip, name);
		return clip;
	}

	static void Loop(GameObject o, string clip)
	{
		// Each call adds a new AudioSource, even when the object already has one, and starts it
		// right away.
		AudioSource source = o.AddComponent<AudioSource>();
		source.clip = new AudioClip(clip);
		source.Play();
	}

	static GUISkin Skin(int styles)
	{
		var skin = new GUISkin();
		// Every slot gets a new GUIStyle, so no entry is null. The menu's skin has 1 style and the
		// game's has 3.
		skin.customStyles = new GUIStyle[styles];
		for (int i = 0; i < styles; i++)
			skin.customStyles[i] = new GUIStyle();
		return skin;
	}
}
