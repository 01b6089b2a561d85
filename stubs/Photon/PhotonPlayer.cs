// Stand-in for PUN's PhotonPlayer: actor number, name, local flag and custom properties.
using ExitGames.Client.Photon;

public class PhotonPlayer
{
    public readonly bool isLocal;
    public string name;
    public int ID { get; internal set; }
    public Hashtable customProperties { get; private set; }

    public PhotonPlayer(bool isLocal, int actorID, string name)
    {
        this.isLocal = isLocal; ID = actorID; this.name = name; customProperties = new Hashtable();
    }

    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        // Merges locally only; PUN would also send the change to the server and raise
        // OnPhotonPlayerPropertiesChanged.
        customProperties.Merge(propertiesToSet);
    }

    public override string ToString() { return string.Format("#{0:00} '{1}'", ID, name); }
}
