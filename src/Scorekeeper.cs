/*
 * Refreshes the scoreboard row of each player in Player.players; Instance is set in Awake.
 */
using UnityEngine;

public class Scorekeeper : MonoBehaviour
{
	public static Scorekeeper Instance;

	void Awake()
	{
		Instance = this;
	}

	public void UpdatePlayersInfo()
	{
		for (int i = 0; i < Player.players.Count; i++)
		{
			Player.players[i].scoreField.Refresh();
		}
	}
}
