using UnityEngine;

/// <summary>
/// A legacy-network host row of the games list; a click connects to the host.
/// </summary>
public class Network_Game : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel playersLabel;

	private HostData host;

	public void Fill(HostData data)
	{
		host = data;
		nameLabel.text = data.gameName;
		playersLabel.text = data.connectedPlayers + "/" + data.playerLimit;
	}

	void OnClick()
	{
		if (host == null)
			return;
		Debug.Log("Connect to " + host.gameName);
		Network.Connect(host);
	}
}
