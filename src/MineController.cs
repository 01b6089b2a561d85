using UnityEngine;

/// <summary>
/// A mine armed while the player can see it (PlayerVision calls Set and toggles enabled). Touching
/// the player or a ship raises DestroyMine when a script listens, else it explodes.
/// </summary>
public class MineController : MonoBehaviour
{
	public delegate void MineEvt();
	public event MineEvt DestroyMine;

	public bool IsMoveAnim = true;
	public float bobHeight = 0.3f;
	public float bobSpeed = 1.5f;
	public float damage = 30f;
	public float explosionRange = 10f;

	Transform mine;
	Vector3 mineStart;
	float bobAngle;
	bool armed;
	bool exploded;

	void Awake()
	{
		mine = transform.FindChild("mine");
		mineStart = mine.localPosition;
		bobAngle = Random.value * Mathf.PI * 2;
	}

	void Update()
	{
		if (IsMoveAnim)
		{
			bobAngle += Time.deltaTime * bobSpeed;
			mine.localPosition = mineStart + Vector3.up * (Mathf.Sin(bobAngle) * bobHeight);
		}
	}

	public void Set(bool active)
	{
		armed = active;
	}

	// Trigger messages reach a disabled component too, so arming is what counts here.
	void OnTriggerEnter(Collider other)
	{
		if (exploded || (!armed && DestroyMine == null))
			return;

		if (other.CompareTag(GameTags.Player) || other.CompareTag(GameTags.EnemyShip))
		{
			if (DestroyMine != null)
				DestroyMine();
			else
				ExplodeForce();
		}
	}

	public void ExplodeForce()
	{
		if (exploded)
			return;
		exploded = true;
		Blast(transform.position, explosionRange, damage);
		Destroy(gameObject);
	}

	// The explosion, and a hit on the player in range that falls with distance, as a torpedo's.
	public static void Blast(Vector3 position, float range, float damage)
	{
		Instantiate(PrefabsManager.Instance.underwaterExplosion, position, Quaternion.identity);
		Collider[] cols = Physics.OverlapSphere(position, range);
		foreach (Collider col in cols)
		{
			if (col.CompareTag(GameTags.Player))
			{
				float distToPlayer = (col.transform.position - position).magnitude / range;
				GameData.Instance.getLookAtPlayer.ShakeCamOnHit(1.5f, 2.0f, 20.0f, distToPlayer);
				Player.Instance.GetHit(damage, distToPlayer);
				break;
			}
		}
	}
}
