/*
 * Drives the host as a player would: each test builds a fresh host through Play.Start, feeds it
 * text commands (send a message to an object, wait some seconds, set a field, move the mouse),
 * then reads the scene back by object name, label text and the Player and Round Manager
 * components. Some tests also step Engine.Frame or call SendMessage directly when they need finer
 * control than a command gives. Level changes are read only after a short wait, so each load is
 * followed by "wait 0.02". The tests share static state such as Engine.Objects, IAPCross.Instance
 * and BleedBehavior.BloodAmount, which is why Play turns off xUnit parallelism.
 */
using System.Linq;
using IAPC.Android.Core;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>One test for each job in shared/JOBS.md, through the host's scenes.</summary>
public class JobTests
{
	[Fact]
	public void DemoButtonHidesTheMenuAndLoadsTheDemo()
	{
		Start();
		// The click hides every menu button and the scene backdrop and shows the loading label at
		// once, but the level name changes only after the 0.02 s wait.
		Run("send Demo Button, OnClick");
		Assert.False(Active("Demo Button") || Active("Full Game Button") || Active("Exit Button") || Active("Scene"));
		Assert.True(Active("Loading Label"));
		Run("wait 0.02");
		Assert.Equal("Demo Scene", Application.loadedLevelName);
	}

	[Fact]
	public void FullGameIsAskedForUnpaidAndOpensOnceOwned()
	{
		Start();
		// The stub store answers every purchase unpaid, so after 0.1 s the store is connected with
		// its inventory loaded, no full_game purchase exists, and the menu comes back with the
		// loading label hidden.
		Run("send Full Game Button, OnClick", "wait 0.1");
		Assert.True(IAPCross.Instance.IsConnected && IAPCross.Instance.IsInventoryLoaded);
		Assert.Null(IAPCross.Instance.GetPurchase("full_game"));
		Assert.True(Active("Full Game Button") && Active("Scene"));
		Assert.False(Active("Loading Label"));
		Assert.Equal("Main Menu", Application.loadedLevelName);
		Application.Quit();
		// Only IAPCross.Dispose clears IsConnected in the stub, so this shows that quitting
		// disposes the store.
		Assert.False(IAPCross.Instance.IsConnected);

		// A paid purchase opens the game after the menu was left and loaded again.
		Start();
		// The 33 s wait covers the demo's hints (1 + 4 × 8 s in the hints test), after which the
		// Pause Button can reach the Main Menu Button; the purchase path must still work after
		// that return.
		Run("send Demo Button, OnClick", "wait 33", "send Pause Button, OnClick", "send Main Menu Button, OnClick", "wait 0.02");
		// Marks only the next Purchase as paid, so the following click gets a successful result
		// and Asylum loads.
		IAPCross.Instance.PayNextPurchaseForTest();
		Run("send Full Game Button, OnClick", "wait 0.02");
		Assert.Equal("Asylum Scene", Application.loadedLevelName);

		Start();
		Run("wait 0.02");
		// With the item recorded as owned before the click, GetPurchase returns a purchase and the
		// click goes straight to loading: the label shows at once, with no purchase answer waited
		// on.
		IAPCross.Instance.RecordOwnedForTest("full_game");
		Run("send Full Game Button, OnClick");
		Assert.True(Active("Loading Label"));
		Assert.False(Active("Scene") || Active("Demo Button"));
		Run("wait 0.02");
		Assert.Equal("Asylum Scene", Application.loadedLevelName);
	}

	[Fact]
	public void ExitButtonQuits()
	{
		Host host = Start();
		Run("send Exit Button, OnClick");
		Assert.True(host.Quit);
	}

	[Fact]
	public void MoonFacesTheCamera()
	{
		Start();
		Run("wait 0.02");
		Transform moon = Obj("Moon").transform;
		Vector3 toCamera = (Obj("Menu Camera").transform.position - moon.position).normalized;
		// The moon's forward must equal the unit vector toward the menu camera within 1e-4 after
		// the first 0.02 s.
		Assert.True((moon.forward - toCamera).magnitude < 1e-4);
	}

