using UnityEngine;

public class ServerOptions
{
	public const int MaxPlayers = 8;

	public static void CreateRoomDeathMatch(string name, string mapQueue)
	{
		CreateRoom(name, MultiplayerMode.Deathmatch, mapQueue);
	}

	public static void CreateRoomTeamDeathMatch(string name, string mapQueue)
	{
		CreateRoom(name, MultiplayerMode.TeamDeathmatch, mapQueue);
	}

	/// <summary>
	/// "C1" mode, "STL"/"ST" start time, "us"/"zs" team kills, "MQ" map queue; "C1" and "STL" are
	/// listed in the lobby for MultiplayerChoseMenu.
	/// </summary>
	private static void CreateRoom(string name, MultiplayerMode mode, string mapQueue)
	{
		ExitGames.Client.Photon.Hashtable props = new ExitGames.Client.Photon.Hashtable();
		props["C1"] = (int)mode;
		props["STL"] = PhotonNetwork.time;
		props["ST"] = PhotonNetwork.time;
		props["us"] = 0;
		props["zs"] = 0;
		props["MQ"] = mapQueue;

		RoomOptions options = new RoomOptions();
		options.maxPlayers = MaxPlayers;
		options.isVisible = true;
		options.isOpen = true;
		options.customRoomProperties = props;
		options.customRoomPropertiesForLobby = new string[] { "C1", "STL" };

		Debug.Log("CreateRoom " + name + " " + mode);
		PhotonNetwork.CreateRoom(name, options, TypedLobby.Default);
	}
}
