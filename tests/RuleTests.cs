/*
 * Checks the edge cases behind the jobs: partial and empty reloads, how zoom and knifing interact
 * with shooting and reloading, the health bands that set blood, wall-gun prices and slots, shots
 * on a dead zombie, and each wave's size. Each test starts a fresh host through Play and drives it
 * only through commands and direct messages.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests
{
	static void Shoot(int times)
	{
		for (int i = 0; i < times; i++)
		{
			Run("send Shoot Button, OnClick");
		}
	}

	[Fact]
	public void ReloadMovesOnlyWhatTheMagazineNeedsAndTheReserveHolds()
	{
		Start("Demo Scene");
		// Reload on a full magazine doesn't block zooming: the view still narrows to 45.
		Run("send Reload Button, OnClick", "send Zoom Button, OnClick");
		Assert.Equal(45, Player.mainCamera.fieldOfView);
		Run("send Zoom Button, OnClick");

		Shoot(5);
		// After 5 shots the reload still reads 10/15 at 1.6 s and 15/10 by 1.8 s.
		Run("send Reload Button, OnClick", "wait 1.6");
		Assert.Equal("10/15", Ammo);
		Run("wait 0.2");
		Assert.Equal("15/10", Ammo);

		Shoot(12);
		Run("send Reload Button, OnClick", "wait 1.8");
		// 12 more shots leave 3/10; the reserve holds only 10, so the reload stops at 13/0.
		Assert.Equal("13/0", Ammo);

		Shoot(13);
		// With magazine and reserve both empty the reload changes nothing and doesn't block the
		// zoom.
		Run("send Reload Button, OnClick", "send Zoom Button, OnClick");
		Assert.Equal(45, Player.mainCamera.fieldOfView);
		Assert.Equal("0/0", Ammo);
	}

	[Fact]
	public void ShotsLeaveTheSightWhenZoomedAndAnEmptyMagazineReloads()
	{
		Start("Demo Scene");
		Run("send Zoom Button, OnClick", "send Shoot Button, OnClick");
		// Zoomed shots leave from the pistol's dot; the 15 clicks empty the 14 left, which unzooms
		// and starts a reload that ends by 1.8 s.
		Assert.Equal(Obj("Pistol Dot").transform.position, Obj("Bullet(Clone)").transform.position);
		Shoot(15);
		Assert.Equal("0/15", Ammo);
		Assert.Equal(60, Player.mainCamera.fieldOfView);
		Run("wait 1.8");
		Assert.Equal("15/0", Ammo);
	}

	[Fact]
	public void HealthBandsHealingAndDeath()
	{
		Start("Demo Scene");
		Obj("Player").SendMessage("Damage", 50);
		// Blood follows health bands: 950 gives 0.4, 699 gives 0.5, 199 gives 0.6; healing brings
		// 950 to 1000 but 199 only to 299, back in the 0.5 band.
		Assert.Equal(0.4f, BleedBehavior.BloodAmount);
		Run("wait 2.02");
		Assert.Equal(1000, Player.health);
		Assert.Equal(0, BleedBehavior.BloodAmount);

		Obj("Player").SendMessage("Damage", 301);
		Assert.Equal(0.5f, BleedBehavior.BloodAmount);
		Obj("Player").SendMessage("Damage", 500);
		Assert.Equal(0.6f, BleedBehavior.BloodAmount);
		Run("wait 2.02");
		Assert.Equal(299, Player.health);
		Assert.Equal(0.5f, BleedBehavior.BloodAmount);
		Player.round = 3;
		// At round 3, 400 damage takes 299 to −101, which kills and makes the survived text
		// plural.
		Obj("Player").SendMessage("Damage", 400);
		Assert.Equal(-101, Player.health);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("You survived 3 rounds", Text("Survived Label"));
	}

	[Fact]
	public void WallGunPricesSlotsRefillsAndPrompts()
	{
		Start("Asylum Scene");
		Player.points = 1999;
		// 1999 is one short of the Ray Gun: nothing is spent, no gun appears, and the button is
		// hidden with the interaction back to None.
		Run("send Ray Gun Decal, OnTriggerStay, Player", "send Interaction Button, OnClick");
		Assert.Equal(1999, Player.points);
		Assert.False(Active("Ray Gun") || Active("Interaction Button"));
		Assert.Equal(Client.InteractionState.None, Player.currentInteraction);

		Player.points = 2000;
		// The SMG costs 1500 (2000 to 500); the double click then brings the pistol into hand.
		Run("send SMG Decal, OnTriggerStay, Player", "send Interaction Button, OnClick", "send Reload Button, OnDoubleClick");
		Assert.Equal(500, Player.points);
		Assert.True(Active("Pistol"));

		Player.points = 1250;
		// The QK costs 1000 (1250 leaves the 250 later spent on its ammo) and takes the pistol's
		// place, so double clicks alternate QK and SMG.
		Run("send QK Decal, OnTriggerStay, Player", "send Interaction Button, OnClick");
		Run("send Reload Button, OnDoubleClick", "send Reload Button, OnDoubleClick");
		Assert.True(Active("QK"));
		Run("send Reload Button, OnDoubleClick");
		Assert.True(Active("SMG"));
		Run("send Reload Button, OnDoubleClick");

		Run("send QK Decal, OnTriggerStay, Player", "send SMG Decal, OnTriggerStay, Player");
		Assert.False(Active("Interaction Button"));
		Shoot(3);
		Run("send QK Decal, OnTriggerStay, Player");
		// Three shots leave 17/20, so the decal offers QK ammo for 250, refilling to 20/20 at 0
		// points; the carbine prompt shows even at 0 points, and leaving the trigger hides the
		// button.
		Assert.Equal("Buy QK Ammo [250]", Text("Interaction Label"));
		Run("send Interaction Button, OnClick");
		Assert.Equal("20/20", Ammo);
		Assert.Equal(0, Player.points);
		Run("send Carbine Decal, OnTriggerStay, Player");
		Assert.Equal("Buy Carbine [2000]", Text("Interaction Label"));
		Run("send Carbine Decal, OnTriggerExit, Player");
		Assert.False(Active("Interaction Button"));
	}

	[Fact]
	public void ShotDamageByWeaponHeadShotsAndTheDeadGuard()
	{
		Start("Demo Scene");
		// Three pistol bullets kill a fresh zombie, none after two, paying 80 in all.
		Run("send Player, FuckMe", "send Shoot Button, OnClick");
		Collider bullet = Obj("Bullet(Clone)").GetComponent<Collider>();
		Zombie[] zombies = Zombies;
		zombies[0].gameObject.SendMessage("OnTriggerEnter", bullet);
		zombies[0].gameObject.SendMessage("OnTriggerEnter", bullet);
		Assert.Equal(0, Player.kills);
		zombies[0].gameObject.SendMessage("OnTriggerEnter", bullet);
		Assert.Equal(1, Player.kills);
		Assert.Equal(80, Player.points);

		Run("send Reload Button, OnDoubleClick");
		zombies[1].gameObject.SendMessage("OnTriggerEnter", bullet);
		// The carbine leaves 450 health after one hit and kills on the second.
		Assert.Equal(450, zombies[1].health);
		zombies[1].gameObject.SendMessage("OnTriggerEnter", bullet);
		Assert.Equal(2, Player.kills);

		// A further bullet and the knife, switched on by hand so its trigger runs, hit a dead
		// zombie and add no kill, headshot or points: 18 alive and 150 points stay.
		zombies[1].gameObject.SendMessage("OnTriggerEnter", bullet);
		Obj("Knife").SetActive(true);
		Obj("Knife").SendMessage("OnTriggerEnter", zombies[1].GetComponent<Collider>());
		Assert.Equal(2, Player.kills);
		Assert.Equal(18, Rounds.enemiesAlive);
		Assert.Equal(0, Player.headshots);
		Assert.Equal(150, Player.points);
	}

	[Fact]
	public void EachWaveEqualsItsRoundsAliveCount()
	{
		Start("Asylum Scene");
		// Rounds 1 and 2 hold 20, then each adds 5 up to 85, and round 16 stays at 85; passing the
		// kills so far makes ClearRound count only this round's.
		int[] waves = { 20, 20, 25, 30, 35, 40, 45, 50, 55, 60, 65, 70, 75, 80, 85, 85 };
		for (int round = 1; round <= waves.Length; round++)
		{
			Assert.Equal(waves[round - 1], Rounds.enemiesAlive);
			Assert.Equal(waves[round - 1], ClearRound(round, Player.kills));
		}
	}

	[Fact]
	public void PauseWhileZoomedAndWhatKnifingRefuses()
	{
		Start("Asylum Scene");
		Run("send Zoom Button, OnClick", "send Pause Button, OnClick", "send Pause Button, OnClick");
		// Unpausing while zoomed restores the HUD but keeps the crosshair hidden.
		Assert.True(Active("Shoot Button") && Active("Points Label"));
		Assert.False(Active("Crosshair Sprite"));

		Run("send Shoot Button, OnClick", "send Knife Button, OnClick");
		// The knife drops the zoom, and the zoom and reload sent while it is out are refused: the
		// view stays 60 and the shot's 14/15 isn't reloaded after 2 s.
		Assert.Equal(60, Player.mainCamera.fieldOfView);
		Run("send Zoom Button, OnClick", "send Reload Button, OnClick", "wait 2");
		Assert.Equal(60, Player.mainCamera.fieldOfView);
		Assert.Equal("14/15", Ammo);
	}
}
