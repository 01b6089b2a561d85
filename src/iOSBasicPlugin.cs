/*
 * Reports whether the device has any network reachability, over carrier data or a local network,
 * without testing an actual connection.
 */
using UnityEngine;

public class iOSBasicPlugin
{
	public iOSBasicPlugin ()
	{
	}

	public static bool IsInternet()
	{
		return (Application.internetReachability != NetworkReachability.NotReachable);
	}
}
