/// <summary>
/// Per-player values kept in the owner's Photon player properties online, in a local field offline.
/// </summary>
public class Helper
{
	public static int GetCustomProperty(PhotonView view, string property, int offlineValue)
	{
		// Until the owner has set it, the property reads as the local field.
		if (PhotonNetwork.connected && view.owner.customProperties.ContainsKey(property))
			return (int)view.owner.customProperties[property];
		return offlineValue;
	}

	/// <summary>
	/// Only the owner's client writes the property, so every client reads one value.
	/// </summary>
	public static void SetCustomProperty(PhotonView view, string property, ref int offlineValue, int value)
	{
		offlineValue = value;
		if (PhotonNetwork.connected && view.isMine)
		{
			ExitGames.Client.Photon.Hashtable props = new ExitGames.Client.Photon.Hashtable();
			props[property] = value;
			view.owner.SetCustomProperties(props);
		}
	}
}
