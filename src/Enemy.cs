using UnityEngine;
using System.Collections.Generic;

public class Enemy : MonoBehaviour
{
	public static List<Enemy> enemiesAtCurrentLevel = new List<Enemy>();
	public static int enemyCount { get { return enemiesAtCurrentLevel.Count; } }

	[HideInInspector]
	public EnemyController enemyController;

	public static void Restart()
	{
		enemiesAtCurrentLevel.Clear();
	}

	void Awake()
	{
		enemyController = GetComponent<EnemyController>();
	}

	// Registers after every Awake of the scene, so Player.Awake's Restart cannot wipe it.
	void Start()
	{
		enemiesAtCurrentLevel.Add(this);
	}

	void OnDestroy()
	{
		enemiesAtCurrentLevel.Remove(this);
	}
}
