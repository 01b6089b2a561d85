/*
 * Singleton cache that looks up the player, the sonar map camera object and the LookAtPlayer
 * component on first use. A cached reference is looked up again whenever it compares equal to
 * null, which includes a destroyed Unity object. Each getter returns null when nothing is found
 * and retries on the next call.
 */
using UnityEngine;

public sealed class GameData
{
	public Player getPlayer
	{
		get
		{
			if(player == null)
			{
				player = Player.Instance;
				if (player == null)
				{
					player = UnityEngine.Object.FindObjectOfType<Player>();
				}
			}
			return player;
		}
	}
	public GameObject getSonarMap
	{
		get
		{
			if (sonarMap == null)
			{
				sonarMap = GameObject.Find("Camera-Sonar-Map");
			}
			return sonarMap;
		}
	}
	public LookAtPlayer getLookAtPlayer
	{
		get
		{
			if (lookAtPlayer == null)
			{
				lookAtPlayer = UnityEngine.Object.FindObjectOfType<LookAtPlayer>();
			}

			return lookAtPlayer;
		}
	}

	public static readonly GameData Instance = new GameData();
	private GameData() { }
	private Player player;
	private GameObject sonarMap;
	private LookAtPlayer lookAtPlayer;
	public int score = 0;
}
