/*
 * Drives the flare button: it waits for the player, then counts time since the last shot and marks
 * the button ready once the player's flare fire rate has passed. FireFlare launches a flare
 * locally or through an RPC, depending on the networking mode, and then empties the button and
 * restarts the cooldown.
 */
using System.Collections;
using UnityEngine;

public class HUD_BtnFlares : MonoBehaviour
{
	public UISprite spriteActive;

	public UIToggle toggle;

	private float timer;

	private PlayerStats playerStats;

	private bool isReady;

	private int check;

	private void Start()
	{
		StartCoroutine(DoGetPlayer());
	}

	private IEnumerator DoGetPlayer()
	{
		// Polls once per frame until a Player exists, so playerStats stays null and Update does
		// nothing until then.
		while (Player.Instance == null)
		{
			yield return null;
		}
		playerStats = Player.Instance.playerStats;
		SetReady();
	}

	private void Update()
	{
		if (playerStats != null)
		{
			timer += Time.deltaTime;
			// For example, with flareFireRate 5 the button turns ready on the first frame after 5
			// seconds have passed since SetEmpty; the isReady check keeps it from being re-applied
			// every frame.
			if (timer > playerStats.flareFireRate && !isReady)
			{
				SetReady();
			}
		}
	}

	public void SetReady()
	{
		isReady = true;
		// Forces the toggle on; FireFlare fires only when the toggle reads off, so the button's
		// own click has to flip it first.
		toggle.value = true;
		spriteActive.spriteName = "button_on_fire";
		Debug.Log("SetReady");
	}

	public void SetEmpty()
	{
		timer = 0f;
		isReady = false;
		spriteActive.spriteName = "button_off_unPressed";
		Debug.Log("SetEmpty");
	}

	public void CheckFlares()
	{
		if (playerStats != null)
		{
			if (timer >= playerStats.flareFireRate)
			{
				SetReady();
			}
			else
			{
				SetEmpty();
			}
		}
	}

	public void FireFlare()
	{
		GameObject.FindGameObjectWithTag("SndManager").GetComponent<SndManager>().PlayClickBtnSfx();
		// Because check starts at zero, the very first call never fires; after that a flare goes
		// out only when the toggle is off, a player exists and the cooldown is over.
		if (check++ != 0 && !toggle.value && Player.Instance != null && isReady)
		{
			timer = 0f;
			// Under Photon or legacy networking the flare goes out through an RPC to all clients.
			// Offline it fires locally.
			if (PhotonNetwork.connected)
			{
				if (!Player.Instance.playerShooting.enabled)
				{
					return;
				}
				Player.Instance.networkView.RPC("FireFlareNetwork", PhotonTargets.All, Player.Instance.playerShooting.flareLaunch.position, Player.Instance.playerShooting.flareLaunch.rotation);
			}
			else if (Network.peerType == NetworkPeerType.Disconnected)
			{
				Player.Instance.playerShooting.FireFlare();
			}
			else if (!Player.Instance.playerShooting.enabled)
			{
				return;
			}
			else
			{
				Player.Instance.playerShooting.networkView.RPC("FireFlareNetwork", RPCMode.All, Player.Instance.playerShooting.flareLaunch.position, Player.Instance.playerShooting.flareLaunch.rotation);
			}
			// Runs after every branch that fired, so the cooldown starts again from zero.
			SetEmpty();
		}
	}
}
