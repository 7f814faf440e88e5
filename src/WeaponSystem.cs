/*
 * Handles the player's guns. Weapon is a 1-based index into Weapons, and almost every method reads
 * or changes the entry Weapons[Weapon-1]. Update turns mouse and key input into firing, weapon
 * switches and reloads, and FixedUpdate counts down the fire cooldown. Fire raycasts each pellet
 * from the screen centre, spawns effects and subtracts zombie health. Reloads run on timers:
 * PlayAudio starts the reload animation and sound, and ReloadWeapon later refills the magazine and
 * clears reloading.
 */
using System;
using UnityEngine;

[Serializable]
public class WeaponSystem : MonoBehaviour
{
	private GameObject SpawnPoint;
	public int Weapon = 1;
	public bool UseNums;
	public WeaponIDs[] Weapons;

	private int fire;
	private int FireSpeed;
	/// <summary>
	/// Gates one-shot weapons: a mouse press sets it and each shot clears it, so holding the button
	/// fires only once.
	/// </summary>
	private bool CanFire = true;
	private int Ran;
	private bool firing;
	private bool start = true;
	private RaycastHit rayc;
	private Transform Sock;
	private bool reloading;
	private GameObject EquippedModel;
	/// <summary>
	/// Set after a number-key switch and cleared when any number key is released, so a held key
	/// switches only once.
	/// </summary>
	private bool down;

	public void Start()
	{
		Screen.lockCursor = true;
		SpawnPoint = GameObject.Find("SpawnPoint");
		// start lets ChangeWeapon instantiate the initial weapon even though its ID already equals
		// Weapon.
		start = true;
		ChangeWeapon(Weapon);
		start = false;
	}

	public void Update()
	{
		if(firing && fire == 0)
		{
			if(Weapons[Weapon-1].OneShot == false)
				Fire();

			if(Weapons[Weapon-1].OneShot == true)
				if(CanFire == true)
					Fire();
		}

		if(Input.GetMouseButton(0) && Weapons[Weapon-1].OneShot == false && GameObject.Find("Player").GetComponent<PlayerController>().inv == false && GameObject.Find("Player").GetComponent<PlayerController>().pause == false)
		{
			firing = true;
		}

		if(Input.GetMouseButtonDown(0) && Weapons[Weapon-1].OneShot == true && GameObject.Find("Player").GetComponent<PlayerController>().inv == false && GameObject.Find("Player").GetComponent<PlayerController>().pause == false)
		{
			CanFire = true;
			firing = true;
		}

		if(Input.GetMouseButtonUp(0))
		{
			firing = false;
		}

		if(UseNums == true)
		{
			// These lines index Weapons up to 8, so with UseNums on the array needs nine entries;
			// slots without a model are skipped.
			if(Input.GetKeyDown("1") && down == false) { if(Weapons[0].WeaponModel != null) { if(reloading == false) { ChangeWeapon(1); down = true; } } }
			if(Input.GetKeyDown("2") && down == false) { if(Weapons[1].WeaponModel != null) { if(reloading == false) { ChangeWeapon(2); down = true; } } }
			if(Input.GetKeyDown("3") && down == false) { if(Weapons[2].WeaponModel != null) { if(reloading == false) { ChangeWeapon(3); down = true; } } }
			if(Input.GetKeyDown("4") && down == false) { if(Weapons[3].WeaponModel != null) { if(reloading == false) { ChangeWeapon(4); down = true; } } }
			if(Input.GetKeyDown("5") && down == false) { if(Weapons[4].WeaponModel != null) { if(reloading == false) { ChangeWeapon(5); down = true; } } }
			if(Input.GetKeyDown("6") && down == false) { if(Weapons[5].WeaponModel != null) { if(reloading == false) { ChangeWeapon(6); down = true; } } }
			if(Input.GetKeyDown("7") && down == false) { if(Weapons[6].WeaponModel != null) { if(reloading == false) { ChangeWeapon(7); down = true; } } }
			if(Input.GetKeyDown("8") && down == false) { if(Weapons[7].WeaponModel != null) { if(reloading == false) { ChangeWeapon(8); down = true; } } }
			if(Input.GetKeyDown("9") && down == false) { if(Weapons[8].WeaponModel != null) { if(reloading == false) { ChangeWeapon(9); down = true; } } }

			if(Input.GetKeyUp("1") || Input.GetKeyUp("2") || Input.GetKeyUp("3") || Input.GetKeyUp("4") || Input.GetKeyUp("5") || Input.GetKeyUp("6") || Input.GetKeyUp("7") || Input.GetKeyUp("8") || Input.GetKeyUp("9"))
				if(down == true) down = false;
		}

		// A manual reload needs spare rounds and a magazine that is not full. The animation and
		// sound start at once, and the refill follows ReloadTime - WaitForReload later, the same
		// gap as in an automatic reload.
		if(Input.GetKeyDown("r") && Weapons[Weapon-1].Clips > 0 && Weapons[Weapon-1].ClipSize != Weapons[Weapon-1].MaxClipSize && reloading == false && GameObject.Find("Player").GetComponent<PlayerController>().inv == false && GameObject.Find("Player").GetComponent<PlayerController>().pause == false)
		{
			reloading = true;
			Invoke("ReloadWeapon", Weapons[Weapon-1].ReloadTime - Weapons[Weapon-1].Animations.WaitForReload);
			Invoke("PlayAudio", 0);
		}

		// While moving with no cooldown and no reload, the run clip cross-fades in; otherwise its
		// speed is set to 0, freezing it in place.
		if(GetComponent<PlayerController>().Move == true && fire == 0 && reloading == false)
		{
			if(Weapons[Weapon-1].Animations.Run != null)
			{
				EquippedModel.animation[Weapons[Weapon-1].Animations.Run.name].speed = Weapons[Weapon-1].Animations.RunSpeed;
				EquippedModel.animation.CrossFade(Weapons[Weapon-1].Animations.Run.name);
			}
		}

		else {if(Weapons[Weapon-1].Animations.Run != null) EquippedModel.animation[Weapons[Weapon-1].Animations.Run.name].speed = 0;}
	}

