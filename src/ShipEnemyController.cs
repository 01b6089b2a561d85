using UnityEngine;

/// <summary>
/// Surface ship: spots the player while his noise sphere touches it, then drops deepsea bombs or
/// fires torpedoes every reloadTime seconds; sinks when its health is gone.
/// </summary>
public class ShipEnemyController : MonoBehaviour
{
	public enum WEAPON_TYPE
	{
		WEAPON_TORPEDO,
		WEAPON_MINE
	}

	public delegate void ShipEvt();
	public event ShipEvt KillShip;

	public WEAPON_TYPE Weapon = WEAPON_TYPE.WEAPON_MINE;
	public float Health = 100f;

	[HideInInspector]
	public bool PlayerDetected;

	public GameObject bombPrefab;
	public Transform launchPoint;
	public float reloadTime = 3f;
	public float firePower = 25f;
	public float torpedoLifeTime = 10f;
	public float explosionRange = 10f;
	public float sinkSpeed = 2f;
	public float sinkTime = 5f;

	ShipManager manager;
	float reload;
	bool sunk;

	void Awake()
	{
		manager = GetComponentInParent<ShipManager>();
	}

	void Update()
	{
		if (sunk)
		{
			transform.position += Vector3.down * sinkSpeed * Time.deltaTime;
			sinkTime -= Time.deltaTime;
			if (sinkTime <= 0)
				Destroy(gameObject);
			return;
		}

		if (reload > 0)
			reload -= Time.deltaTime;

		if (PlayerDetected && reload <= 0 && Player.Instance.currentState == Player.PlayerStates.ALIVE
		    && Game.currentState == GameStates.GAME_STARTED)
		{
			reload = reloadTime;
			Fire();
		}
	}

	void Fire()
	{
		if (Weapon == WEAPON_TYPE.WEAPON_MINE)
		{
			Instantiate(bombPrefab, launchPoint.position, Quaternion.identity);
		}
		else
		{
			GameObject go = (GameObject)Instantiate(PrefabsManager.Instance.torpedo, launchPoint.position, launchPoint.rotation);
			Torpedo torpedo = go.GetComponent<Torpedo>();
			torpedo.SetParams(gameObject, firePower, Player.Instance.cachedTransform.position, torpedoLifeTime, 1f, explosionRange, 0f, 0f);
			// Torpedo steers only for the Player and Enemy tags; a ship's torpedo homes as a sub's does.
			torpedo.torpedoHolder = GameTags.Enemy;
		}
	}

	public void GetHit(float damage, float distFactor01)
	{
		if (sunk)
			return;

		Health -= damage * Mathf.Clamp01(1 - distFactor01);
		if (Health <= 0)
		{
			Sink();
			if (KillShip != null)
				KillShip();
		}
	}

	/// <summary>
	/// Sinks the ship without raising KillShip: the caller (USA4Logic.KillDestroyerByMine) reports
	/// the kill itself.
	/// </summary>
	public void ForceKill()
	{
		if (!sunk)
			Sink();
	}

	void Sink()
	{
		sunk = true;
		Health = 0;
		PlayerDetected = false;
		manager.ShipsArr.Remove(this);

		FollowWayPoints follow = GetComponent<FollowWayPoints>();
		if (follow != null)
			follow.enabled = false;

		Instantiate(PrefabsManager.Instance.underwaterExplosion, transform.position, Quaternion.identity);
		GameEvents.TriggerEnemyKilled();
	}

	void OnTriggerEnter(Collider other)
	{
		if (!sunk && other.CompareTag(GameTags.PlayerNoise))
			PlayerDetected = true;
	}

	void OnTriggerStay(Collider other)
	{
		if (!sunk && other.CompareTag(GameTags.PlayerNoise))
			PlayerDetected = true;
	}

	void OnTriggerExit(Collider other)
	{
		if (other.CompareTag(GameTags.PlayerNoise))
			PlayerDetected = false;
	}

	void OnDestroy()
	{
		if (manager != null)
			manager.ShipsArr.Remove(this);
	}
}
