// Stand-in for Unity's legacy networking (UnityEngine.Network): plain peer state with no other peer; a connect completes on the next frame.
namespace UnityEngine
{
    public enum NetworkPeerType { Disconnected, Server, Client, Connecting }
    public enum RPCMode { All, AllBuffered }

    public static class Network
    {
        public static bool isMessageQueueRunning = true;

        public static NetworkPeerType peerType { get; private set; }
        public static bool isServer { get { return peerType == NetworkPeerType.Server; } }

        public static bool HavePublicAddress() { return false; }
        public static void SetLevelPrefix(int prefix) { }
        public static void SetSendingEnabled(int group, bool enabled) { }

        public static void InitializeServer(int connections, int listenPort, bool useNat)
        {
            if (peerType == NetworkPeerType.Disconnected) peerType = NetworkPeerType.Server;
        }

        public static void Connect(HostData hostData)
        {
            if (peerType != NetworkPeerType.Disconnected) return;
            peerType = NetworkPeerType.Connecting;
            // The connect succeeds a frame later with no server contacted, and no
            // OnConnectedToServer message is sent, unlike Unity's legacy networking.
            PhotonHandler.Later(() =>
            {
                if (peerType != NetworkPeerType.Connecting) return;
                peerType = NetworkPeerType.Client;
            });
        }

        internal static void HostReset()
        {
            peerType = NetworkPeerType.Disconnected; isMessageQueueRunning = true;
        }
    }
}
