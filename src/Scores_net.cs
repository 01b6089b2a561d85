/*
 * Adds a scoreboard row from the prefab under the container, then has the container fill it for
 * the player.
 */
using UnityEngine;

public class Scores_net : MonoBehaviour
{
	public GameObject scoreFieldPrefab;
	public StatsContainer Container;

	public void CreateScoreField(Player player)
	{
		GameObject row = NGUITools.AddChild(Container.gameObject, scoreFieldPrefab);
		Container.CreateAndFill(player, row.GetComponent<PlayerStats_Net>());
	}
}
