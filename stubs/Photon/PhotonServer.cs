// Host-side server of the Photon stand-in (not PUN API): lists rooms other players made, adds or removes remote players, fails connects.
using System.Collections.Generic;
using ExitGames.Client.Photon;

public static class PhotonServer
{
    public static List<Room> Rooms { get; private set; } = new List<Room>();
    public static bool FailConnect;

    public static Room AddRoom(string name, int playerCount, int maxPlayers, Hashtable props)
    {
        Room r = new Room(name, maxPlayers, props);
        for (int i = 0; i < playerCount; i++) AddPlayer(r, "Player" + (i + 1));
        Rooms.Add(r);
        if (PhotonNetwork.insideLobby) PhotonHandler.Later(() => PhotonHandler.Send("OnReceivedRoomListUpdate"));
        return r;
    }

    public static PhotonPlayer AddPlayer(Room room, string name)
    {
        PhotonPlayer p = new PhotonPlayer(false, ++room.lastActor, name);
        room.players.Add(p);
        return p;
    }

    public static void RemovePlayer(Room room, PhotonPlayer p)
    {
        if (!room.players.Remove(p)) return;
        if (room.players.Count == 0) Rooms.Remove(room);
        if (room == PhotonNetwork.room) PhotonHandler.Later(() => PhotonHandler.Send("OnPhotonPlayerDisconnected", p));
    }

    internal static Room Find(string name) { return Rooms.Find(r => r.name == name); }

    internal static void HostReset() { Rooms = new List<Room>(); FailConnect = false; }
}
