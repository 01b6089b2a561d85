// Stand-in for small UnityEngine enums and constants: RuntimePlatform, SleepTimeout, NetworkReachability, TextAnchor.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork = 2 }

    public enum TextAnchor { MiddleLeft = 3, MiddleRight = 5 }
}
