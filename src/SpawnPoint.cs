/*
 * Moves a target transform to this object's position on Start and on each ReSpawn call. It
 * optionally sets the target's rotation from Euler angles, and a null target does nothing.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
	public Transform objectToSpawn = null;
	public Vector3 spawnRotation = Vector3.zero;
	public bool useSpawnRotation = true;

	void Start()
	{
		if(objectToSpawn == null)
			return;

		objectToSpawn.position = transform.position;
		if(useSpawnRotation)
			objectToSpawn.rotation = Quaternion.Euler(spawnRotation);
	}

	public void ReSpawn()
	{
		if(objectToSpawn == null)
			return;
		
		objectToSpawn.position = transform.position;
		if(useSpawnRotation)
			objectToSpawn.rotation = Quaternion.Euler(spawnRotation);
	}

}
