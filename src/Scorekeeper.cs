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
		for (int i = 0; i < Player.players.Count; i++) {
			Player p = Player.players[i];
			if (p != null && p.scoreField != null)
				p.scoreField.Refresh();
		}
	}
}
