/*
 * Fires torpedoes and flares for a player, both offline and over Photon. A coroutine waits for
 * Player.Instance, disables the component on non-local players and caches the prefab and stats. In
 * networked play it also hooks the HUD fire toggle to OnClickFire and OnClickOpenTab.
 * CreateTorpedo spawns the prefab locally when offline, while online the owner spawns a network
 * torpedo and broadcasts its parameters by RPC. Each launch path stores the torpedo in curTorpedo
 * and starts the HUD timer; the camera is handed to the torpedo half a second later.
 */
using UnityEngine;
using System.Collections;

public class PlayerShooting : MonoBehaviour
{
	public Transform torpedoLaunch;
	public Transform flareLaunch;
	
	public int torpedosFired;
	public int torpedosHitEnemy;
	/// <summary>
	/// Percent of fired torpedoes that hit: 3 hits from 12 shots gives 25, and zero shots gives 0
	/// instead of dividing by zero.
	/// </summary>
	public float hitPercentage { get { if(torpedosFired == 0) return 0; else return (float)torpedosHitEnemy/torpedosFired * 100f; } }
	
	Torpedo torpedo;

	
	Transform _transform;
	Stering playerStering;
	PlayerStats playerStats;
	Player player;
	
	Torpedo curTorpedo;

	
	
	void Start()
	{
		torpedosFired = 0;
		torpedosHitEnemy = 0;
		
		StartCoroutine(DoGetPlayer());

	}

	IEnumerator DoGetPlayer()
	{
		while(Player.Instance == null)
		{
			yield return null;
		}

		if(Player.Instance != GetComponent<Player>())
		{
			// Only per-frame callbacks stop; the rest of this coroutine still runs and caches
			// references.
			enabled = false;
		}

		torpedo = PrefabsManager.Instance.torpedo.GetComponent<Torpedo>();
		
		_transform = Player.Instance.transform;
		playerStering = Player.Instance.steering;
		playerStats = Player.Instance.playerStats;

		player = GetComponent<Player>();
		
		if(PhotonNetwork.connected && player.isLocalPlayer)
		{
			// EventDelegate binds by method name, so renaming OnClickFire or OnClickOpenTab breaks
			// the HUD wiring; onClick must already hold an entry at index 0.
			HUD_Items.Instance.fireToggle.onChange.Add(new EventDelegate(this, "OnClickFire"));
			HUD_Items.Instance.fireToggle.GetComponent<OnClickAction>().onClick[0] = new EventDelegate(this, "OnClickOpenTab");
		}
	}

	[RPC]
	public void FireTorpedo(Vector3 targetPosition)
	{
		Torpedo go = Instantiate(torpedo, torpedoLaunch.position, torpedoLaunch.rotation) as Torpedo;
		
		go.velocity = playerStering.currentVelocity;
		go.SetParams(gameObject, playerStats.FirePower, targetPosition, 20, 2f, 10f, playerStats.TorpedoMaxSpeed, 0f);
		
		Debug.Log(go);

		// The camera follows this torpedo only when offline or when this copy owns the
		// networkView, so remote copies leave the local camera alone.
		if(Network.peerType == NetworkPeerType.Disconnected)
		{
			CameraManager.Instance.SetFollowTorpedoParams(go.transform,Vector3.zero,false);
			CameraManager.Instance.SetCurrentState(CameraManager.CamStates.FOLLOW_TORPEDO);
		}
		else if (networkView.isMine)
		{
			CameraManager.Instance.SetFollowTorpedoParams(go.transform,Vector3.zero,false);
			CameraManager.Instance.SetCurrentState(CameraManager.CamStates.FOLLOW_TORPEDO);
		}
	}
	
	void CreateTorpedo()
	{
		player.FiredFirstTorpedo = true;

		torpedosFired++;

		if(PhotonNetwork.connected)
		{
			player.m_PlayerNoise.AddTorpedoNoise();
			
			if(player.PhotonView.isMine)
			{
				Debug.Log("PhotonNetwork.Instantiate Torpedo on Local Player");
                // The team index is passed as instantiation data, so every client receives it with
                // the spawned torpedo.
                Torpedo _tempTorpedo = PhotonNetwork.Instantiate("Torpeda-Z_Network", torpedoLaunch.position, torpedoLaunch.rotation, 0, new object[]{((int)player.Team)}).GetComponent<Torpedo>();
				curTorpedo = _tempTorpedo;

				
	    		// This is sent to all clients, this one included. Each copy applies the values to
	    		// its own curTorpedo, so this call must come after curTorpedo is assigned.
	    		player.PhotonView.RPC("net_SetTorpedoparams", PhotonTargets.All, playerStering.currentVelocity, playerStats.FirePower, playerStats.TorpedoLifeTime, playerStats.TorpedoMaxSpeed, playerStats.TorpedoRotSpeed);
				// Invoke finds CameraFollowTorpedo by name and runs it 0.5 s later; it does
				// nothing if the torpedo is gone by then.
				Invoke("CameraFollowTorpedo", 0.5f);
	    		
	    		HUD_Items.Instance.torpedoTimer.StartCounting(playerStats.TorpedoLifeTime, 1f, _tempTorpedo.gameObject);
				GameObject.FindGameObjectWithTag(GameTags.MultiPlayerLogic).GetComponent<MultiplayerLogic>().LunchTorpedo(_tempTorpedo, true);

			}
		}
		else
		{
			Torpedo go = Instantiate(torpedo, torpedoLaunch.position, torpedoLaunch.rotation) as Torpedo;
			go.velocity = playerStering.currentVelocity;
			go.SetParams(gameObject, playerStats.FirePower, Vector3.zero, playerStats.TorpedoLifeTime, 1f, 10f, 0f, 0f);
			curTorpedo = go;
			Invoke("CameraFollowTorpedo", 0.5f);

			HUD_Items.Instance.torpedoTimer.StartCounting(playerStats.TorpedoLifeTime, 1, go.gameObject);
		}
	}
	
