using UnityEngine;

/// <summary>
/// A Photon room row of the games list; a click joins the room.
/// </summary>
public class BrowseObject : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel playersLabel;

	private string roomName;

	public void Fill(RoomInfo room)
	{
		roomName = room.name;
		nameLabel.text = room.name;
		playersLabel.text = room.playerCount + "/" + room.maxPlayers;
	}

	void OnClick()
	{
		if (string.IsNullOrEmpty(roomName))
			return;
		Debug.Log("JoinRoom " + roomName);
		PhotonNetwork.JoinRoom(roomName);
	}
}
