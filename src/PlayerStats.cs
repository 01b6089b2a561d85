/*
 * Holds a player's weapon settings and ammo counts. Awake takes the flare reload from
 * PlayerLocalParams when UseFlare is set, and Reset refills flares and torpedos to their maxima.
 */
using UnityEngine;

public class PlayerStats : MonoBehaviour
{
	public float FirePower = 20;
	public float TorpedoLifeTime = 10;
	public float TorpedoMaxSpeed = 10;
	public float TorpedoRotSpeed = 1.5f;
	public float flareFireRate = 1;
	public int flares = 10;
	public int torpedos = 10;
	
	public int MaxFlares = 30;
	public int MaxTorpedos = 30;

	public float maxDepth;
	
	public static PlayerStats Instance;
	
	void Awake()
	{
		GameObject go = GameObject.FindWithTag("PlayerLocalsParams");
		
		if(go != null)
		{
			PlayerLocalParams playerLocalParams = go.GetComponent<PlayerLocalParams>();
			
			if(playerLocalParams.UseFlare) 	flareFireRate = playerLocalParams.FlareReload;
		}
	}
	
	public void Reset()
	{
		flares = MaxFlares;
		torpedos = MaxTorpedos;
	}
	
	public void SetMaxDepth(float currentDepth)
	{
		// Keeps the lowest depth passed in: 0, then -12, then -5 leaves -12.
		if(currentDepth < maxDepth)
			maxDepth = currentDepth;
	}

}
