// Stand-in for PUN's PhotonStream: the ordered values OnPhotonSerializeView writes or reads (never called by the stand-in itself).
using System.Collections.Generic;
using UnityEngine;

public class PhotonStream
{
    readonly List<object> data;
    int read;

    public PhotonStream(bool write, object[] incomingData)
    {
        isWriting = write;
        data = incomingData == null ? new List<object>() : new List<object>(incomingData);
    }

    public bool isWriting { get; private set; }

    public void SendNext(object obj)
    {
        if (!isWriting) { Debug.LogError("Error: you cannot write/send to this stream as it's readonly."); return; }
        data.Add(obj);
    }

    public object ReceiveNext()
    {
        if (isWriting) { Debug.LogError("Error: you cannot read this stream for data as it's writeonly."); return null; }
        return data[read++];
    }
}
