using UnityEngine;

/// <summary>
/// A bomb dropped by a ship: sinks and explodes near or on the player, on the terrain or when its
/// life is up; a torpedo blast destroys it harmlessly.
/// </summary>
public class DeepseaBombController : MonoBehaviour
{
	public float sinkSpeed = 3f;
	public float triggerDistance = 4f;
	public float damage = 20f;
	public float explosionRange = 10f;
	public float lifeTime = 15f;

	bool exploded;

	void Update()
	{
		transform.position += Vector3.down * sinkSpeed * Time.deltaTime;

		lifeTime -= Time.deltaTime;
		if (lifeTime <= 0)
		{
			Explode(true);
			return;
		}

		if ((Player.Instance.cachedTransform.position - transform.position).sqrMagnitude < triggerDistance * triggerDistance)
			Explode(true);
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag(GameTags.Player) || other.CompareTag(GameTags.Terrain))
			Explode(true);
	}

	public void DestroyByHit()
	{
		Explode(false);
	}

	void Explode(bool hurt)
	{
		if (exploded)
			return;
		exploded = true;

		if (hurt)
			MineController.Blast(transform.position, explosionRange, damage);
		else
			Instantiate(PrefabsManager.Instance.underwaterExplosion, transform.position, Quaternion.identity);
		Destroy(gameObject);
	}
}
