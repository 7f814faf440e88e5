/*
 * These tests check the edge cases under the features: a missing splash image, the heal cap, a
 * failed purchase, buying patrons, damage per body part and a reload from a short reserve. Some
 * tests change live objects through delegates between input lines, then assert the resulting
 * values directly rather than only reading the printed output.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The rules and branches that those features rest on.</summary>
public class RuleTests
{
	const string Console = "key `";

	[Fact]
	public void SplashSkipsAMissingImage()
	{
		// The image is moved away for this test, and the finally block moves it back even if an
		// assertion fails.
		var image = Path.Combine(AppContext.BaseDirectory, "fsdata", "splash2.jpg");
		File.Move(image, image + ".away");
		try
		{
			var output = Run("wait 300");
			Assert.DoesNotContain("splash2", output);
			InOrder(output, "gui: [splash1.jpg]", "level 1 loaded");
		}
		finally { File.Move(image + ".away", image); }
	}

	[Fact]
	public void MedkitsHealButNotPastAHundred()
	{
		var player = new PlayerController[1];
		// Each large medic heals 50: 30 becomes 80, then 80 + 50 is capped at 100.
		Game(() => player[0] = Find<PlayerController>("Player"), Console, "type give medic", "button Enter", "type give medic", "button Enter", Console, () => player[0].Health = 30,
			"key b", "button Large medic", "button Use", () => Assert.Equal(80, player[0].Health), "button Large medic", "button Use", () => Assert.Equal(100, player[0].Health));
	}

	[Fact]
	public void ABuyWithoutEnoughMoneyChangesNothing()
	{
		var output = Game("key b", "button UMP-45", "button Buy", "wait 1");
		Assert.EndsWith("| 0$ | Day 1\n", output);
		Assert.False(Find<WeaponSystem>("Player").Weapons[0].Enabled);
		// Only the last gui line is searched, so the shop must still be showing after the failed
		// buy.
		Assert.Contains("Inventory | Available items | Pistol | Buy items", output.Substring(output.LastIndexOf("gui:")));
	}

	[Fact]
	public void PatronsAddAMagazineOfReserveForTheirCost()
	{
		// Patrons cost 7 and add one magazine of 12 to the reserve: 36 becomes 48, and 1000$
		// becomes 993$.
		InOrder(Game(Console, "type give money", "button Enter", Console, "key b", "button Pistol", "button Buy patrons", "wait 1"), "Patrons cost: 7", "| 12/48 |", "| 993$");
	}

	[Fact]
	public void HeadLimbsAndBodyTakeTenTimesHalfAndFullDamage()
	{
		ZombieController zombie = null;
		// Each shot moves the zombie so the crosshair lands on a different part of it, fires,
		// waits 4 and checks the zombie's health.
		object[] Shot(float x, float y, float health) => new object[] { () => zombie.transform.position = new Vector3(x, y, 10), "click", "wait 4", () => Assert.Equal(health, zombie.Health) };
		var output = Game(new object[] { () =>
		{
			// Randomize is set to 0 so that every shot goes where the crosshair points.
			Find<WeaponSystem>("Player").Weapons[1].Randomize = 0;
			zombie = ((GameObject)UnityEngine.Object.Instantiate(Find<ZombieSpawnController>("ZombieSpawner").Levels[0].Zombies[0].Type, new Vector3(0, 0, 10), Quaternion.identity)).GetComponent<ZombieController>();
			zombie.Health = 1000;
		} }, Shot(0, 0, 600), Shot(0, 0.6f, 560), Shot(0, 1.45f, 540), Shot(-0.6f, 0.6f, 520));
		Assert.Equal(4, Regex.Matches(output, "sound Pistol HitSound at Blood Effect").Count);
	}

	[Fact]
	public void AReloadTakesWhatTheReserveHas()
	{
		// A clip size of 1 with 3 clips leaves "| 0/3 |" after the shot; the reload then moves all
		// 3 reserve rounds into the magazine, giving "| 3/0 |".
		var output = Game(() => (Find<WeaponSystem>("Player").Weapons[1].ClipSize, Find<WeaponSystem>("Player").Weapons[1].Clips) = (1, 3), "click", "wait 255", "key r", "wait 250");
		InOrder(output, "| 0/3 |", "| 3/0 |");
		Assert.Single(Regex.Matches(output, "animation Pistol Reload"));
	}
}
