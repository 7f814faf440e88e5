/*
 * Serializable set of animation clips, each paired with a speed, plus a reload wait value.
 */
using System;
using UnityEngine;

[Serializable]
public class Animas
{
	public AnimationClip Fire;
	public float FireSpeed;
	public AnimationClip Reload;
	public float ReloadSpeed;
	public float WaitForReload;
	public AnimationClip Idle;
	public float IdleSpeed;
	public AnimationClip Run;
	public float RunSpeed;
}
