// Stand-in for Unity's legacy MasterServer and HostData (UnityEngine): the host list is a settable list (Hosts), answered on the next frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum MasterServerEvent { RegistrationFailedGameName, RegistrationFailedGameType, RegistrationFailedNoServer, RegistrationSucceeded, HostListReceived }

    public class HostData
    {
        public bool useNat, passwordProtected;
        public string gameType, gameName, comment, guid;
        public int connectedPlayers, playerLimit, port;
        public string[] ip;
    }

    public static class MasterServer
    {
        public static List<HostData> Hosts = new List<HostData>();
        static HostData[] received = new HostData[0];

        public static void RequestHostList(string gameTypeName)
        {
            HostData[] list = Hosts.Where(h => h.gameType == gameTypeName).ToArray();
            PhotonHandler.Later(() => { received = list; PhotonHandler.Send("OnMasterServerEvent", MasterServerEvent.HostListReceived); });
        }

        public static HostData[] PollHostList() { return received; }
        public static void ClearHostList() { received = new HostData[0]; }

        public static void RegisterHost(string gameTypeName, string gameName, string comment = "")
        {
            bool ok = Network.isServer;
            if (ok) Hosts.Add(new HostData { gameType = gameTypeName, gameName = gameName, comment = comment, connectedPlayers = 1, ip = new[] { "127.0.0.1" }, port = 25000, guid = gameName });
            PhotonHandler.Later(() => PhotonHandler.Send("OnMasterServerEvent", ok ? MasterServerEvent.RegistrationSucceeded : MasterServerEvent.RegistrationFailedNoServer));
        }

        internal static void HostReset() { Hosts = new List<HostData>(); received = new HostData[0]; }
    }
}
