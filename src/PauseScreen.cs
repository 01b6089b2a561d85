/*
 * Runs pause, restart and quit from the pause screen. OnPauseClick flips a local flag and raises
 * the global pause or unpause event. Handlers subscribed in Start then freeze time when offline,
 * block HUD input, fade the screen and show the panel. Restarting reloads the level directly when
 * offline. In a Photon session the master client tells every client, by RPC, to reload after three
 * seconds.
 */
using System;
using UnityEngine;

public class PauseScreen : MonoBehaviour
{
	public GameObject pauseScreen;

	private bool pause;

	private bool isRestarting;

	private void Start()
	{
		GameEvents.GamePause += OnPauseSetup;
		GameEvents.GameUnPause += OnUnPauseSetup;
		// Applying the unpaused state at start resets time scale, HUD input and the panel,
		// whatever the previous scene left.
		OnUnPauseSetup();
		if (PhotonNetwork.connected && GetComponent<PhotonView>() == null)
		{
			// Added at runtime so RestartLevel has a PhotonView to send its RPC through.
			gameObject.AddComponent<PhotonView>();
			Debug.Log("Add PhotonView to PauseScreen");
		}
		HardwareButtonService.AddListener(OnPauseClick);
	}

	public void OnPauseClick()
	{
		pause = !pause;
		if (pause)
		{
			Debug.Log("GAME PAUSED TRIGGER STATE");
			GameEvents.TriggerGamePause();
		}
		else
		{
			Debug.Log("GAME UNPAUSED TRIGGER STATE");
			GameEvents.TriggerGameUnPause();
		}
		GameObject.FindGameObjectWithTag("SndManager").GetComponent<SndManager>().PlayClickBtnSfx();
	}

	private void OnPauseSetup()
	{
		// Online games keep running while the panel is open; only offline play stops time.
		if (!PhotonNetwork.connected)
		{
			Time.timeScale = 0f;
		}
		Cameras.Instance.cam_HUD.GetComponent<UICamera>().enabled = false;
		Fader.ON(1f);
		pauseScreen.SetActive(true);
	}

	private void OnUnPauseSetup()
	{
		Time.timeScale = 1f;
		Cameras.Instance.cam_HUD.GetComponent<UICamera>().enabled = true;
		Fader.OFF(0.5f);
		pauseScreen.SetActive(false);
	}

	private void OnDestroy()
	{
		// The events are static, so without these removals they would keep calling this destroyed
		// object.
		GameEvents.GamePause -= OnPauseSetup;
		GameEvents.GameUnPause -= OnUnPauseSetup;
		HardwareButtonService.RemoveListener(OnPauseClick);
	}

	public void LoadMainMenu()
	{
		if (Game_Resources.Instance.currentMission.mode == GameModes.MULTIPLAYER)
		{
			MultiplayerConnector.Instance.Disconnect();
		}
		Game.SetState(GameStates.MAIN_MENU_START);
		LevelsLoader.LoadLevel(Levels.Menu_Main);
	}

	public void RestartLevel()
	{
		if (!PhotonNetwork.connected)
		{
			LevelsLoader.LoadLevel(Game_Resources.Instance.currentMission.level);
			Debug.Log("GAME RESTART TRIGGER STATE LOADING");
			GameEvents.TriggerGameRestart();
		}
		else if (PhotonNetwork.isMasterClient && !isRestarting)
		{
			isRestarting = true;
			GetComponent<PhotonView>().RPC("net_RestartLevel", PhotonTargets.All);
			// The master unpauses right away; other clients get only the delayed reload.
			OnUnPauseSetup();
		}
	}

	[RPC]
	private void net_RestartLevel()
	{
		Debug.Log("RestartDelay");
		// Delays the reload by three seconds on every client that receives the RPC.
		Invoke("RestartDelay", 3f);
	}

	private void RestartDelay()
	{
		// Only the master destroys the networked player objects; every client then clears its
		// local player list and count before reloading the current scene.
		if (PhotonNetwork.isMasterClient)
		{
			foreach (Player player in Player.players)
			{
				if (player != null)
				{
					PhotonNetwork.Destroy(player.gameObject);
				}
			}
		}
		Player.players.Clear();
		Player.playerCount = 0;
		PhotonNetwork.LoadLevel(Application.loadedLevelName);
		Debug.Log("GAME RESTART TRIGGER STATE LOADING");
		GameEvents.TriggerGameRestart();
	}

	public void EXIT()
	{
		Application.Quit();
	}
}
