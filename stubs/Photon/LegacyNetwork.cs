// Stand-in for Unity's legacy networking (UnityEngine.Network): plain peer state with no other peer; its messages arrive on the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum NetworkPeerType { Disconnected, Server, Client, Connecting }
    public enum RPCMode { Server, Others, OthersBuffered, All, AllBuffered }
    public enum NetworkConnectionError { NoError, AlreadyConnectedToAnotherServer }
    public enum NetworkDisconnection { LostConnection, Disconnected }

    public static class Network
    {
        public static bool isMessageQueueRunning = true;
        static int levelPrefix;
        static readonly HashSet<int> mutedGroups = new HashSet<int>();

        public static NetworkPeerType peerType { get; private set; }
        public static bool isServer { get { return peerType == NetworkPeerType.Server; } }
        public static bool isClient { get { return peerType == NetworkPeerType.Client; } }

        public static bool HavePublicAddress() { return false; }
        public static void SetLevelPrefix(int prefix) { levelPrefix = prefix; }
        public static void SetSendingEnabled(int group, bool enabled) { if (enabled) mutedGroups.Remove(group); else mutedGroups.Add(group); }

        public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
        {
            if (peerType != NetworkPeerType.Disconnected) return NetworkConnectionError.AlreadyConnectedToAnotherServer;
            peerType = NetworkPeerType.Server;
            PhotonHandler.Later(() => { if (isServer) PhotonHandler.Send("OnServerInitialized"); });
            return NetworkConnectionError.NoError;
        }

        public static NetworkConnectionError Connect(HostData hostData) { return Connect(hostData.ip == null || hostData.ip.Length == 0 ? "" : hostData.ip[0], hostData.port); }

        public static NetworkConnectionError Connect(string IP, int remotePort)
        {
            if (peerType != NetworkPeerType.Disconnected) return NetworkConnectionError.AlreadyConnectedToAnotherServer;
            peerType = NetworkPeerType.Connecting;
            PhotonHandler.Later(() =>
            {
                if (peerType != NetworkPeerType.Connecting) return;
                peerType = NetworkPeerType.Client;
                PhotonHandler.Send("OnConnectedToServer");
            });
            return NetworkConnectionError.NoError;
        }

        public static void Disconnect(int timeout = 200)
        {
            if (peerType == NetworkPeerType.Disconnected) return;
            peerType = NetworkPeerType.Disconnected;
            PhotonHandler.Later(() => PhotonHandler.Send("OnDisconnectedFromServer", NetworkDisconnection.Disconnected));
        }

        internal static void HostReset()
        {
            peerType = NetworkPeerType.Disconnected; isMessageQueueRunning = true; levelPrefix = 0; mutedGroups.Clear();
        }
    }
}
