/*
 * Serializable per-weapon settings grouping prefabs, sounds, damage and firing numbers, ammunition
 * counts, transforms and an Animas set of clips and speeds.
 */
using System;
using UnityEngine;

[Serializable]
public class WeaponIDs
{
	public string Name;
	public bool Enabled;
	public GameObject WeaponModel;
	public GameObject MuzzleFlash;
	public GameObject BulletHole;
	public GameObject BulletEffect;
	public GameObject BulletBloodEffect;
	public GameObject BulletBloodHole;
	public AudioClip HitSound;
	public AudioClip FireSound;
	public AudioClip ReloadSound;
	public Vector3 ModelScale;
	/// <summary>
	/// These initializers give the starting values for a newly created instance; serialized values
	/// replace them when loaded.
	/// </summary>
	public float Damage = 50;
	public float FireInterval = 10;
	public float ReloadTime = 60;
	public float Randomize = 10;
	public int ClipSize = 20;
	public int MaxClipSize = 20;
	public int Clips = 100;
	public int DamageDistance = 100;
	public int Impulse = 1000;
	public bool OneShot;
	public int Bullets = 1;
	public Transform MuzzleSocket;
	public Transform WeaponLocation;
	/// <summary>
	/// Animas is also marked Serializable, so its fields serialize nested inside this object.
	/// </summary>
	public Animas Animations;
}
