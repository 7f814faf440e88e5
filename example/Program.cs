// The start: does the host's part that Unity's scenes and editor do for the game. It registers a
// builder for each of the three scenes, which makes the objects, components, data and prefabs that
// the scripts look up and read, points Application.dataPath at Data beside the fsdata folder it
// ships, and runs the stand-in engine on standard input from scene 0. Clips, sounds, skins and
// textures are named objects with no content.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Each scene builder runs inside Engine.Load after the last scene's objects are marked destroyed.
/// Every GameObject made here joins the live scene through its constructor and stays there unless
/// passed to Engine.Prefab; only live objects get Awake, after the builder returns.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Application.dataPath = Path.Combine(AppContext.BaseDirectory, "Data");
		Engine.Scenes[0] = Splash;
		Engine.Scenes[1] = Menu;
		Engine.Scenes[2] = Game;
		// Comes after the three registrations because Run builds scene 0 at once, and a later
		// Application.LoadLevel looks its index up in Scenes, where an unregistered index throws
		// KeyNotFoundException.
		Engine.Run(Console.In, 0);
	}

	/// <summary>
	/// Parent goes before localPosition because the parent setter keeps the world pose: the new
	/// object first gets minus the parent's position, which x, y, z then overwrite; its world
	/// rotation stays identity, so under a rotated parent its local rotation becomes that parent's
	/// inverse.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
	{
		var made = new GameObject(name) { tag = tag };
		made.transform.parent = parent;
		made.transform.localPosition = new Vector3(x, y, z);
		return made;
	}

	static GameObject Sounding(GameObject made)
	{
		made.AddComponent<AudioSource>();
		return made;
	}

	/// <summary>
	/// Sizes are full edge lengths along the world axes, centred on the object: Ground at y = -0.5
	/// with height 1 spans y from -1 to 0, so its top face is at 0.
	/// </summary>
	static GameObject Box(GameObject made, float x, float y, float z)
	{
		made.AddComponent<BoxCollider>().size = new Vector3(x, y, z);
		return made;
	}

	/// <summary>Gives each clip, texture and skin field of data an empty asset named prefix + the field's name.</summary>
	static T Assets<T>(T data, string prefix)
	{
		// GetFields with no flags gives public fields, and only exact field types match, so a
		// field of a derived type is skipped; prefix "Grass " and field StepSound give an
		// AudioClip named "Grass StepSound".
		foreach (var field in data.GetType().GetFields().Where(f => new[] { typeof(AudioClip), typeof(AnimationClip), typeof(Texture), typeof(GUISkin) }.Contains(f.FieldType)))
		{
			var asset = (UnityEngine.Object)Activator.CreateInstance(field.FieldType);
			asset.name = prefix + field.Name;
			field.SetValue(data, asset);
		}
		return data;
	}

	/// <summary>An Animation holding every clip field of clips.</summary>
	static void Animate(GameObject made, object clips)
	{
		var animation = made.AddComponent<Animation>();
		foreach (var field in clips.GetType().GetFields().Where(f => f.FieldType == typeof(AnimationClip)))
		{
			var clip = (AnimationClip)field.GetValue(clips);
			// Each clip goes in under its own name, which Assets set; on data that Assets has not
			// filled, clip.name throws NullReferenceException.
			animation.AddClip(clip, clip.name);
		}
	}

	static void Splash()
	{
		var titles = Make("Titles");
		titles.AddComponent<Titles>();
		titles.AddComponent<WinAPI>();
	}

	static Buttons Button(string name, string action, int param1 = 0, int param2 = 0, float param3 = 0)
	{
		var made = Make(name);
		made.AddComponent<Renderer>();
		var button = made.AddComponent<Buttons>();
		(button.Action, button.Param1, button.Param2, button.Param3) = (action, param1, param2, param3);
		return button;
	}

	static void Menu()
	{
		var camera = Make("Camera", tag: "MainCamera");
		camera.AddComponent<Camera>();
		var animation = camera.AddComponent<Animation>();
		foreach (var clip in new[] { "Options", "OptionsBack", "Help", "HelpBack", "Exit" }) animation.AddClip(new AnimationClip { name = clip }, clip);
		camera.AddComponent<Logotypes>();
		Button("New Game", "NewGame");
		Button("Options", "GoToOptions");
		Button("Options Back", "GoToOptions", 1);
		Button("1024x768", "Resolutions", 1024, 768);
		Button("1280x720", "Resolutions", 1280, 720);
		Button("Fullscreen", "Fullscreen", 1);
		Button("Windowed", "Fullscreen", 0);
		Button("Fastest", "Quality", 1);
		Button("Good", "Quality", 2);
		Button("Fantastic", "Quality", 3);
		Button("Volume 0%", "Volume", param3: 0);
		Button("Volume 50%", "Volume", param3: 0.5f);
		Button("Volume 100%", "Volume", param3: 1);
		Button("Controls", "Controls");
		Button("Controls Back", "Controls", 1);
		Button("Exit", "Exit");
		Button("Quit", "ExitGame").gameObject.AddComponent<GameQuitter>();
		Button("Graphics", "Quality").SimpleText = true;
	}

	/// <summary>
	/// Order matters: weapon locations hang under the camera, ZombieData refers to the spawn
	/// points, and each prefab is made only after all its children exist, since Prefab takes out
	/// the hierarchy as it stands and later children would stay live.
	/// </summary>
	static void Game()
	{
		// The player stands at y = 1 on Ground's top face at 0; the camera below sits 0.9 higher,
		// at 1.9.
		var player = Make("Player", null, 0, 1, 0);
		var controller = player.AddComponent<PlayerController>();
		var weapons = player.AddComponent<WeaponSystem>();
		// The body turns only about the vertical (sensitivityY 0) and the camera child only about
		// the horizontal (sensitivityX 0), so looking up tilts the camera while the player stays
		// level.
		player.AddComponent<MouseLook>().sensitivityY = 0;
		Sounding(player);
		var grass = Assets(new ObjectsTypes { TagName = "Grass" }, "Grass ");
		(controller.Textures, controller.SoundTypes, controller.CanJump) = (Assets(new Texts(), ""), new[] { grass }, true);
		Box(Make("Ground", null, 0, -0.5f, 0, "Grass"), 400, 1, 400);
		var camera = Make("Camera", player.transform, 0, 0.9f, 0, "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<MouseLook>().sensitivityX = 0;
		Sounding(camera);
		Sounding(Make("SpawnPoint", camera.transform));
		Sounding(Make("AudioSource"));

		var deadCamera = Make("Dead Camera");
		Assets(deadCamera.AddComponent<DeadCamera>(), "");
		controller.DeadCamera = Engine.Prefab(deadCamera);

		var flash = Engine.Prefab(Make("Muzzle Flash"));
		var hole = Engine.Prefab(Make("Bullet Hole"));
		var effect = Engine.Prefab(Sounding(Make("Bullet Effect")));
		var blood = Engine.Prefab(Sounding(Make("Blood Effect")));
		var bloodHole = Engine.Prefab(Make("Blood Hole"));
		// A local function so it can capture camera and the effect prefabs; Clips is three clips'
		// worth, e.g. 30 a clip gives 90, and MaxClipSize starts equal to ClipSize.
		WeaponIDs Weapon(string name, float damage, float interval, float accuracy, float reload, int clip, bool oneShot, int bullets)
		{
			var weapon = Assets(new WeaponIDs { Name = name, Damage = damage, FireInterval = interval, Randomize = accuracy, ReloadTime = reload, ClipSize = clip, MaxClipSize = clip, Clips = clip * 3, OneShot = oneShot, Bullets = bullets }, name + " ");
			(weapon.MuzzleFlash, weapon.BulletHole, weapon.BulletEffect, weapon.BulletBloodEffect, weapon.BulletBloodHole, weapon.ModelScale) = (flash, hole, effect, blood, bloodHole, Vector3.one);
			weapon.WeaponLocation = Make(name + " Location", camera.transform, 0.3f, -0.3f, 0.5f).transform;
			weapon.MuzzleSocket = Make(name + " Muzzle", weapon.WeaponLocation, 0, 0.1f, 0.5f).transform;
			weapon.Animations = Assets(new Animas { FireSpeed = 1, ReloadSpeed = 1, IdleSpeed = 1, RunSpeed = 1, WaitForReload = 1 }, name + " ");
			weapon.WeaponModel = Make(name + " Model");
			Animate(weapon.WeaponModel, weapon.Animations);
			Engine.Prefab(weapon.WeaponModel);
			return weapon;
		}
		weapons.Weapons = new[] { Weapon("UMP-45", 50, 1.5f, 15, 4, 30, false, 1), Weapon("Pistol", 40, 3, 25, 5, 12, true, 1), Weapon("Shotgun", 200, 6, 40, 15, 8, true, 6), Weapon("Type-95", 100, 1, 20, 7, 30, false, 1) };
		(weapons.Weapons[1].Enabled, weapons.Weapon, weapons.UseNums) = (true, 2, true);

		var corpse = Sounding(Make("Dead Zombie", tag: "Dead"));
		Assets(corpse.AddComponent<DeadZombieController>(), "");
		Make("Pelvis", corpse.transform);
		var spine = Make("Spine", corpse.transform, 0, 0.3f, 0);
		Make("Arm", spine.transform);
		var chest = Make("Chest", spine.transform, 0, 0, -0.5f);
		// With unrotated parents local offsets add up: Spine at (0, 0.3, 0), Chest at (0, 0.3,
		// -0.5), Neck at (0, 0.3, -1) from the corpse.
		Box(Make("Neck", chest.transform, 0, 0, -0.5f), 0.5f, 0.5f, 0.5f).AddComponent<Rigidbody>();
		var zombie = Sounding(Make("Zombie", tag: "Enemy"));
		var zombieController = zombie.AddComponent<ZombieController>();
		zombie.AddComponent<AIFollow>();
		(zombieController.DeadZombie, zombieController.MoansClips, zombieController.Animations) = (Engine.Prefab(corpse), Assets(new Moans(), ""), Assets(new Anims(), ""));
		Animate(zombie, zombieController.Animations);
		// The parts stack without gaps: Leg spans y 0 to 0.9, Body 0.9 to 1.7, Head 1.7 to 2.1;
		// each has its own tag, so a Raycast hit's transform tag tells which part was struck.
		Box(Make("Body", zombie.transform, 0, 1.3f, 0, "Body"), 0.8f, 0.8f, 0.5f);
		Box(Make("Head", zombie.transform, 0, 1.9f, 0, "Head"), 0.4f, 0.4f, 0.4f);
		Box(Make("Hand", zombie.transform, 0.6f, 1.3f, 0, "Hand"), 0.3f, 0.8f, 0.3f);
		Box(Make("Leg", zombie.transform, 0, 0.45f, 0, "Leg"), 0.6f, 0.9f, 0.5f);
		Engine.Prefab(zombie);

		var near = Make("Zombie Spawn 1", null, 0, 0, 20).transform;
		var far = Make("Zombie Spawn 2", null, 4, 0, 25).transform;
		// Euler(0, 180, 0) turns forward (0, 0, 1) into (0, 0, -1), so both spawn points face back
		// toward the player at the origin.
		near.Rotate(0, 180, 0);
		far.Rotate(0, 180, 0);
		ZombieData Walker(Transform at) => new ZombieData { Type = zombie, SpawnPoint = at, HP = 100, Damage = 10, Speed = 3 };
		ZombieData Runner(Transform at) => new ZombieData { Type = zombie, SpawnPoint = at, HP = 150, Damage = 15, Speed = 10 };
		var spawner = Sounding(Make("ZombieSpawner"));
		var days = Assets(spawner.AddComponent<ZombieSpawnController>(), "");
		days.Levels = new[]
		{
			new LevelData { LevelTime = 1000, SpawInterval = 400, Zombies = new[] { Walker(near) } },
			new LevelData { LevelTime = 1000, SpawInterval = 300, Zombies = new[] { Walker(near), Runner(far) } },
			new LevelData { LevelTime = 1000, SpawInterval = 300, Zombies = new[] { Runner(near), Runner(far) } },
		};
		days.MaxLevels = 2;
	}
}
