/*
 * Each test drives the full game through Play, which feeds its string steps to the console input
 * one line at a time and returns everything the game printed. A delegate among the steps runs
 * between two input lines, so it can read or change live objects mid-game. Most checks use
 * InOrder, which only requires the expected fragments to appear in sequence, each one after the
 * end of the last. Game first passes the splash and clicks New Game, so its steps start inside
 * level 2.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>One test for each thing the game does, played from the console.</summary>
public class FeatureTests
{
	/// <summary>
	/// Inside this class the name Console means this key step, not System.Console; the tests use it
	/// in pairs around typed commands, opening the console and closing it again.
	/// </summary>
	const string Console = "key `";

	[Fact]
	public void SplashFadesBothImagesThenLoadsTheMenu()
	{
		// Level 1 must not have loaded after 590 waits but must have after 620, which pins the
		// splash's length between the two.
		Assert.DoesNotContain("level 1", Run("wait 590"));
		var output = Run("wait 620");
		// splash2 is drawn before splash1, and the two gui lines come with nothing between them.
		InOrder(output, "level 0 loaded", "gui: [splash2.jpg]\ngui: [splash1.jpg]\n", "level 1 loaded");
		Assert.DoesNotContain("error", output);
	}

	[Fact]
	public void MenuButtonsHighlightAndRunTheirActions()
	{
		var output = Run("wait 620", "hover Graphics", "click", "hover Options", "click", "hover Options Back", "click", "hover Controls", "click",
			"hover Controls Back", "click", "hover 1280x720", "click", "hover Windowed", "click", "hover Fantastic", "click", "hover Volume 50%", "click", "hover Exit", "click", "hover New Game", "click");
		// Options turns grey while hovered and white again after its click, and the two screen
		// lines come from the 1280x720 click and then the Windowed click.
		InOrder(output, "colour RGBA(0.5, 0.5, 0.5, 1) at Options", "animation Options at Camera", "gui: \n", "colour RGBA(1, 1, 1, 1) at Options",
			"animation OptionsBack at Camera", "gui: [logo_na.png]", "animation Help at Camera", "animation HelpBack at Camera", "screen 1280×720 fullscreen False",
			"screen 1280×720 fullscreen False", "quality Fantastic", "volume 0.5", "animation Exit at Camera", "gui: \n", "level 2 loaded");
		// Hovering Graphics does not recolour it.
		Assert.DoesNotContain("at Graphics", output);
		// Only the Fantastic click sets a quality level.
		Assert.Single(Regex.Matches(output, "quality"));
	}

	[Fact]
	public void LogoLightsUnderTheMouseAndOpensTheWebsite()
	{
		var output = Run("wait 620", "mouse 100 660", "click", "mouse 600 300", "click", "hover Options", "click", "mouse 100 660", "click", "wait 1");
		InOrder(output, "gui: [logo_na.png] | Copyright", "gui: [logo_na.png] | [logo_a.png] | Copyright", "url file:///", "/Data/../website.url", "gui: [logo_na.png] | Copyright");
		// The second click at the logo's position comes while the options panel is up, so the site
		// is opened only once.
		Assert.Single(Regex.Matches(output, "website.url"));
		Assert.EndsWith("gui: \n", output);
	}

	[Fact]
	public void QuitOpensThePlayPageAndQuits()
	{
		var output = Run("wait 620", "hover Quit", "click", "wait 5");
		Assert.EndsWith("/Data/../play.url\nquit\n", output);
	}

	[Fact]
	public void WalkingAndJumpingPlayTheGroundsSounds()
	{
		// Holding w for 205 waits takes two steps on grass before the jump and the landing.
		var output = Game("hold w", "wait 205", "release w", "key space", "wait 5");
		InOrder(output, "sound Grass StepSound at Player", "sound Grass StepSoundTwo at Player", "sound Grass JumpSound at Player", "sound Grass FallSound at Camera");
	}

	[Fact]
	public void HudShowsCrosshairHealthAmmoAndMoney()
	{
		// A new game starts with full health, a pistol at 12 in the magazine and 36 in reserve, no
		// money and day 1.
		Assert.Contains("gui: [CrosCursor] | [HUDHPTexture] | 100% | [HUDHPTexture] | 12/36 | 0$ | Day 1\n", Game("wait 2"));
	}

	[Fact]
	public void ZombieBlowsKillThePlayerButNotAGod()
	{
		// Two blows take health from 100 to 90 and then to 10 before death; after death r restarts
		// level 2 and return goes back to level 1.
		InOrder(Game("wait 1300", "key r", "wait 1"), "90%", "10%", "You Died | You are have died after living 2 days", "level 2 loaded");
		InOrder(Game("wait 1300", "key return"), "You Died", "level 1 loaded");
		// With god mode on, even the first blow leaves health unchanged.
		Assert.DoesNotContain("90%", Game(Console, "type god", "button Enter", "wait 1300"));
	}

	[Fact]
	public void PauseStopsTimeAndLookUntilEscape()
	{
		// During pause, looking does not turn the player and no zombie spawns in 500 waits; one
		// does appear within 410 more waits once play resumes.
		var output = Game("look 10 0", () => Assert.NotEqual(Quaternion.identity, Find<Transform>("Player").rotation), () => Find<Transform>("Player").rotation = Quaternion.identity,
			"key escape", "wait 500", "look 10 -4", () => Assert.Null(GameObject.Find("Zombie")), () => Assert.Equal(Quaternion.identity, Find<Transform>("Player").rotation),
			"key escape", "wait 410", () => Assert.NotNull(GameObject.Find("Zombie")), "key escape", "key return");
		InOrder(output, "cursor free", "[BlackColor] | Pause | Press 'Enter' to return to main menu", "cursor locked", "Pause", "level 1 loaded");
	}

	[Fact]
	public void ShopSellsAWeaponThatIsThenHeld()
	{
		// Two gifts of money give 2000$, and buying the shotgun leaves 800$. The purchase selects
		// it as weapon 3, and using the pistol from the shop switches back to weapon 2.
		var output = Game(Console, "type give money", "button Enter", "type give money", "button Enter", Console, "key b", "look 10 0", "button Shotgun", "button Buy", "wait 1",
			() => Assert.Equal(3, Find<WeaponSystem>("Player").Weapon), "key b", "button Pistol", "button Use", "wait 1");
		InOrder(output, "Inventory | Available items | Pistol | Buy items | Light medic |", "Shotgun\\nDamage: 200\\nFire interval: 6\\nAccuracy: 40\\nReload time: 15\\nCost: 1200\\nPatrons cost: 90 | Buy",
			"gui: [CrosCursor] | [HUDHPTexture] | 100% | [HUDHPTexture] | 8/24 | 800$ | Day 1\n");
		Assert.Equal(2, Find<WeaponSystem>("Player").Weapon);
		// Looking while the shop is open does not turn the player.
		Assert.Equal(Quaternion.identity, Find<Transform>("Player").rotation);
	}

	[Fact]
	public void ConsoleAnswersEachCommand()
	{
		var output = Game(Console, "type god", "button Enter", "type give ump-45", "button Enter", "type give shotgun", "button Enter", "type give type-95", "button Enter",
			"type give medic", "button Enter", "type give money", "button Enter", "type give all", "button Enter", "type hello", "button Enter", "wait 1");
		// The console echoes each command in turn; the unknown command "hello" adds no line.
		Assert.EndsWith("| 2000$ | Console\\n\\nGod mode enabled\\nUMP-45 Added in inventory\\nShotgun Added in inventory\\nType-95 Added in inventory\\nLarge medic Added in inventory\\n1000$ Added\\nAll Added |  | Enter | Day 1\n", output);
		Assert.True(Find<WeaponSystem>("Player").Weapons.All(weapon => weapon.Enabled));
	}

	[Fact]
	public void WeaponsFireReloadAndSwitch()
	{
		// Holding the mouse with the pistol fires only one more shot, since "| 9/36 |" never
		// shows. The reload then fills the magazine from the reserve, 12/34. With the UMP-45,
		// holding fires repeatedly.
		var output = Game("click", "wait 5", "hold mouse", "wait 20", "release mouse", "key r", "wait 210", "key 1", "wait 1", Console, "type give ump-45", "button Enter", Console,
			"key 1", "hold mouse", "wait 4", "release mouse", "look 0 -5", "click", "wait 1");
		InOrder(output, "animation Pistol Fire at Unique", "sound Pistol FireSound at SpawnPoint", "| 11/36 |", "| 10/36 |", "animation Pistol Reload at Unique", "| 12/34 |",
			"| 30/90 |", "sound UMP-45 FireSound at SpawnPoint", "| 29/90 |", "| 28/90 |", "| 27/90 |");
		Assert.DoesNotContain("| 9/36 |", output);
		Assert.NotNull(GameObject.Find("Bullet Hole"));
		// Walking with the pistol's run animation set to null must not print an error.
		Assert.DoesNotContain("error", Game(() => Find<WeaponSystem>("Player").Weapons[1].Animations.Run = null, "hold w", "wait 2"));
	}

	[Fact]
	public void ZombiesWalkToThePlayerMoanAndAttack()
	{
		// After 440 waits the zombie has walked to a z between 15 and 19.5.
		var output = Game("wait 440", () => Assert.InRange(Find<Transform>("Zombie").position.z, 15, 19.5f), "wait 550");
		InOrder(output, "animation Walk at Zombie", "animation Attack", "90%");
		Assert.Contains("sound Moan", output);
	}

	[Fact]
	public void AKilledZombiePaysOnceAndFallsBackAsACorpse()
	{
		var output = Game("wait 740", "click", "wait 4", "look 0 -11.6", "click", "wait 2");
		InOrder(output, "animation Pistol Fire at Unique", "force (0, 0, 1000) at Neck", "sound Dead");
		// The kill pays between 22 and 41 money.
		Assert.InRange(Find<PlayerController>("Player").Money, 22, 41);
		Assert.Equal("Neck", GameObject.Find("Blood Hole").transform.parent.name);
	}

	[Fact]
	public void DaysComeInWavesUntilTheSurvivorWins()
	{
		// No zombie exists after 396 waits, and one appears one wait later.
		var output = Game(Console, "type god", "button Enter", Console, "wait 396", () => Assert.Null(GameObject.Find("Zombie")), "wait 1", () => Assert.NotNull(GameObject.Find("Zombie")),
			"wait 1700", "look 10 0", () => Assert.Equal(Quaternion.identity, Find<Transform>("Player").rotation), "key return");
		InOrder(output, "sound StartSound at ZombieSpawner", "| Day 1\n", "sound StartSound at ZombieSpawner", "| Day 2\n", "animation Run", "You Survived!", "level 1 loaded");
	}
}