	public void FixedUpdate()
	{
		// The float subtraction truncates back to an int, so each step removes one: 5 becomes 4.9,
		// then 4.
		if(fire > 0) fire = (int)(fire - 0.1f);
	}

	public void Fire()
	{
		if(Weapons[Weapon-1].ClipSize > 0 && reloading == false)
		{
			if(Weapons[Weapon-1].Animations.Fire != null)
			{
				EquippedModel.animation[Weapons[Weapon-1].Animations.Fire.name].speed = Weapons[Weapon-1].Animations.FireSpeed;
				EquippedModel.animation.Stop();
				EquippedModel.animation.Play(Weapons[Weapon-1].Animations.Fire.name);
			}

			// Each of Bullets pellets gets its own muzzle flash, random jitter and raycast, but
			// ammo and sound are spent once per shot.
			for (int i = 0; i < Weapons[Weapon-1].Bullets; i++)
			{
				GameObject MuzzleClone = (GameObject)Instantiate(Weapons[Weapon-1].MuzzleFlash, Weapons[Weapon-1].MuzzleSocket.position, Weapons[Weapon-1].MuzzleSocket.rotation);
				MuzzleClone.transform.parent = SpawnPoint.transform;

				float ranx;
				float rany;

				ranx = UnityEngine.Random.Range(-Weapons[Weapon-1].Randomize, Weapons[Weapon-1].Randomize);
				rany = UnityEngine.Random.Range(-Weapons[Weapon-1].Randomize, Weapons[Weapon-1].Randomize);

				// The ray passes through the screen centre offset by up to Randomize pixels, with
				// ranx applied vertically and rany horizontally.
				if(Physics.Raycast(Camera.main.ScreenPointToRay(new Vector2(Screen.width / 2 + rany, Screen.height / 2 + ranx)), out rayc, Weapons[Weapon-1].DamageDistance))
				{
					Quaternion RotationRay;
					GameObject HitEffect = null;

					RotationRay = Quaternion.FromToRotation(Vector3.up, rayc.normal);

					// Hits on an Enemy root or a tagged body part show blood. Damage applies only
					// for the four part tags: Body takes full damage, Hand and Leg take half, and
					// Head takes ten times.
					if(rayc.transform.root.tag == "Enemy" || rayc.transform.tag == "Body" || rayc.transform.tag == "Hand" || rayc.transform.tag == "Head" || rayc.transform.tag == "Leg")
					{
						HitEffect = (GameObject)Instantiate(Weapons[Weapon-1].BulletBloodEffect, rayc.point, RotationRay);
						HitEffect.audio.clip = Weapons[Weapon-1].HitSound;
						HitEffect.audio.Play();

						if(rayc.transform.tag == "Body") rayc.transform.root.gameObject.GetComponent<ZombieController>().Health -= Weapons[Weapon-1].Damage;
						if(rayc.transform.tag == "Hand") rayc.transform.root.gameObject.GetComponent<ZombieController>().Health -= Weapons[Weapon-1].Damage / 2;
						if(rayc.transform.tag == "Leg") rayc.transform.root.gameObject.GetComponent<ZombieController>().Health -= Weapons[Weapon-1].Damage / 2;
						if(rayc.transform.tag == "Head") rayc.transform.root.gameObject.GetComponent<ZombieController>().Health -= Weapons[Weapon-1].Damage * 10;
					}

					else if(rayc.transform.root.tag == "Dead")
					{
						GameObject HoleClone = (GameObject)Instantiate(Weapons[Weapon-1].BulletBloodHole, rayc.point, RotationRay);
						HitEffect = (GameObject)Instantiate(Weapons[Weapon-1].BulletBloodEffect, rayc.point, RotationRay);

						// Parenting the hole to the hit part makes it follow the moving corpse.
						HoleClone.transform.parent = rayc.transform;
					}

					else
					{
						HitEffect = (GameObject)Instantiate(Weapons[Weapon-1].BulletEffect, rayc.point, RotationRay);
						GameObject HoleClone = (GameObject)Instantiate(Weapons[Weapon-1].BulletHole, rayc.point, RotationRay);

						HoleClone.transform.Rotate(0, 90, 0);
					}

					HitEffect.transform.Rotate(-90, 0, 0);
				}

			}

			SpawnPoint.audio.clip = Weapons[Weapon-1].FireSound;
			SpawnPoint.audio.Play();

			// The cooldown takes the integer part of FireInterval; for example, 2.7 gives 2
			// physics steps.
			if(Weapons[Weapon-1].OneShot == false) fire = (int)Weapons[Weapon-1].FireInterval;
			if(Weapons[Weapon-1].OneShot == true) {CanFire = false; fire = (int)Weapons[Weapon-1].FireInterval;}


			Weapons[Weapon-1].ClipSize--;

			if(Weapons[Weapon-1].ClipSize <= 0 && Weapons[Weapon-1].Clips > 0 && Weapons[Weapon-1].ClipSize != Weapons[Weapon-1].MaxClipSize)
			{
				reloading = true;
				Invoke("ReloadWeapon", Weapons[Weapon-1].ReloadTime);
				Invoke("PlayAudio", Weapons[Weapon-1].Animations.WaitForReload);
			}
		}
	}

