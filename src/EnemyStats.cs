/*
 * Tracks health: each hit subtracts damage times factor and raises GetHitEnemy, and at zero or
 * below it raises KillEnemy and the global kill event, spawns an explosion and destroys the
 * object. The dead flag makes later hits do nothing.
 */
using UnityEngine;

public class EnemyStats : MonoBehaviour
{
	public delegate void EnemyEvt();
	public event EnemyEvt GetHitEnemy;
	public event EnemyEvt KillEnemy;

	public float Health = 100f;
	bool dead;

	public void GetHit(float damage, float factor)
	{
		if (dead)
			return;

		Health -= damage * factor;
		if (GetHitEnemy != null)
			GetHitEnemy();

		if (Health <= 0)
			Kill();
	}

	void Kill()
	{
		dead = true;
		Health = 0;
		if (KillEnemy != null)
			KillEnemy();
		GameEvents.TriggerEnemyKilled();

		Instantiate(PrefabsManager.Instance.underwaterExplosion, transform.position, Quaternion.identity);
		Destroy(gameObject);
	}
}
