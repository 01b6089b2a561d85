// Stand-in for Unity's Screen (UnityEngine): screen size settable by the host (default 1024x768).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 1024;
        public static int height { get; set; } = 768;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        internal static void HostReset() { width = 1024; height = 768; sleepTimeout = SleepTimeout.SystemSetting; }
    }
}
