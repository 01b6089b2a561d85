// Stand-in for PUN's RoomInfo, Room, RoomOptions and TypedLobby: a room on the loopback server and the options to create one.
using System.Collections.Generic;
using ExitGames.Client.Photon;

public class RoomInfo
{
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    internal int lastActor;
    readonly Hashtable props = new Hashtable();

    internal RoomInfo(string name, int maxPlayers, Hashtable customProperties)
    {
        this.name = name; this.maxPlayers = maxPlayers; props.Merge(customProperties);
    }

    public string name { get; private set; }
    public int playerCount { get { return players.Count; } }
    public int maxPlayers { get; private set; }
    public bool open { get; set; } = true;
    public bool visible { get; set; } = true;
    public Hashtable customProperties { get { return props; } }

    internal PhotonPlayer master
    {
        get { PhotonPlayer m = null; foreach (PhotonPlayer p in players) if (m == null || p.ID < m.ID) m = p; return m; }
    }
}

public class Room : RoomInfo
{
    internal Room(string name, int maxPlayers, Hashtable customProperties) : base(name, maxPlayers, customProperties) { }

    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        // Merges into this client's table only; PUN's Room.SetCustomProperties also sends the
        // change to the server so the other players in the room receive it.
        customProperties.Merge(propertiesToSet);
    }
}

public class RoomOptions
{
    public bool isVisible = true, isOpen = true;
    public int maxPlayers;
    public Hashtable customRoomProperties;
    public string[] customRoomPropertiesForLobby;
}

public class TypedLobby
{
    public static readonly TypedLobby Default = new TypedLobby();
}
