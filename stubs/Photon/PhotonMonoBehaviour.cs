// Stand-in for PUN's Photon.MonoBehaviour: a MonoBehaviour with photonView (and networkView) returning the object's PhotonView.
namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
        public new PhotonView networkView { get { return GetComponent<PhotonView>(); } }
    }
}
