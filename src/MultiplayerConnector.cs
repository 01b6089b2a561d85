/*
 * Drives the Photon connection from the menu: Connect asks for a name when none is entered,
 * ConnectToPhoton sets the Photon player name and connects, and Photon's callbacks open the room
 * browser on joining the lobby, refresh the list on updates, load the arena on joining a room and
 * show the error panel on failures.
 */
using UnityEngine;

/// <summary>
/// Connects to Photon with the player's name, opens the room browser in the lobby and loads the
/// arena once a room is joined.
/// </summary>
public class MultiplayerConnector : MonoBehaviourSingleton<MultiplayerConnector> {

	public string gameVersion = "1.0";

	private bool connecting;
	private bool waitingForName;

	/// <summary>
	/// Without an entered name the name entry opens, and ConnectToPhoton waits for it.
	/// </summary>
	public void Connect() {
		if (string.IsNullOrEmpty(Game_Resources.PlayerName)) {
			// While this is set, ConnectToPhoton returns at once; only a later Connect with a
			// name, or Disconnect, clears it.
			waitingForName = true;
			if (MenuManager.Instance != null)
				MenuManager.Instance.OpenUserName();
			return;
		}
		waitingForName = false;
		ConnectToPhoton();
	}

	public void ConnectToPhoton() {
		if (waitingForName || connecting)
			return;

		string plyName = Game_Resources.PlayerName;
		// A blank entered name falls back to the saved one.
		if (string.IsNullOrEmpty(plyName))
			plyName = SaveSingleton.Instance.plyName;
		PhotonNetwork.playerName = plyName;

		// Already connected: no new connection is made, and the room browser opens at once as if
		// the lobby had just been joined.
		if (PhotonNetwork.connected) {
			OnJoinedLobby();
			return;
		}

		MenuManager menu = MenuManager.Instance;
		if (menu != null)
			menu.errorConnect.gameObject.SetActive(false);

		// Set before connecting, so a second call during the attempt is ignored; joining the
		// lobby, a failure or a disconnect clears it.
		connecting = true;
		Debug.Log("ConnectToPhoton as " + plyName);
		PhotonNetwork.ConnectUsingSettings(gameVersion);
	}

	public void Disconnect() {
		waitingForName = false;
		if (PhotonNetwork.connected || connecting)
			PhotonNetwork.Disconnect();
		connecting = false;
	}

	void OnJoinedLobby() {
		connecting = false;
		MenuManager menu = MenuManager.Instance;
		if (menu == null)
			return;

		menu.waiting.gameObject.SetActive(false);
		menu.OpenRoomBrowseMenu();
		if (!menu.gameList.gameObject.activeSelf)
			menu.gameList.gameObject.SetActive(true);
		else
			menu.gameList.RefreshPhotonList();
	}

	void OnReceivedRoomListUpdate() {
		MenuManager menu = MenuManager.Instance;
		if (menu != null && menu.gameList.gameObject.activeInHierarchy)
			menu.gameList.RefreshPhotonList();
	}

	void OnJoinedRoom() {
		Game_Resources.Instance.currentMission = Game_Resources.Instance.MissionMulti;
		LevelsLoader.LoadLevel(Levels.Multiplayer_Arena);
	}

	void OnFailedToConnectToPhoton() {
		ShowError();
	}

	void OnPhotonJoinRoomFailed() {
		ShowError();
	}

	void OnPhotonCreateRoomFailed() {
		ShowError();
	}

	void OnDisconnectedFromPhoton() {
		connecting = false;
	}

	private void ShowError() {
		connecting = false;
		MenuManager menu = MenuManager.Instance;
		if (menu == null)
			return;
		menu.waiting.gameObject.SetActive(false);
		menu.errorConnect.gameObject.SetActive(true);
	}
}
