// Stand-in for Unity's legacy HostData (UnityEngine): a game host as the master server lists it.
namespace UnityEngine
{
    public class HostData
    {
        public string gameName;
        public int connectedPlayers, playerLimit;
    }
}
