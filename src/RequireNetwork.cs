using UnityEngine;

public class RequireNetwork : MonoBehaviour
{
    //Number of connections on the Server
    public int connections = 2;
    //Port incoming connections happen on.
    public int listenPort = 25000;
    private void Awake()
    {
        // Only starts a server when this peer is not already connected; NAT punchthrough is
        // requested when no public address is available.
        if (Network.peerType == NetworkPeerType.Disconnected) {
            Network.InitializeServer(this.connections, this.listenPort, !Network.HavePublicAddress());
        }
    }
}
