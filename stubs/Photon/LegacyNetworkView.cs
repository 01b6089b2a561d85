// Stand-in for Unity's legacy NetworkView and BitStream (UnityEngine): RPCs run locally on this object's scripts; the stream holds ordered values.
using System.Collections.Generic;

namespace UnityEngine
{
    public class NetworkView : Behaviour
    {
        public bool isMine { get { return true; } }

        public void RPC(string name, RPCMode mode, params object[] args)
        {
            if (Network.peerType == NetworkPeerType.Disconnected) { Debug.LogError("Can't send RPC function since no connection was started."); return; }
            // RPCMode is ignored: the call runs only on this object's scripts, never reaching
            // other peers or being buffered.
            if (!PhotonHandler.Call(gameObject, name, args ?? new object[0], null))
                Debug.LogError("RPC call failed because the function '" + name + "' does not exist in any script attached to'" + gameObject.name + "'");
        }
    }

    public class BitStream
    {
        readonly List<object> data;
        int read;

        public BitStream(bool isWriting, object[] incoming = null)
        {
            this.isWriting = isWriting;
            data = incoming == null ? new List<object>() : new List<object>(incoming);
        }

        public bool isWriting { get; private set; }
        public void Serialize(ref Vector3 value) { Value(ref value); }
        public void Serialize(ref Quaternion value) { Value(ref value); }
        void Value<T>(ref T value) { if (isWriting) data.Add(value); else value = (T)data[read++]; }
    }
}
