// Stand-in for PUN's PhotonNetwork: the client of an in-process loopback server (PhotonServer); no other client exists.
// Requests change local state at once (Disconnect, Instantiate, Destroy, RPC); the server's answers
// (OnJoinedLobby, OnJoinedRoom, failures, ...) arrive on the next frame through
// PhotonHandler, like a round trip, sent as messages to every active scene object as PUN does.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum PhotonTargets { All }
public enum ConnectionState { Disconnected, Connecting, Connected }

public static class PhotonNetwork
{
    public static ConnectionState connectionState { get; private set; }
    public static bool insideLobby { get; private set; }
    public static Room room { get; private set; }
    public static PhotonPlayer player { get; private set; }
    internal static Dictionary<int, object[]> instData;
    static List<GameObject> instantiated;
    static int lastViewId, lastSceneViewId;

    static PhotonNetwork() { HostReset(); }

    internal static void HostReset()
    {
        connectionState = ConnectionState.Disconnected; insideLobby = false; room = null;
        player = new PhotonPlayer(true, -1, "");
        instData = new Dictionary<int, object[]>(); instantiated = new List<GameObject>();
        lastViewId = lastSceneViewId = 0;
    }

    public static bool connected { get { return connectionState == ConnectionState.Connected; } }
    public static bool inRoom { get { return room != null; } }
    /// <summary>
    /// Local time since startup, not the shared server time PUN gives, so timestamps agree with no
    /// other client.
    /// </summary>
    public static double time { get { return Time.realtimeSinceStartup; } }
    public static string playerName { get { return player.name; } set { player.name = value; } }
    public static PhotonPlayer masterClient { get { return room == null ? null : room.master; } }
    public static bool isMasterClient { get { return room != null && masterClient == player; } }

    public static bool ConnectUsingSettings(string gameVersion)
    {
        if (connectionState != ConnectionState.Disconnected)
        {
            Debug.LogWarning("ConnectUsingSettings() failed. Can only connect while in state 'Disconnected'. Current state: " + connectionState);
            return false;
        }
        connectionState = ConnectionState.Connecting;
        PhotonHandler.Later(() =>
        {
            if (connectionState != ConnectionState.Connecting) return;
            if (PhotonServer.FailConnect)
            {
                connectionState = ConnectionState.Disconnected;
                PhotonHandler.Send("OnFailedToConnectToPhoton");
                PhotonHandler.Send("OnDisconnectedFromPhoton");
                return;
            }
            // Goes straight to the lobby; PUN would first send OnConnectedToPhoton, which is never
            // sent here.
            connectionState = ConnectionState.Connected;
            EnterLobby();
        });
        return true;
    }

    static void EnterLobby()
    {
        insideLobby = true;
        PhotonHandler.Send("OnJoinedLobby");
        PhotonHandler.Send("OnReceivedRoomListUpdate");
    }

    public static void Disconnect()
    {
        if (connectionState == ConnectionState.Disconnected) return;
        LeaveLocal();
        connectionState = ConnectionState.Disconnected;
        insideLobby = false;
        PhotonHandler.Later(() => PhotonHandler.Send("OnDisconnectedFromPhoton"));
    }

