using System;
using UnityEngine;

/// <summary>
/// A zombie's clips; their names are played on its Animation.
/// </summary>
[Serializable]
public class Anims
{
	public AnimationClip Walk;
	public AnimationClip Run;
	public AnimationClip RunSecond;
	public AnimationClip Idle;
	public AnimationClip Attack;
	public AnimationClip AttackSecond;
	public AnimationClip AttackThird;
	public AnimationClip Death;
}
