/*
 * Grows this sphere trigger with the player's speed and holds it at full size once the player is
 * inside. Update scales the radius between MinRadius and MaxRadius by the ratio of squared speed
 * to squared MaxSpeed. The trigger callbacks set detected, which switches Update to MaxRadius.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DetectPlayerTrigger : MonoBehaviour {
	public float	MinRadius = 20.0f;
	public float	MaxRadius = 40.0f;
	Transform 		player;
	Rigidbody		playerRigid;
	Stering			playerStering;
	SphereCollider	col;
	float			addRadius = 0;
	
	[HideInInspector]
	public	bool	detected = false;

	// Use this for initialization
	void Start () {
		player = Player.Instance.transform;
		playerRigid = player.rigidbody;
		playerStering = player.GetComponent<Stering>();
	
		col = collider as SphereCollider;
		addRadius = MaxRadius - MinRadius;
		
		col.radius = MinRadius + addRadius;
	}
	
	void Update () {
		if(detected == false)
		{
			// With min 20, max 40 and the player at half MaxSpeed, 20 * 0.25 = 5, so the radius is
			// 25.
			addRadius = (MaxRadius - MinRadius) * playerRigid.velocity.sqrMagnitude / (playerStering.MaxSpeed * playerStering.MaxSpeed);
			col.radius = MinRadius + addRadius;

		}
		else
		{
			col.radius = MaxRadius;
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			detected = true;
		}
	}
	
	void OnTriggerStay(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			detected = true;
		}
	}
	
	
	void OnTriggerExit(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			detected = false;
		}
	}
	
	
	
}