	[Fact]
	public void FireRaisesEachChosenPropertyUpToItsMaximum()
	{
		Start();
		ParticleSystem particles = Obj("Fire").GetComponent<ParticleSystem>();
		Light light = Obj("Fire").GetComponent<Light>();
		Run("wait 1");
		// At 1 s the fire reads alpha 0.2, emission 15, intensity 1 and range 7; by 11 s each sits
		// exactly at its cap (0.5, 50, 2, 15), which the exact array comparison requires.
		Assert.Equal(0.2f, particles.startColor.a, 3);
		Assert.Equal(15, particles.emissionRate, 3);
		Assert.Equal(1, light.intensity, 3);
		Assert.Equal(7, light.range, 3);
		Run("wait 10");
		Assert.Equal(new[] { 0.5f, 50, 2, 15 }, new[] { particles.startColor.a, particles.emissionRate, light.intensity, light.range });
	}

	[Fact]
	public void FireSoundFollowsTheParticleAlpha()
	{
		Start();
		Run("wait 1");
		// Volume is twice the particle alpha, e.g. alpha 0.2 at 1 s gives 0.4, compared to five
		// decimals.
		Assert.Equal(Obj("Fire").GetComponent<ParticleSystem>().startColor.a * 2, Obj("Fire").GetComponent<AudioSource>().volume, 5);
	}

	[Fact]
	public void FadeInMutesThenFollowsFade()
	{
		Start();
		Assert.Equal(0, AudioListener.volume);
		// The listener is muted right after Start; the Fade In Audio component's fade of 0.5
		// reaches AudioListener.volume after one short wait.
		Run("set Fade In Audio, fade, 0.5", "wait 0.02");
		Assert.Equal(0.5f, AudioListener.volume);
	}

	[Fact]
	public void UIRootIsShownWhenTheSceneStarts()
	{
		Start("Demo Scene");
		Assert.True(Active("UI Root"));
		Assert.True(Active("Shoot Button"));
	}

	[Fact]
	public void DemoShowsTheHintsThenEndsWhenRoundOneIsCleared()
	{
		Start();
		// Hints run on an 8 s cadence: touch-left at 1 s, touch-right at 9 s, arrow with tap at 17
		// s, arrow with double tap at 25 s; by 33 s they are gone and the pause button and points
		// label turn on with a wave of 20.
		Run("send Demo Button, OnClick", "wait 1");
		Assert.True(Active("Touch Left Label"));
		Assert.False(Active("Pause Button") || Obj("Points Label").GetComponent<UILabel>().enabled || Obj("Round Label").GetComponent<UILabel>().enabled);
		Run("wait 8");
		Assert.True(Active("Touch Right Label") && !Active("Touch Left Label"));
		Run("wait 8");
		Assert.True(Active("Arrow Sprite") && Active("Tap Label"));
		Run("wait 8");
		Assert.True(Active("Arrow Sprite") && Active("Double Tap Label") && !Active("Tap Label"));
		Run("wait 8");
		Assert.False(Active("Arrow Sprite") || Active("Double Tap Label"));
		Assert.True(Active("Pause Button") && Obj("Points Label").GetComponent<UILabel>().enabled);
		Assert.Equal(20, Rounds.enemiesAlive);

		// ClearRound also stops when time stops, which is how the demo's end is seen: 20 HeadShot
		// kills give 20 headshots and 1000 points, 50 a kill, and the end screen offers the full
		// game instead of game over.
		Assert.Equal(20, ClearRound(1));
		Assert.Equal(0, Time.timeScale);
		Assert.False(Active("Shoot Button") || Active("Survived Label") || Active("Game Over Label"));
		Assert.True(Active("Thanks For Playing Label") && Active("Purchase Full Game Label") && Active("Retry Button"));
		Assert.Equal("20", Text("Kills Amount Label"));
		Assert.Equal("20", Text("Headshots Amount Label"));
		Assert.Equal("1000", Text("Points Amount Label"));
	}

	[Fact]
	public void AsylumPlaysWaveAfterWave()
	{
		Start("Asylum Scene");
		Assert.Equal(2000, Player.points);
		// Asylum starts with 2000 points and only the pistol active; its three first zombies each
		// stand within 0.1 of one of the fifteen spawn points.
		Assert.Equal(new[] { "Pistol" }, Player.weaponParents.Where(g => g.activeSelf).Select(g => g.name));
		Assert.Equal(20, Rounds.enemiesAlive);
		Vector3[] spawnPoints = Enumerable.Range(1, 15).Select(i => Obj("Spawn Point " + i).transform.position).ToArray();
		Assert.Equal(3, Zombies.Length);
		Assert.All(Zombies, z => Assert.Contains(spawnPoints, p => (p - z.transform.position).magnitude < 0.1f));

		Assert.Equal(20, ClearRound(1));
		Assert.Equal("2", Text("Round Label"));
		Assert.Equal(20, Rounds.enemiesAlive);
	}

