/// <summary>
/// Per-player values kept in the owner's Photon player properties online, in a local field offline.
/// </summary>
public class Helper
{
	public static int GetCustomProperty(PhotonView view, string property, int offlineValue)
	{
		if (PhotonNetwork.connected && view != null && view.owner != null) {
			ExitGames.Client.Photon.Hashtable props = view.owner.customProperties;
			if (props != null && props.ContainsKey(property))
				return (int)props[property];
		}
		return offlineValue;
	}

	/// <summary>
	/// Only the owner's client writes the property, so every client reads one value.
	/// </summary>
	public static void SetCustomProperty(PhotonView view, string property, ref int offlineValue, int value)
	{
		offlineValue = value;
		if (PhotonNetwork.connected && view != null && view.isMine && view.owner != null) {
			ExitGames.Client.Photon.Hashtable props = new ExitGames.Client.Photon.Hashtable();
			props[property] = value;
			view.owner.SetCustomProperties(props);
		}
	}
}
