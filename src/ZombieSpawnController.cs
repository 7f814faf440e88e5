/*
 * Runs a level timeline counted in fixed steps. While a Player exists, time advances toward the
 * current level's LevelTime and stime toward its SpawInterval, and each fires and resets when
 * reached. Each spawn instantiates every zombie entry of the current level and copies its HP,
 * Damage and Speed onto the new object, and the game stops once Level reaches MaxLevels.
 */
using System;
using UnityEngine;

using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class ZombieSpawnController : MonoBehaviour
{
	public int Level;

	public int MaxLevels;

	public LevelData[] Levels;

	public GUISkin Gui;

	public AudioClip StartSound;

	public AudioClip AmbSound;

	private int time;

	private int stime;

	private int i;

	public ZombieSpawnController()
	{
		MaxLevels = 10;
	}

	public virtual void Start()
	{
		audio.clip = StartSound;
		audio.Play();
		GameObject.Find("AudioSource").audio.clip = AmbSound;
		GameObject.Find("AudioSource").audio.Play();
	}

	public virtual void FixedUpdate()
	{
		if (time >= Levels[Level].LevelTime)
		{
			// Once Level reaches the last index of Levels it stays there, and that level keeps
			// repeating its timer without advancing.
			if (Level != checked(Levels.Length - 1))
			{
				Level = checked(Level + 1);
				audio.clip = StartSound;
				audio.Play();
			}
			time = 0;
			if (Level >= MaxLevels)
			{
				Time.timeScale = 0f;
				RuntimeServices.SetProperty(GameObject.Find("Player").GetComponent("MouseLook"), "sensitivityX", 0);
				RuntimeServices.SetProperty(Camera.main.GetComponent("MouseLook"), "sensitivityY", 0);
				RuntimeServices.SetProperty(GameObject.Find("Player").GetComponent("PlayerController"), "End", true);
			}
		}
		else
		{
			if (GameObject.Find("Player") != null)
			{
				time = checked(time + 1);
			}
		}
		if (stime >= Levels[Level].SpawInterval)
		{
			stime = 0;
			SpawnZombies();
		}
		else
		{
			if (GameObject.Find("Player") != null)
			{
				stime = checked(stime + 1);
			}
		}
	}

	public virtual void SpawnZombies()
	{
		if (Levels[Level].Zombies.Length > 0)
		{
			for (i = 0; i < Levels[Level].Zombies.Length; i = checked(i + 1))
			{
				GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Levels[Level].Zombies[i].Type, Levels[Level].Zombies[i].SpawnPoint.position, Levels[Level].Zombies[i].SpawnPoint.rotation);
				RuntimeServices.SetProperty(gameObject.GetComponent("ZombieController"), "Health", Levels[Level].Zombies[i].HP);
				RuntimeServices.SetProperty(gameObject.GetComponent("ZombieController"), "Damage", Levels[Level].Zombies[i].Damage);
				RuntimeServices.SetProperty(gameObject.GetComponent("AIFollow"), "speed", Levels[Level].Zombies[i].Speed);
			}
		}
	}

	public virtual void OnGUI()
	{
		// time restarts at 0 on each level change, so the label shows for the first 151 fixed
		// steps of every level. Level is zero-based, hence the +1.
		if (time >= 0 && time <= 150)
		{
			GUI.skin = Gui;
			GUI.Label(new Rect(Screen.width / 2 - 150, 200f, 300f, 200f), "Day " + (Level + 1));
		}
	}
}
