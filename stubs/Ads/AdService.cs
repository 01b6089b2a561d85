// Stand-in for the ad network SDK: logs that an ad was asked for.
using UnityEngine;

public static class AdService
{
    public static void Show(string adType) { Debug.Log("Ad requested: " + adType); }
}
