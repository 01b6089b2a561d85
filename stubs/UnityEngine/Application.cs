// Stand-in for Unity's Application (UnityEngine): level loading through Host.SceneBuilder, Quit/OpenURL recorded for the host.
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        internal static string pendingLevel;
        /// <summary>
        /// Settable here and pointing into the temp folder; in Unity this property, platform and
        /// internetReachability are read-only.
        /// </summary>
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "unity-standin-data");
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; } = "";

        public static void LoadLevel(string name)
        {
            if (!Host.Scenes.Contains(name))
            {
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            pendingLevel = name;
        }
        public static void Quit() { Host.QuitRequested = true; Debug.Log("Application.Quit"); }
        public static void OpenURL(string url) { Host.OpenedUrls.Add(url); Debug.Log("OpenURL: " + url); }

        internal static void HostReset()
        {
            pendingLevel = null; loadedLevel = 0; loadedLevelName = "";
            platform = RuntimePlatform.LinuxPlayer; runInBackground = false; targetFrameRate = -1;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }
    }
}
