using System;
using UnityEngine;

/// <summary>
/// Renames the game's window, titled OldTitle, to NewTitle. The game's window is the console that
/// the game runs in.
/// </summary>
[Serializable]
public class WinAPI : MonoBehaviour
{
	public void SetTitle(string OldTitle, string NewTitle)
	{
		Console.Title = NewTitle;
	}
}