	[Fact]
	public void FuckMeStartsAWaveWithoutTheHints()
	{
		Start("Demo Scene");
		// The FuckMe message skips the hints: 20 alive and 3 spawned at once, while the pause
		// button stays hidden.
		Run("send Player, FuckMe");
		Assert.Equal(20, Rounds.enemiesAlive);
		Assert.Equal(3, Zombies.Length);
		Assert.False(Active("Pause Button"));
	}

	[Fact]
	public void ShootSpendsARoundAndFiresABulletAlongTheView()
	{
		Start("Demo Scene");
		Run("send Shoot Button, OnClick");
		// One shot takes the magazine from 15 to 14, spawns one muzzle flash and a bullet at the
		// crosshair; 0.1 s later it is 2 units further along z, 20 units a second.
		Assert.Equal("14/15", Ammo);
		Assert.Equal(1, Count("Pistol Muzzle(Clone)"));
		Transform bullet = Obj("Bullet(Clone)").transform;
		Assert.Equal(Obj("Crosshair Sprite").transform.position, bullet.position);
		Run("wait 0.1");
		Assert.Equal(2, bullet.position.z - Obj("Crosshair Sprite").transform.position.z, 3);
	}

	[Fact]
	public void ReloadFillsTheMagazineFromTheReserve()
	{
		Start("Demo Scene");
		Run("send Shoot Button, OnClick", "send Shoot Button, OnClick", "send Reload Button, OnClick", "wait 1.8");
		// Two shots leave 13/15; the reload moves the 2 missing rounds from the reserve, giving
		// 15/13 by 1.8 s.
		Assert.Equal("15/13", Ammo);
	}

	[Fact]
	public void DoubleClickSwapsHandAndStowedWeapons()
	{
		Start("Demo Scene");
		Run("send Reload Button, OnDoubleClick");
		Assert.True(Active("Carbine") && !Active("Pistol"));
		// The demo's double click brings in a carbine at 30/30 and a second one brings the pistol
		// back; in Asylum the same click leaves the pistol in hand.
		Assert.Equal("30/30", Ammo);
		Run("send Reload Button, OnDoubleClick");
		Assert.True(Active("Pistol") && !Active("Carbine"));

		Start("Asylum Scene");
		Run("send Reload Button, OnDoubleClick");
		Assert.True(Active("Pistol") && !Active("Carbine"));
	}

	[Fact]
	public void ZoomMovesTheWeaponAndNarrowsTheView()
	{
		Start("Demo Scene");
		Run("send Zoom Button, OnClick");
		// Zoom moves the pistol's x from 0.005 to 0, narrows the view from 60 to 45 and hides the
		// crosshair; a second click restores all three.
		Assert.Equal(new Vector3(0, -0.021f, 0), Obj("Pistol").transform.localPosition);
		Assert.Equal(45, Player.mainCamera.fieldOfView);
		Assert.False(Active("Crosshair Sprite"));
		Run("send Zoom Button, OnClick");
		Assert.Equal(new Vector3(0.005f, -0.021f, 0), Obj("Pistol").transform.localPosition);
		Assert.Equal(60, Player.mainCamera.fieldOfView);
		Assert.True(Active("Crosshair Sprite"));
	}

	[Fact]
	public void KnifeShowsTheBladeAndKillsAZombieItTouches()
	{
		Start("Demo Scene");
		Run("send Player, FuckMe", "send Knife Button, OnClick");
		Assert.True(Active("Knife") && !Active("Pistol"));
		Zombie zombie = Zombies[0];
		// The knife's trigger kills a touched zombie outright (one kill, 19 alive), and the pistol
		// is back in hand by 0.86 s.
		Run("send Knife, OnTriggerEnter, " + zombie.name);
		Assert.Equal(1, Player.kills);
		Assert.Equal(19, Rounds.enemiesAlive);
		Run("wait 0.86");
		Assert.True(Active("Pistol") && !Active("Knife"));
	}

