/*
 * Builds in code the objects that the game's scripts expect to find. Register gives the engine a
 * builder for each of the three scenes and creates the zombie, bullet and effect prefabs, which
 * RegisterPrefab takes out of the scene and keeps for Resources.Load. A builder runs later, when
 * Engine.LoadPending loads its level; loading is set during the build, so no Awake runs until
 * every object and reference is in place. Make, Label and With are the shared helpers, and both
 * level scenes come from Level, the asylum one adding a single extra object.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The engine's scene files are not written: the host builds the three scenes and the prefabs in
/// code, with the names, tags and wiring that the scripts look up. Models, sounds and effects are
/// blank placeholders.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("Main Menu", MainMenu);
		Engine.RegisterScene("Demo Scene", () => Level(false));
		Engine.RegisterScene("Asylum Scene", () => Level(true));

		// Each zombie is built in the live scene and then moved into the prefab table; none of its
		// scripts has woken, so the removal sends no OnDestroy.
		foreach (string kind in new[] { "Zombie Male", "Zombie Fat", "Zombie Female" })
		{
			GameObject zombie = Make(kind, null, 0, 0, 0, "Zombie");
			zombie.AddComponent<Zombie>();
			zombie.AddComponent<CapsuleCollider>();
			zombie.AddComponent<Animation>();
			zombie.AddComponent<AudioSource>();
			zombie.AddComponent<NavMeshAgent>();
			GameObject head = Make("Head", zombie, 0, 1.7f, 0);
			// When this field is public, Instantiate re-points it at the copied root, so a clone's
			// head refers to its own zombie rather than to this prefab.
			head.AddComponent<ZombieHead>().zombie = zombie;
			head.AddComponent<Collider>();
			Engine.RegisterPrefab(kind, zombie);
		}
		GameObject bullet = Make("Bullet", null, 0, 0, 0, "Bullet");
		bullet.AddComponent<Rigidbody>();
		bullet.AddComponent<Collider>();
		Engine.RegisterPrefab("Bullet", bullet);
		foreach (string effect in new[] { "Pistol Muzzle", "Carbine Muzzle", "SMG Muzzle", "Ray Gun Muzzle", "BloodSplatEffect" })
		{
			Engine.RegisterPrefab(effect, Make(effect, null, 0, 0, 0));
		}
	}

	static GameObject Make(string name, GameObject parent, float x, float y, float z, string tag = "Untagged")
	{
		GameObject g = new GameObject(name);
		g.tag = tag;
		// With the engine's Transform, localPosition is added to the parent's world position, so
		// the head at 1.7 sits 1.7 above the zombie's origin.
		g.transform.parent = parent == null ? null : parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static UILabel Label(string name, GameObject parent, string text, bool active = true)
	{
		UILabel label = Make(name, parent, 0, 0, 0).AddComponent<UILabel>();
		label.text = text;
		label.gameObject.SetActive(active);
		return label;
	}

	/// <summary>A script on a new object, with its public player field pointed at the player.</summary>
	static T With<T>(string name, GameObject parent, GameObject player, float x = 0, float z = 0) where T : Component, new()
	{
		T script = Make(name, parent, x, 0, z).AddComponent<T>();
		// Only a public field named exactly "player" is found; types without one get no wiring,
		// and passing null, as the menu buttons do, leaves it null.
		FieldInfo field = typeof(T).GetField("player");
		if (field != null)
		{
			field.SetValue(script, player);
		}
		return script;
	}

	static void MainMenu()
	{
		GameObject cam = Make("Menu Camera", null, 0, 2, -10, "MainCamera");
		cam.AddComponent<Camera>();
		GameObject scene = Make("Scene", null, 0, 0, 0);
		Make("Moon", scene, 40, 60, 200).AddComponent<BillboardMoon>().cam = cam;
		GameObject fire = Make("Fire", scene, 0, 0, 5);
		ParticleSystem particles = fire.AddComponent<ParticleSystem>();
		particles.startColor = new Color(1, 0.5f, 0, 0.1f);
		particles.emissionRate = 10;
		Light light = fire.AddComponent<Light>();
		light.intensity = 0.5f;
		light.range = 5;
		fire.AddComponent<AudioSource>();
		// All four helpers share one particle system and light, each raising one property from the
		// values set above: alpha 0.1 to 0.5 at 0.1 per second takes 4 seconds, emission 10 to 50
		// takes 8, intensity 0.5 to 2 takes 3, range 5 to 15 takes 5.
		fire.AddComponent<Fire>().particles = new List<ParticleHelper>
		{
			new ParticleHelper { particles = particles, light = light, varyAlpha = true, maxAlpha = 0.5f, alphaRate = 0.1f },
			new ParticleHelper { particles = particles, light = light, varyEmission = true, maxEmission = 50, emissionRate = 5 },
			new ParticleHelper { particles = particles, light = light, varyIntensity = true, maxIntensity = 2, intensityRate = 0.5f },
			new ParticleHelper { particles = particles, light = light, varyRange = true, maxRange = 15, rangeRate = 2 },
		};
		fire.AddComponent<FireAudio>();
		Make("Fade In Audio", null, 0, 0, 0).AddComponent<FadeInAudio>();

		GameObject loading = Label("Loading Label", null, "Loading...", false).gameObject;
		DemoButton demo = With<DemoButton>("Demo Button", null, null);
		FullGameButton full = With<FullGameButton>("Full Game Button", null, null);
		GameObject exit = With<ExitButton>("Exit Button", null, null).gameObject;
		// Both level buttons share this list, the scene parent and the hidden loading label.
		List<GameObject> gui = new List<GameObject> { demo.gameObject, full.gameObject, exit };
		demo.gui = gui;
		demo.sceneParent = scene;
		demo.loadingLabel = loading;
		full.gui = gui;
		full.sceneParent = scene;
		full.loadingLabel = loading;
	}

	static void Level(bool asylum)
	{
		if (asylum)
		{
			Make("Asylum Level", null, 0, 0, 0);
		}
		// Barricade.OnTriggerStay compares the other object's name with "Player", so this name
		// drives the repair prompt.
		GameObject player = Make("Player", null, 0, 0, 0, "Player");
		Client c = player.AddComponent<Client>();
		player.AddComponent<AudioSource>();
		player.AddComponent<Collider>();
		// Every public AudioClip field of Client gets a blank clip named after that field.
		foreach (FieldInfo field in typeof(Client).GetFields())
		{
			if (field.FieldType == typeof(AudioClip))
			{
				field.SetValue(c, new AudioClip { name = field.Name });
			}
		}

		// Camera.main returns the first active object tagged MainCamera; the menu camera no longer
		// exists once this level has replaced the menu scene.
		GameObject cam = Make("Main Camera", player, 0, 1.6f, 0, "MainCamera");
		c.mainCamera = cam.AddComponent<Camera>();
		string[] guns = { "Pistol", "Knife", "Carbine", "QK", "SMG", "Ray Gun" };
		float[,] offsets = { { 0.005f, -0.021f, 0 }, { 0, -0.05f, 0.1f }, { 0.02f, -0.09f, 0.05f }, { 0.03f, -0.09f, 0.02f }, { 0.03f, -0.1f, 0 }, { 0.005f, -0.021f, 0 } };
		List<GameObject> muzzles = new List<GameObject>();
		List<GameObject> dots = new List<GameObject>();
		for (int i = 0; i < guns.Length; i++)
		{
			GameObject parent = Make(guns[i], cam, offsets[i, 0], offsets[i, 1], offsets[i, 2]);
			parent.AddComponent<Animation>();
			// Only the pistol starts drawn.
			parent.SetActive(i == 0);
			c.weaponParents.Add(parent);
			// The knife, index 1, gets no muzzle or dot, so both lists hold five entries with
			// shifted indices: the carbine is muzzles[1], the ray gun muzzles[4].
			if (i != 1)
			{
				muzzles.Add(Make(guns[i] + " Muzzle Position", parent, 0, 0.02f, 0.3f));
				dots.Add(Make(guns[i] + " Dot", parent, 0, 0.03f, 0.2f));
			}
		}
		c.pistolParent = c.weaponParents[0];
		c.knifeParent = c.weaponParents[1];
		c.carbineParent = c.weaponParents[2];
		c.qkParent = c.weaponParents[3];
		c.smgParent = c.weaponParents[4];
		c.rayGunParent = c.weaponParents[5];
		c.knifeParent.AddComponent<Knife>();
		c.knifeParent.AddComponent<Collider>();
		c.pistolMuzzlePosition = muzzles[0];
		c.carbineMuzzlePosition = muzzles[1];
		c.qkMuzzlePosition = muzzles[2];
		c.smgMuzzlePosition = muzzles[3];
		c.rayGunMuzzlePosition = muzzles[4];
		c.pistolDot = dots[0];
		c.carbineDot = dots[1];
		c.qkDot = dots[2];
		c.smgDot = dots[3];
		c.rayGunDot = dots[4];

		RoundManager rm = With<RoundManager>("Round Manager", null, player);
		c.roundManager = rm.gameObject;
		for (int i = 1; i <= 15; i++)
		{
			// Fifteen points 24 degrees apart on a circle of radius 40; i = 15 gives 2π, about
			// (40, 0, 0). Each spawnPointN field is looked up by name.
			double angle = i * 2 * Math.PI / 15;
			GameObject point = Make("Spawn Point " + i, null, (float)(40 * Math.Cos(angle)), 0, (float)(40 * Math.Sin(angle)));
			typeof(RoundManager).GetField("spawnPoint" + i).SetValue(rm, point);
		}
		// RaycastAll treats each enabled collider as a level plane through its object's height, so
		// the ground is the plane y = 0.
		Make("ground", null, 0, 0, 0).AddComponent<Collider>();
		Make("Reticle", null, 0, 5, 10).AddComponent<ReticleMovement>();

		for (int i = 1; i <= 5; i++)
		{
			// Five barricades 72 degrees apart at radius 12; i = 5 stands near (12, 0, 0) and its
			// room trigger near (16, 0, 0), farther out on the same line.
			double angle = i * 2 * Math.PI / 5;
			float x = (float)Math.Cos(angle), z = (float)Math.Sin(angle);
			// The name "Wood Barricade N" is what Barricade.OnTriggerStay switches on to choose
			// RepairBarricadeN.
			Barricade barricade = With<Barricade>("Wood Barricade " + i, null, player, 12 * x, 12 * z);
			barricade.gameObject.tag = "Barricade";
			barricade.gameObject.AddComponent<Collider>();
			for (int plank = 1; plank <= 4; plank++)
			{
				// Planks at heights 0.4 to 1.6 all start active, so every barricade starts fully
				// nailed.
				barricade.boards.Add(Make("Plank " + plank, barricade.gameObject, 0, plank * 0.4f, 0));
			}
			typeof(Client).GetField("woodBarricade" + i).SetValue(c, barricade.gameObject);
			Make("Barricade Room " + i + " Trigger", null, 16 * x, 0, 16 * z, "Barricade Room").AddComponent<Collider>();
		}
		string[] decals = { "Carbine Decal", "QK Decal", "SMG Decal", "Ray Gun Decal" };
		for (int i = 0; i < decals.Length; i++)
		{
			// Decals at x = 3i − 4.5, giving −4.5, −1.5, 1.5 and 4.5, along z = 4.
			With<WallGun>(decals[i], null, player, 3 * i - 4.5f, 4).gameObject.AddComponent<Collider>();
		}

		GameObject ui = Make("UI Root", null, 0, 0, 0);
		With<UIManager>("UI Manager", null, null).uiRoot = ui;
		c.pointsLabel = Label("Points Label", ui, "0");
		c.currentAmmoLabel = Label("Current Ammo Label", ui, "15");
		c.totalAmmoLabel = Label("Total Ammo Label", ui, "15");
		c.roundLabel = Label("Round Label", ui, "1");
		c.pauseButton = With<PauseButton>("Pause Button", ui, player).gameObject;
		c.crosshair = Make("Crosshair Sprite", ui, 0, 1.6f, 1);
		// The pause button stays out of the HUD list, so that a second press can resume.
		c.playingGUI = new List<GameObject>
		{
			c.pointsLabel.gameObject, c.currentAmmoLabel.gameObject, c.totalAmmoLabel.gameObject, c.roundLabel.gameObject,
			With<ShootButton>("Shoot Button", ui, player).gameObject, With<ReloadButton>("Reload Button", ui, player).gameObject,
			With<ZoomButton>("Zoom Button", ui, player).gameObject, With<KnifeButton>("Knife Button", ui, player).gameObject, c.crosshair,
		};
		c.interactionButton = With<InteractionButton>("Interaction Button", ui, player).gameObject;
		// Hidden until Barricade.OnTriggerStay shows it and writes "Repair Barricade" into the
		// empty label below.
		c.interactionButton.SetActive(false);
		c.interactionLabel = Label("Interaction Label", ui, "");

		c.pausePointsAmountLabel = Label("Points Amount Label", ui, "0", false);
		c.pauseKillsAmountLabel = Label("Kills Amount Label", ui, "0", false);
		c.pauseHeadshotsAmountLabel = Label("Headshots Amount Label", ui, "0", false);
		c.pauseGUI = new List<GameObject>
		{
			c.pausePointsAmountLabel.gameObject, c.pauseKillsAmountLabel.gameObject, c.pauseHeadshotsAmountLabel.gameObject,
			With<PauseRetryButton>("Retry Button", ui, null).gameObject, With<PauseMainMenuButton>("Main Menu Button", ui, null).gameObject,
		};
		// Entries 3 and 4 are the retry and main menu buttons; With makes them active, unlike the
		// three labels, which Label already hid.
		c.pauseGUI[3].SetActive(false);
		c.pauseGUI[4].SetActive(false);
		c.survivedLabel = Label("Survived Label", ui, "", false);
		c.deadGUI = new List<GameObject>
		{
			c.survivedLabel.gameObject, Label("Game Over Label", ui, "Game Over", false).gameObject,
			Label("Purchase Full Game Label", ui, "Buy the full game for every round", false).gameObject,
		};
		// The dead screen lists its three labels and then the same five objects as the pause
		// screen, eight in all.
		c.deadGUI.AddRange(c.pauseGUI);
		c.thanksForPlayingLabel = Label("Thanks For Playing Label", ui, "Thanks for playing the demo", false).gameObject;
		c.touchLeftLabel = Label("Touch Left Label", ui, "Touch the left side to move", false).gameObject;
		c.touchRightLabel = Label("Touch Right Label", ui, "Touch the right side to look", false).gameObject;
		c.arrowSprite = Make("Arrow Sprite", ui, 0, 0, 0);
		c.arrowSprite.SetActive(false);
		c.tapLabel = Label("Tap Label", ui, "Tap to reload", false).gameObject;
		c.doubleTapLabel = Label("Double Tap Label", ui, "Double tap to switch weapons", false).gameObject;
		// Every object under UI Root is now inactive in the hierarchy, and AwakePending skips
		// those, so their scripts wake only once UI Root is activated; UI Manager sits at the root
		// and wakes with the level.
		ui.SetActive(false);
	}
}
