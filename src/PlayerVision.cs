/*
 * Sizes a sphere trigger for a player's vision and scales its sonar sprite to match. The radius is
 * MinRadius + addRadius with a slow blip normally, and MaxRadius with a fast blip while an enemy
 * is inside. Trigger callbacks report other players to the multiplayer logic on entry and hide
 * their sonar pointer on exit. They also switch mines' controllers on as the mines enter and off
 * as they leave.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode()]
public class PlayerVision : MonoBehaviour
{
	Player player;
	SphereCollider col;
	float addRadius;
	public float MinRadius = 100;
	public float MaxRadius = 100;
	[HideInInspector]public bool detected;
	SonarPointer noiseSprite;
	float widthFactor; 
	
	void Start ()
	{
		StartCoroutine(DoGetPlayer());
	}

	IEnumerator DoGetPlayer()
	{
		// All setup runs before the first yield, so it completes inside Start itself.
		player = GetComponentInParent<Player>();
		col = collider as SphereCollider;

		addRadius = MaxRadius-MinRadius;
		// This equals MaxRadius; with both defaults at 100, the radius is 100 whether or not
		// anything is detected.
		col.radius = MinRadius + addRadius;

		noiseSprite = GetComponentInChildren<SonarPointer>();
		widthFactor = (512f/noiseSprite.spritePref.GetComponent<SpriteRenderer>().sprite.textureRect.width);
		
		yield return null;
	}
	
	void Update()
	{
		if (player == null)
			return;
		
		if(!detected)
		{
			col.radius = MinRadius + addRadius;
			noiseSprite.blipFrequency = 3f;
		}	
		else
		{
			col.radius = MaxRadius;
			noiseSprite.blipFrequency = 10f;
		}
		
		noiseSprite.scale = widthFactor * 0.4f * col.radius;
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.CompareTag (GameTags.Enemy))
		{
			detected = true;
		}
		
		if (other.CompareTag(GameTags.Player))
		{
			Player _player = other.GetComponentInParent<Player>();
			if(_player != player)
			{
				if(PhotonNetwork.connected)
				{
					GameObject.FindGameObjectWithTag(GameTags.MultiPlayerLogic).GetComponent<MultiplayerLogic>().CheckPlayerSonar(_player);
				}
			}
		}
		
		if (other.CompareTag(GameTags.Mine) && other.GetComponent<MineController>() != null)
		{
			other.GetComponent<MineController>().enabled = true;
			other.GetComponent<MineController>().Set(true);
		}
	}
	
	void OnTriggerStay (Collider other)
	{
		if (other.CompareTag (GameTags.Enemy))
		{
			detected = true;
		}
	}
	
	void OnTriggerExit (Collider other)
	{
		if (other.CompareTag (GameTags.Enemy))
		{
			// Any enemy leaving clears detected; OnTriggerStay sets it again on the next physics
			// step while another enemy remains inside.
			detected = false;
		}

		if (other.CompareTag(GameTags.Mine))
		{
			MineController currentMineController = other.GetComponent<MineController>();
			if(currentMineController != null)
			{
				other.GetComponent<MineController>().Set(false);
				other.GetComponent<MineController>().enabled = false;
			}
		}
		
		if (other.CompareTag(GameTags.Player))
		{
			Debug.Log(other.name);
			
			Player _player = other.GetComponentInParent<Player>();
			if(_player != player && _player.sonarPointer != null)
				_player.sonarPointer.visible = false;
		}
	}
}
