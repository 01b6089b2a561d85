// Stand-in for Unity's SystemInfo (UnityEngine): fixed device facts.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static bool supportsImageEffects { get; set; } = true;
    }
}
