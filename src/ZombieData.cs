using System;
using UnityEngine;

/// <summary>
/// One zombie of a wave: its prefab, where it spawns, and the values set into its ZombieController and AIFollow.
/// </summary>
[Serializable]
public class ZombieData
{
	public GameObject Type;
	public Transform SpawnPoint;
	public float HP;
	public int Damage;
	public float Speed;
}
