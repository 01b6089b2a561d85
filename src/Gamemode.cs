/*
 * Wraps one multiplayer mode, giving its round length and a random spawn point.
 */
using UnityEngine;
using System.Collections.Generic;

public class Gamemode
{
	private MultiplayerMode type;

	public Gamemode(MultiplayerMode type)
	{
		this.type = type;
	}

	public MultiplayerMode GetGamemodeType()
	{
		return type;
	}

	public float GetRoundTime()
	{
		// Only team deathmatch has its own round time; every other mode uses the deathmatch time.
		if (type == MultiplayerMode.TeamDeathmatch)
			return GlobalVariables.TEAM_DEATH_MATCH_ROUND_TIME;
		return GlobalVariables.DEATH_MATCH_ROUND_TIME;
	}

	/// <summary>
	/// A random spawn point of the team; in deathmatch any of them.
	/// </summary>
	public Transform GetSpawnPoint(Sides team)
	{
		Object[] points = Object.FindObjectsOfType(typeof(SpawnPoint_Net));
		List<Transform> fit = new List<Transform>();
		for (int i = 0; i < points.Length; i++)
		{
			SpawnPoint_Net sp = (SpawnPoint_Net)points[i];
			// In deathmatch every spawn point fits, whatever its team.
			if (type == MultiplayerMode.Deathmatch || sp.team == team)
				fit.Add(sp.transform);
		}
		// The integer Random.Range excludes its upper bound, so any index is valid; with no
		// fitting point the list is empty and indexing it throws.
		return fit[Random.Range(0, fit.Count)];
	}
}
