/*
 * On spawn, pushes a ragdoll child backward with the Impulse of the weapon the player has equipped
 * at that moment, then plays one of three death sounds.
 */
using System;
using UnityEngine;

[Serializable]
public class DeadZombieController : MonoBehaviour
{
	public int Type = 1;
	public AudioClip Dead1;
	public AudioClip Dead2;
	public AudioClip Dead3;
	
	public void Start()
	{
		var ws = GameObject.Find("Player").GetComponent<WeaponSystem>();

		// Type selects the child path to the rigidbody; types other than 1 or 2 get no push.
		if(Type == 1) transform.GetChild(1).GetChild(1).GetChild(0).rigidbody.AddForce(-transform.forward * ws.Weapons[ws.Weapon-1].Impulse);
		if(Type == 2) transform.GetChild(1).GetChild(1).GetChild(0).GetChild(2).rigidbody.AddForce(-transform.forward * ws.Weapons[ws.Weapon-1].Impulse);

		var DeadClip = 0;
		DeadClip = UnityEngine.Random.Range(0, 3);

		if(DeadClip >= 0 && DeadClip < 1) audio.clip = Dead1;
		if(DeadClip >= 1 && DeadClip < 2) audio.clip = Dead2;
		if(DeadClip >= 2 && DeadClip < 3) audio.clip = Dead3;

		audio.Play();
	}

	public void Update()
	{
	}
}