	public Torpedo GetCurTorpedo()
	{
		return curTorpedo;
	}
	
	public Torpedo FireSpecialTorpedo()
	{
		HUD_Items.Instance.torpedoTab.SetFired();
		player.FiredFirstTorpedo = true;
		
		// A fixed 20 s lifetime drives both the torpedo and the HUD timer, in place of
		// playerStats.TorpedoLifeTime.
		float torpedoLifeTime = 20;
		torpedosFired++;
		
		Torpedo go = Instantiate(torpedo, torpedoLaunch.position, torpedoLaunch.rotation) as Torpedo;
		go.velocity = playerStering.currentVelocity;
		go.SetParams(gameObject, playerStats.FirePower, Vector3.zero, torpedoLifeTime, 1f, 10f, 0f, 100f);
		curTorpedo = go;
		
		Invoke("CameraFollowTorpedo", 0.5f);

		HUD_Items.Instance.torpedoTimer.StartCounting(torpedoLifeTime, 1, go.gameObject);
		
		return go;
	}
	
	[RPC]
	void net_SetTorpedoparams(Vector3 velocity, float firePower, float torpedoLifeTime, float torpedoMaxSpeed, float rotSpeed, PhotonMessageInfo info)
	{
		// Copies that never launched a torpedo have no curTorpedo and ignore the parameters.
		if(curTorpedo == null)
			return;

		curTorpedo.velocity = velocity;
		curTorpedo.SetParams(info.photonView.gameObject, firePower, Vector3.zero, torpedoLifeTime, 1f, 10f, torpedoMaxSpeed, rotSpeed);
		
		Debug.Log("info.photonView: " + info.photonView.gameObject.name);
		Debug.Log("curTorpedo: " + curTorpedo.gameObject.name);
	}
	
	void CameraFollowTorpedo()
	{
		if(curTorpedo == null)
			return;

		CameraManager.Instance.SetFollowTorpedoParams(curTorpedo.transform,Vector3.zero,false);
		CameraManager.Instance.SetCurrentState(CameraManager.CamStates.FOLLOW_TORPEDO);
	}
	
	public void OnClickFire()
	{
		// A launch happens only when the toggle reads false and the tab reports a torpedo ready;
		// the click sound plays either way.
		if(!HUD_Items.Instance.fireToggle.value)
		{
			if(HUD_Items.Instance.torpedoTab.isTorpedoReady)
			{
				HUD_Items.Instance.torpedoTab.SetFired();
				CreateTorpedo();	
			}
		}
		
		GameObject.FindGameObjectWithTag("SndManager").GetComponent<SndManager>().PlayClickBtnSfx();
	}
	
	public void FireTutorial()
	{
		HUD_Items.Instance.torpedoTab.SetFired();
		CreateTorpedo();
	}
	
	public void OnClickOpenTab()
	{
		UIToggle torpedoTab = HUD_TabButtons.Instance.btnTorpedo;
		if(!torpedoTab.value)
			torpedoTab.value = true;
	}
	
	void OpenBigSonar()
	{
		HUD_Items.Instance.sonarMapConrainer.SetActive(true);
		HUD_Items.Instance.sonarMapController.SetFullScreenSonar();
		HUD_Items.Instance.torpedoTab.ResetTab();
	}

	void HideHUD()
	{
		Debug.Log("HideHUD");
	}
	
	[RPC]
	public void FireFlare()
	{
		Flare flareObj = ((GameObject)Instantiate(PrefabsManager.Instance.flare, flareLaunch.position, flareLaunch.rotation)).GetComponent<Flare>();
		flareObj.flareHolder = tag;
		
		// Only this RPC spends a flare and refreshes the scoreboard; FireFlareNetwork spawns a
		// flare at a given pose without touching the count.
		GetComponent<Player>().playerStats.flares--;
		if(Scorekeeper.Instance != null)
		{
			Scorekeeper.Instance.UpdatePlayersInfo();
		}
	}
	
	[RPC]
	public void FireFlareNetwork(Vector3 pos, Quaternion rot)
	{
		Flare flareObj = ((GameObject)Instantiate(PrefabsManager.Instance.flare, pos, rot)).GetComponent<Flare>();
		flareObj.flareHolder = tag;
	}
	
	void Update()
	{
		// Keyboard shortcut that launches on release of the 1 key, without consulting
		// isTorpedoReady.
		if(Input.GetKeyUp(KeyCode.Alpha1))
		{
			HUD_Items.Instance.torpedoTab.SetFired();
			CreateTorpedo();
		}

	}
}
