// Stand-in for Unity's RenderSettings and FogMode (UnityEngine): plain scene fog and ambient state.
namespace UnityEngine
{
    public enum FogMode { Linear = 1, ExponentialSquared = 3 }

    public static class RenderSettings
    {
        /// <summary>
        /// Setting these draws no fog or ambient light, unlike in Unity.
        /// </summary>
        public static Color fogColor, ambientLight;
        public static FogMode fogMode;
        public static float fogDensity, fogStartDistance, fogEndDistance;

        static RenderSettings() { HostReset(); }
        internal static void HostReset()
        {
            fogColor = new Color(0.5f, 0.5f, 0.5f, 1f); ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
            fogMode = FogMode.ExponentialSquared; fogDensity = 0.01f; fogStartDistance = 0f; fogEndDistance = 300f;
        }
    }
}
