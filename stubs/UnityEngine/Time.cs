// Stand-in for Unity's Time (UnityEngine): scaled and unscaled clocks advanced by Host.Frame.
using System;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now, fixedNow, realNow, levelStart;
        internal static float dt, udt;
        internal static bool inFixed;
        static float scale = 1f;

        /// <summary>
        /// Negative values clamp to zero with no message, while Unity reports an error for a
        /// timeScale outside 0 to 100.
        /// </summary>
        public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float deltaTime { get { return inFixed ? fixedDeltaTime : dt; } }
        public static float unscaledDeltaTime { get { return udt; } }
        public static float time { get { return (float)(inFixed ? fixedNow : now); } }
        public static float realtimeSinceStartup { get { return (float)realNow; } }
        public static float timeSinceLevelLoad { get { return (float)(now - levelStart); } }
        public static int frameCount { get; internal set; }

        internal static void HostReset()
        {
            now = fixedNow = realNow = levelStart = 0; dt = udt = 0; inFixed = false;
            scale = 1f; fixedDeltaTime = 0.02f; frameCount = 0;
        }
    }
}
