// Stand-in for PUN's PhotonView and PhotonMessageInfo: view id, ownership, instantiation data; RPCs run on this object's scripts.
using UnityEngine;

public class PhotonView : Photon.MonoBehaviour
{
    [SerializeField] internal int viewIdField;
    public int ownerId;

    public int viewID
    {
        get { if (viewIdField == 0) viewIdField = PhotonNetwork.SceneViewId(); return viewIdField; }
        set { viewIdField = value; }
    }
    public bool isMine { get { return ownerId == 0 ? !PhotonNetwork.inRoom || PhotonNetwork.isMasterClient : ownerId == PhotonNetwork.player.ID; } }
    public PhotonPlayer owner { get { return PhotonNetwork.FindPlayer(ownerId); } }
    public object[] instantiationData { get { object[] d; return PhotonNetwork.instData.TryGetValue(viewID, out d) ? d : null; } }

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (!PhotonNetwork.inRoom) { Debug.LogError("Could not execute RPC " + methodName + ". Not in a room."); return; }
        object[] args = parameters ?? new object[0];
        PhotonMessageInfo info = new PhotonMessageInfo(PhotonNetwork.player, PhotonNetwork.time, this);
        // PhotonTargets is ignored: the method runs only here with the local player as sender,
        // where PUN also sends it to other clients.
        if (!PhotonHandler.Call(gameObject, methodName, args, info))
            Debug.LogError("PhotonView with ID " + viewID + " has no method \"" + methodName + "\" that takes " + args.Length + " argument(s).");
    }
}

public class PhotonMessageInfo
{
    public PhotonPlayer sender;
    public double timestamp;
    public PhotonView photonView;

    public PhotonMessageInfo(PhotonPlayer player, double timestamp, PhotonView view)
    {
        sender = player; this.timestamp = timestamp; photonView = view;
    }
}
