using System;
using UnityEngine;

/// <summary>
/// One ground type: the tag that the player's downward ray matches, and its sounds.
/// </summary>
[Serializable]
public class ObjectsTypes
{
	public string TagName;
	public AudioClip StepSound;
	public AudioClip StepSoundTwo;
	public AudioClip JumpSound;
	public AudioClip FallSound;
}
