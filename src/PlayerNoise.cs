/*
 * Sizes a sphere trigger around a player to stand for the noise it makes, and scales a sonar
 * sprite to match. A coroutine waits for Player.Instance and then caches components and base
 * values; until it does, Update returns early. During GAME_STARTED the radius grows with the
 * square of the player's speed. While detected, the radius jumps to MaxRadius with a faster blip
 * and the alarm plays once. Detection is then recomputed from enemies in ATTACK state and from
 * ships that report the player. Torpedo launches add a decaying bonus in networked play, and
 * trigger callbacks show or hide another player's sprite.
 */
using UnityEngine;
using System.Collections;

public class PlayerNoise : MonoBehaviour
{
	Player player;
	Rigidbody playerRigid;
	Stering playerStering;
	[HideInInspector]
	public SphereCollider col;
	float addRadius;
	float addTorpedo;
	public float MinRadius = 40;
	public float MaxRadius = 80;
	
	public bool detected;
	SonarPointer noiseSprite;
	float widthFactor; 
	float MaxPlayerSpeedMagnitudeSQ;
	float MaxPlayerSpeedMagnitudeSQHalf;
	
	ShipManager shipManager;
	
	bool noiseSfx;
	
	void Awake()
	{
		GameObject go = GameObject.FindGameObjectWithTag("ShipManager");
		if (go != null)
			shipManager = go.GetComponent<ShipManager>();
	}
	
	void Start ()
	{
		StartCoroutine(DoGetPlayer());
	}

	IEnumerator DoGetPlayer()
	{
		while(Player.Instance == null)
		{
			yield return null;
		}

		player = GetComponentInParent<Player>();
		playerRigid = player.transform.rigidbody;
		playerStering = Player.Instance.steering;
		col = collider as SphereCollider;
		addRadius = MaxRadius-MinRadius;
		col.radius = MinRadius;
		
		noiseSprite = GetComponentInChildren<SonarPointer>();
		// Ratio of 512 to the sprite's texture width, so noiseSprite.scale follows the collider
		// radius whatever the sprite's pixel size.
		widthFactor = (512f/noiseSprite.spritePref.GetComponent<SpriteRenderer>().sprite.textureRect.width);
		
		MaxPlayerSpeedMagnitudeSQ = (Player.Instance.steering.MaxSpeed * Player.Instance.steering.MaxSpeed);
		MaxPlayerSpeedMagnitudeSQHalf = Player.Instance.steering.MaxSpeed;
		
		if(Player.Instance != player && noiseSprite != null)
		{
			noiseSprite.visible = false;
		}

		// This is set after addRadius was taken from the inspector values, so Update works on the
		// range MinRadius to 60; with the default MinRadius of 40 that is a 20-unit span.
		MaxRadius = 60f;
	}
	
	void Update()
	{
		if (player == null)
			return;

		if (noiseSprite == null)
			return;
		
		if (Game.currentState != GameStates.GAME_STARTED)
			return;

		if(!detected)
		{
			noiseSfx = false;

			float velocityMagnitude = playerRigid.velocity.magnitude;
			float qtValue = velocityMagnitude * velocityMagnitude / MaxPlayerSpeedMagnitudeSQHalf / MaxPlayerSpeedMagnitudeSQHalf;
			
			addRadius = (MaxRadius - MinRadius) * playerRigid.velocity.sqrMagnitude /  MaxPlayerSpeedMagnitudeSQ;
			addRadius = Mathf.Min((MaxRadius - MinRadius), addRadius);
			col.radius = MinRadius +  addRadius;

			noiseSprite.blipFrequency = 3f;
			
			// This is the speed ratio squared: with MaxSpeed 10 and speed 5, qtValue is 0.25 and
			// the radius is 40 + 20 × 0.25 = 45.
			col.radius = Mathf.Min(MinRadius + ((MaxRadius - MinRadius )* qtValue), MaxRadius);
			
			if(PhotonNetwork.connected)
			{
				col.radius = Mathf.Min(MinRadius + addRadius + addTorpedo, MaxRadius);
			}	
		}	
		else
		{
			if (noiseSfx == false)
				{
					noiseSfx = true;
					player.SndManager.PlayAlarmSfx();
				}
				
			col.radius = MaxRadius;
			noiseSprite.blipFrequency = 10f;
		}
		
		noiseSprite.scale = widthFactor * 0.4f * col.radius;
		
		if(Enemy.enemyCount <= 0 && shipManager != null  && shipManager.ShipsArr.Count <= 0)
		{
			detected = false;
		}
		else
		{

			bool detectedByShips = true;

			foreach(Enemy enemy in Enemy.enemiesAtCurrentLevel)
			{	
				if(enemy.enemyController.currentState == EnemyController.EnemyStates.ATTACK)
				{
					detected = true;
					detectedByShips = false;
					break;
				}
				detected = false;
			}

			if(detectedByShips && shipManager != null)
			{
				foreach(ShipEnemyController enemy in shipManager.ShipsArr)
				{	
					if(enemy.PlayerDetected)
					{
						detected = true;
						break;
					}
					detected = false;
				}
			}
		}

		// With MaxRadius 60, AddTorpedoNoise sets this to 45, and it drains at 5 per second, so
		// the bonus lasts about 9 seconds.
		if(addTorpedo > 0)
			addTorpedo -= Time.deltaTime * 5;
	}
	
	public void AddTorpedoNoise()
	{
		addTorpedo = MaxRadius * 0.75f;
	}
	
	void OnTriggerEnter(Collider other)
	{
		
		if (other.CompareTag(GameTags.PlayerVision) 
		    && other.transform.parent.CompareTag(GameTags.Player) 
		    && transform.parent.CompareTag(GameTags.PlayerOther))
		{
			noiseSprite.visible = true;
		}

	}
	
	void OnTriggerExit(Collider other)
	{
		if (other.CompareTag(GameTags.PlayerVision) 
		    && other.transform.parent.CompareTag(GameTags.Player)
		     && transform.parent.CompareTag(GameTags.PlayerOther))
		{
			noiseSprite.visible = false;
		}
	}
}
