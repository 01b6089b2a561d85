// Stand-in for the ad network SDK: logs that an ad was asked for and counts the requests.
using UnityEngine;

public static class AdService
{
    public static int Requests;

    public static void Show(string adType) { Debug.Log("Ad requested: " + adType); Requests++; }

    internal static void HostReset() { Requests = 0; }
}