	public void ChangeWeapon(int ID)
	{
		// Skips reselecting the current weapon, except during Start, and ignores weapons that
		// ActivateWeapon has not yet enabled.
		if(ID != Weapon || start == true)
		if(Weapons[ID-1].Enabled == true)
		{
			Weapon = ID;

			// The old model is found by the name Unique, which the new model receives below, so
			// each switch removes the previous one.
			Destroy(GameObject.Find("Unique"));
			EquippedModel = (GameObject)Instantiate(Weapons[Weapon-1].WeaponModel, Weapons[Weapon-1].WeaponLocation.position, Weapons[Weapon-1].WeaponLocation.rotation);
			EquippedModel.transform.localScale = Weapons[Weapon-1].ModelScale;
			EquippedModel.transform.parent = Weapons[Weapon-1].WeaponLocation;
			EquippedModel.name = "Unique";
		}
	}

	public void ReloadWeapon()
	{
		int value;

		// Clips counts loose rounds. With MaxClipSize 30, ClipSize 5 and Clips 100, the result is
		// ClipSize 30 and Clips 75; with Clips 10 instead, it is ClipSize 15 and Clips 0.
		value = Weapons[Weapon-1].MaxClipSize - Weapons[Weapon-1].ClipSize;

		if(Weapons[Weapon-1].Clips >= value)
		{
			Weapons[Weapon-1].ClipSize += value;
			Weapons[Weapon-1].Clips -= value;
		}

		else
		{
			Weapons[Weapon-1].ClipSize += Weapons[Weapon-1].Clips;
			Weapons[Weapon-1].Clips = 0;
		}

		reloading = false;
	}

	public int GetClipSize()
	{
		return Weapons[Weapon-1].ClipSize;
	}

	public int GetClips()
	{
		return Weapons[Weapon-1].Clips;
	}

	/// <summary>
	/// Returns a 0-based index, unlike the 1-based IDs used by Weapon and ActivateWeapon. It
	/// returns 0 both for the first entry and when no name matches.
	/// </summary>
	public int FindByName(string Name)
	{
		for (int i = 0; i < Weapons.Length; i++)
		{
			if(Weapons[i].Name == Name)
			{
				return i;
			}
		}

		return 0;
	}

	public void PlayAudio()
	{
		if(Weapons[Weapon-1].Animations.Reload != null)
		{
			EquippedModel.animation[Weapons[Weapon-1].Animations.Reload.name].speed = Weapons[Weapon-1].Animations.ReloadSpeed;
			EquippedModel.animation.Stop();
			EquippedModel.animation.Play(Weapons[Weapon-1].Animations.Reload.name);
		}

		SpawnPoint.audio.clip = Weapons[Weapon-1].ReloadSound;
		SpawnPoint.audio.Play();
	}

	public void ActivateWeapon(int ID)
	{
		Weapons[ID-1].Enabled = true;
	}
}