    public static RoomInfo[] GetRoomList()
    {
        return insideLobby ? PhotonServer.Rooms.Where(r => r.visible).ToArray<RoomInfo>() : new RoomInfo[0];
    }

    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!Ready("CreateRoom")) return false;
        RoomOptions o = roomOptions ?? new RoomOptions();
        PhotonHandler.Later(() =>
        {
            if (!connected || room != null) return;
            if (roomName != null && PhotonServer.Find(roomName) != null)
            {
                PhotonHandler.Send("OnPhotonCreateRoomFailed", new object[] { (short)32766, "A game with the specified id already exist." });
                return;
            }
            Room r = new Room(roomName ?? Guid.NewGuid().ToString(), o.maxPlayers, o.customRoomProperties) { open = o.isOpen, visible = o.isVisible };
            PhotonServer.Rooms.Add(r);
            Enter(r);
            PhotonHandler.Send("OnJoinedRoom");
        });
        return true;
    }

    public static bool JoinRoom(string roomName)
    {
        if (!Ready("JoinRoom")) return false;
        PhotonHandler.Later(() =>
        {
            if (!connected || room != null) return;
            Room r = PhotonServer.Find(roomName);
            if (r == null) JoinFailed("OnPhotonJoinRoomFailed", 32758, "Game does not exist");
            else if (!r.open) JoinFailed("OnPhotonJoinRoomFailed", 32764, "Game closed");
            else if (r.maxPlayers > 0 && r.playerCount >= r.maxPlayers) JoinFailed("OnPhotonJoinRoomFailed", 32765, "Game full");
            else { Enter(r); PhotonHandler.Send("OnJoinedRoom"); }
        });
        return true;
    }

    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group, object[] data)
    {
        if (room == null) { Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Client should be in a room."); return null; }
        GameObject prefab = Resources.Load(prefabName) as GameObject;
        if (prefab == null) { Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Verify the Prefab is in a Resources folder (and not in a subfolder)"); return null; }
        PhotonView[] views = prefab.GetComponentsInChildren<PhotonView>(true);
        int[] ids = views.Select(v => v.viewIdField).ToArray(), owners = views.Select(v => v.ownerId).ToArray();
        foreach (PhotonView v in views) Own(v, data);
        GameObject go;
        try { go = (GameObject)UnityEngine.Object.Instantiate(prefab, position, rotation); }
        finally { for (int i = 0; i < views.Length; i++) { views[i].viewIdField = ids[i]; views[i].ownerId = owners[i]; } }
        PhotonView view = go.GetComponent<PhotonView>();
        // PUN refuses a prefab without a PhotonView, logging an error and returning null; here one
        // is added to the clone and given a fresh id.
        if (view == null) Own(view = go.AddComponent<PhotonView>(), data);
        instantiated.Add(go);
        go.SendMessage("OnPhotonInstantiate", new PhotonMessageInfo(player, time, view), SendMessageOptions.DontRequireReceiver);
        return go;
    }

    static void Own(PhotonView v, object[] data)
    {
        v.viewIdField = player.ID * 1000 + ++lastViewId;
        v.ownerId = player.ID;
        instData[v.viewIdField] = data;
    }

    internal static int SceneViewId() { return ++lastSceneViewId; }

    public static void Destroy(GameObject targetGo)
    {
        if (targetGo == null) return;
        PhotonView v = targetGo.GetComponent<PhotonView>();
        if (room != null && v != null && !v.isMine && !isMasterClient)
        {
            Debug.LogError("Failed to 'network-remove' GameObject. Client is neither owner nor masterClient taking over for owner who left: " + targetGo.name);
            return;
        }
        // Any object is destroyed, with or without a PhotonView, and only locally; PUN rejects
        // objects lacking a PhotonView and tells the other clients to remove them.
        instantiated.Remove(targetGo);
        UnityEngine.Object.Destroy(targetGo);
    }

    /// <summary>
    /// Loads at once; PUN's own LoadLevel also pauses the message queue.
    /// </summary>
    public static void LoadLevel(string levelName) { Application.LoadLevel(levelName); }

    internal static PhotonPlayer FindPlayer(int id)
    {
        if (id == player.ID) return player;
        return room == null ? null : room.players.FirstOrDefault(p => p.ID == id);
    }

    static bool Ready(string op)
    {
        if (connected && room == null) return true;
        Debug.LogError(op + " failed. Client is not on the master server (not connected, or already in a room).");
        return false;
    }

    static void JoinFailed(string callback, short code, string msg)
    {
        Debug.LogWarning(callback + ": " + msg);
        PhotonHandler.Send(callback, new object[] { code, msg });
    }

    static void Enter(Room r)
    {
        player.ID = ++r.lastActor;
        r.players.Add(player);
        room = r;
        insideLobby = false;
    }

    static void LeaveLocal()
    {
        if (room == null) return;
        room.players.Remove(player);
        if (room.players.Count == 0) PhotonServer.Rooms.Remove(room);
        room = null;
        player.ID = -1;
        foreach (GameObject go in instantiated) if (go != null) UnityEngine.Object.Destroy(go);
        instantiated.Clear();
        instData.Clear();
    }
}
