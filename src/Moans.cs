using System;
using UnityEngine;

/// <summary>
/// The six clips a zombie picks from at random when it moans.
/// </summary>
[Serializable]
public class Moans
{
	public AudioClip Moan1;
	public AudioClip Moan2;
	public AudioClip Moan3;
	public AudioClip Moan4;
	public AudioClip Moan5;
	public AudioClip Moan6;
}
