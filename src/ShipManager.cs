/*
 * Collects the ShipEnemyController components under it on Awake; each ship removes itself when it
 * sinks or is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShipManager : MonoBehaviour
{
	[HideInInspector]
	public List<ShipEnemyController> ShipsArr = new List<ShipEnemyController>();

	void Awake()
	{
		ShipsArr.Clear();
		ShipsArr.AddRange(GetComponentsInChildren<ShipEnemyController>());
	}
}
