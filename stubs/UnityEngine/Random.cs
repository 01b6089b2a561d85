// Stand-in for Unity's Random (UnityEngine): one seeded generator, re-seeded by Host.Reset for repeatable runs.
using System;

namespace UnityEngine
{
    public static class Random
    {
        /// <summary>
        /// Unity picks a new seed each run; this stub always starts from one fixed seed.
        /// </summary>
        const int FixedSeed = 12345;
        static System.Random rng = new System.Random(FixedSeed);

        internal static void HostReset() { rng = new System.Random(FixedSeed); }

        public static float value { get { return (float)rng.Next(0, 16777217) / 16777216f; } }

        public static float Range(float min, float max) { return min + (max - min) * value; }

        public static int Range(int min, int max)
        {
            if (max > min) return min + rng.Next(max - min);
            if (max < min) return min - rng.Next(min - max);
            return min;
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f) return v;
                }
            }
        }
    }
}
