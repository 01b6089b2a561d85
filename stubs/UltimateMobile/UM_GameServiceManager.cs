// Stand-in for Ultimate Mobile's game services (UM_GameServiceManager): records reported achievements and logs them when the UI is asked for.
using System.Collections.Generic;
using UnityEngine;

public class UM_GameServiceManager : SA_Singleton<UM_GameServiceManager>
{
    public static readonly List<KeyValuePair<string, float>> ReportedAchievements = new List<KeyValuePair<string, float>>();
    static bool connected;

    /// <summary>
    /// Connects at once, with no sign-in; Ultimate Mobile's Connect starts an asynchronous platform
    /// sign-in.
    /// </summary>
    public void Connect() { connected = true; Debug.Log("Game services connected"); }

    public void ReportAchievement(string id, float percent)
    {
        if (!connected) { Debug.LogWarning("Game services not connected: achievement " + id + " not reported"); return; }
        ReportedAchievements.Add(new KeyValuePair<string, float>(id, percent));
    }

    public void ShowAchievementsUI()
    {
        Debug.Log("Achievements UI: " + ReportedAchievements.Count + " reported");
        foreach (KeyValuePair<string, float> a in ReportedAchievements) Debug.Log("Achievement " + a.Key + ": " + a.Value + "%");
    }

    internal static void HostReset() { ReportedAchievements.Clear(); connected = false; }
}
