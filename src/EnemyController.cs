/*
 * Runs a two-state loop each frame: the reload timer counts down, the detect trigger's flag
 * switches between PATROL and ATTACK, and ATTACK turns toward the player, slows down and fires.
 * Waypoint following is paused on entering ATTACK only if it was enabled, and StopAttack restores
 * exactly that state, also when the object is disabled.
 */
using UnityEngine;

/// <summary>
/// Patrols with its FollowWayPoints until its DetectPlayerTrigger hears the player, then stops,
/// turns to the player and fires a torpedo every reloadTime seconds.
/// </summary>
public class EnemyController : MonoBehaviour
{
	public enum EnemyStates
	{
		PATROL,
		ATTACK
	}

	public EnemyStates currentState = EnemyStates.PATROL;

	public DetectPlayerTrigger detectTrigger;
	public Transform torpedoLaunch;
	public float reloadTime = 5f;
	public float firePower = 25f;
	public float torpedoLifeTime = 10f;
	public float explosionRange = 10f;
	public float turnSpeed = 1f;

	FollowWayPoints followWayPoints;
	bool wasPatrolling;
	float reload;

	void Awake()
	{
		followWayPoints = GetComponent<FollowWayPoints>();
	}

	void Update()
	{
		// Reload also counts down during PATROL, so an enemy whose timer has run out fires on the
		// first ATTACK frame.
		if (reload > 0)
			reload -= Time.deltaTime;

		bool detected = detectTrigger.detected;

		if (detected && currentState == EnemyStates.PATROL)
		{
			currentState = EnemyStates.ATTACK;
			wasPatrolling = followWayPoints.enabled;
			if (wasPatrolling)
				followWayPoints.enabled = false;
		}
		else if (!detected && currentState == EnemyStates.ATTACK)
		{
			StopAttack();
		}

		if (currentState == EnemyStates.ATTACK)
			Attack();
	}

	void Attack()
	{
		Vector3 dir = Player.Instance.cachedTransform.position - transform.position;
		// Aiming stays in the XY plane, so the enemy turns but never pitches toward a target at
		// another depth.
		dir.z = 0;
		// The turn is skipped within 0.1 units of the player, where LookRotation of a near-zero
		// vector has no direction.
		if (dir.sqrMagnitude > 0.01f)
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(dir, Vector3.up), Time.deltaTime * turnSpeed);

		// Each frame removes about a deltaTime fraction of the remaining velocity, so the enemy
		// drifts to a stop rather than halting.
		rigidbody.velocity = Vector3.Lerp(rigidbody.velocity, Vector3.zero, Time.deltaTime);

		// Reload is reset only when a shot is actually fired, so a shot blocked by game or player
		// state fires as soon as both allow it.
		if (reload <= 0 && Game.currentState == GameStates.GAME_STARTED && Player.Instance.currentState == Player.PlayerStates.ALIVE)
		{
			reload = reloadTime;
			FireTorpedo();
		}
	}

	void FireTorpedo()
	{
		GameObject go = (GameObject)Instantiate(PrefabsManager.Instance.torpedo, torpedoLaunch.position, torpedoLaunch.rotation);
		// The torpedo gets the player's position at launch time, not a live reference.
		go.GetComponent<Torpedo>().SetParams(gameObject, firePower, Player.Instance.cachedTransform.position, torpedoLifeTime, 1f, explosionRange, 0f, 0f);
	}

	void StopAttack()
	{
		currentState = EnemyStates.PATROL;
		if (wasPatrolling)
			followWayPoints.enabled = true;
		wasPatrolling = false;
	}

	// A hidden enemy keeps no ATTACK state behind, which PlayerNoise and USA4Logic would read.
	void OnDisable()
	{
		if (currentState == EnemyStates.ATTACK)
			StopAttack();
	}
}