	[Fact]
	public void PauseRetryAndMainMenu()
	{
		Start("Asylum Scene");
		Player.points = 70;
		Run("send Pause Button, OnClick");
		Assert.Equal(0, Time.timeScale);
		Assert.False(Active("Shoot Button") || Active("Points Label"));
		Assert.True(Active("Retry Button") && Active("Main Menu Button"));
		// The pause screen copies the live points, set by hand to 70, into Points Amount Label
		// while the HUD is hidden.
		Assert.Equal("70", Text("Points Amount Label"));
		Run("send Pause Button, OnClick");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Active("Shoot Button") && !Active("Retry Button"));

		Run("send Pause Button, OnClick", "send Retry Button, OnClick", "wait 0.02");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("Asylum Scene", Application.loadedLevelName);
		// Retry reloads the same level with time restarted and points back to 2000.
		Assert.Equal(2000, Player.points);

		Start("Demo Scene");
		Run("wait 33", "send Pause Button, OnClick", "send Retry Button, OnClick", "wait 0.02");
		Assert.Equal("Demo Scene", Application.loadedLevelName);
		Run("wait 33", "send Pause Button, OnClick", "send Main Menu Button, OnClick", "wait 0.02");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("Main Menu", Application.loadedLevelName);
	}

	[Fact]
	public void WallGunIsBoughtRefilledAndTraded()
	{
		Start("Asylum Scene");
		Run("send Carbine Decal, OnTriggerStay, Player");
		// Standing on the decal sets the prompt; buying the carbine spends all 2000, puts it in
		// hand and hides the interaction button.
		Assert.Equal("Buy Carbine [2000]", Text("Interaction Label"));
		Run("send Interaction Button, OnClick");
		Assert.Equal(0, Player.points);
		Assert.True(Active("Carbine") && !Active("Pistol") && !Active("Interaction Button"));

		Player.points = 600;
		Run("send Shoot Button, OnClick", "send Carbine Decal, OnTriggerStay, Player");
		// One shot leaves 29/30, so the decal offers ammo for 500: 600 − 500 leaves 100 and the
		// magazine is 30/30 again.
		Assert.Equal("Buy Carbine Ammo [500]", Text("Interaction Label"));
		Run("send Interaction Button, OnClick");
		Assert.Equal(100, Player.points);
		Assert.Equal("30/30", Ammo);

		Player.points = 1000;
		Run("send QK Decal, OnTriggerStay, Player", "send Interaction Button, OnClick");
		Run("send Carbine Decal, OnTriggerStay, Player");
		// After the QK decal's purchase, the already owned carbine's decal offers a trade, which
		// puts the carbine back in hand as the current weapon.
		Assert.Equal("Trade for Carbine", Text("Interaction Label"));
		Run("send Interaction Button, OnClick");
		Assert.True(Active("Carbine") && !Active("QK"));
		Assert.Equal(Client.CurrentWeapon.Carbine, Player.currentWeapon);
	}

	[Fact]
	public void ZombiesTearBarricadesDownAndThePlayerRepairsThem()
	{
		Start("Demo Scene");
		Run("send Player, FuckMe");
		Zombie zombie = Zombies[0];
		GameObject barricade = Obj("Wood Barricade 1");
		zombie.transform.position = barricade.transform.position + new Vector3(1, 0, 0);
		// The zombie is placed one unit beside the barricade and told it entered the room trigger,
		// so it tears off boards: three remain at 4.1 s and two at 8.1 s.
		zombie.gameObject.SendMessage("OnTriggerEnter", Obj("Barricade Room 1 Trigger").GetComponent<Collider>());
		int Boards() => barricade.GetComponent<Barricade>().boards.Count(b => b.activeSelf);
		Run("wait 4.1");
		Assert.Equal(3, Boards());
		Run("wait 4");
		Assert.Equal(2, Boards());

		zombie.gameObject.SendMessage("OnTriggerExit", Obj("Barricade Room 1 Trigger").GetComponent<Collider>());
		float distance = zombie.transform.position.magnitude;
		Run("wait 1");
		// Once out of the trigger it chases again, closing 3.5 units on the origin in 1 s.
		Assert.Equal(distance - 3.5f, zombie.transform.position.magnitude, 2);

		Run("send Wood Barricade 1, OnTriggerStay, Player");
		Assert.Equal("Repair Barricade", Text("Interaction Label"));
		Assert.Equal(Client.InteractionState.RepairBarricade1, Player.currentInteraction);
		// Repairing restores a board within 0.6 s and pays 10 points.
		Run("send Interaction Button, OnClick", "wait 0.6");
		Assert.Equal(3, Boards());
		Assert.Equal(10, Player.points);
	}

	[Fact]
	public void ZombiesChaseHitAndDie()
	{
		Start("Demo Scene");
		Run("send Player, FuckMe", "send Shoot Button, OnClick");
		Zombie zombie = Zombies[0];
		float distance = zombie.transform.position.magnitude;
		Run("wait 1");
		Assert.Equal(distance - 3.5f, zombie.transform.position.magnitude, 2);

		Run("send " + zombie.name + ", OnTriggerEnter, Bullet(Clone)");
		// A body bullet leaves 600 health, pays 10 points and spawns one blood splat.
		Assert.Equal(600, zombie.health);
		Assert.Equal(10, Player.points);
		Assert.Equal(1, Count("BloodSplatEffect(Clone)"));

		Zombie other = Zombies[1];
		other.transform.position = new Vector3(0, 0, 1);
		float[] hits = new float[2];
		// A second zombie placed one unit from the origin attacks; frames are stepped one at a
		// time until two 200-point hits land, which must be 4 s apart at one decimal place.
		for (int hit = 0, health = Player.health; hit < 2; health = Player.health)
		{
			Engine.Frame();
			if (Player.health < health)
			{
				Assert.Equal(health - 200, Player.health);
				hits[hit++] = Time.time;
			}
		}
		Assert.Equal(4, hits[1] - hits[0], 1);

		// A bullet sent to the first object named Head counts a headshot kill, taking points from
		// 10 to 60.
		Obj("Head").SendMessage("OnTriggerEnter", Obj("Bullet(Clone)").GetComponent<Collider>());
		Assert.Equal(1, Player.headshots);
		Assert.Equal(1, Player.kills);
		Assert.Equal(60, Player.points);
		Assert.Equal(19, Rounds.enemiesAlive);
		GameObject body = zombie.gameObject;
		// The body stays through 2.9 s and is gone by 3.1 s.
		Run("wait 2.9");
		Assert.Contains(body, Engine.Objects);
		Run("wait 0.2");
		Assert.DoesNotContain(body, Engine.Objects);
	}

	[Fact]
	public void PlayerBleedsHealsAndDies()
	{
		Start("Demo Scene");
		Obj("Player").SendMessage("Damage", 500);
		// 500 damage puts blood at 0.5; health reads 600 at 2.1 s and is full at 1000 by 10.2 s,
		// with blood back to 0.
		Assert.Equal(0.5f, BleedBehavior.BloodAmount);
		Run("wait 2.1");
		Assert.Equal(600, Player.health);
		Run("wait 8.1");
		Assert.Equal(1000, Player.health);
		Assert.Equal(0, BleedBehavior.BloodAmount);

		Obj("Player").SendMessage("Damage", 1000);
		// 1000 more damage kills: time stops, the text uses the singular for one round, and the
		// demo's death screen shows game over without the purchase label.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("You survived 1 round", Text("Survived Label"));
		Assert.True(Active("Survived Label") && Active("Game Over Label") && Active("Main Menu Button"));
		Assert.False(Active("Purchase Full Game Label") || Active("Shoot Button"));
	}

	[Fact]
	public void ReticleFollowsThePointOnTheGround()
	{
		Start("Demo Scene");
		Run("mouse 400, 100", "wait 0.02");
		// The cursor's downward slope is (100/240 − 1) × tan 30° ≈ −0.337, so from a height of 1.6
		// the ray meets the ground at z ≈ 1.6 / 0.337 ≈ 4.75.
		float down = (100f / 240 - 1) * (float)System.Math.Tan(System.Math.PI / 6);
		Vector3 reticle = Obj("Reticle").transform.position;
		Assert.Equal(0, reticle.x, 3);
		Assert.Equal(5, reticle.y);
		Assert.Equal(1.6f / -down, reticle.z, 3);
	}
}
