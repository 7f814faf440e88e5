using System;

/// <summary>
/// One day: its length and the interval between waves in fixed steps, and the zombies of each wave.
/// </summary>
[Serializable]
public class LevelData
{
	public int LevelTime;
	public int SpawInterval;
	public ZombieData[] Zombies;
}
