// Stand-in for Unity's Input (UnityEngine): keys, mouse, buttons, axes and touches fed by the host; Down/Up flags last one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        LeftShift = 304,
        Mouse0 = 323
    }

    /// <summary>
    /// Unity's TouchPhase also has Began and Canceled; this stub has neither.
    /// </summary>
    public enum TouchPhase { Moved = 1, Stationary, Ended }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> releaseNext = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly List<Touch> touchList = new List<Touch>();

        public static Vector3 mousePosition { get; internal set; }

        internal static void Press(KeyCode k) { if (held.Add(k)) down.Add(k); }
        internal static void Release(KeyCode k) { if (held.Remove(k)) up.Add(k); }
        internal static void EndFrame()
        {
            down.Clear(); up.Clear();
            foreach (KeyCode k in releaseNext) Release(k);
            releaseNext.Clear();
        }
        internal static void HostReset()
        {
            held.Clear(); down.Clear(); up.Clear(); releaseNext.Clear(); axes.Clear(); touchList.Clear();
            mousePosition = Vector3.zero;
        }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

        static KeyCode[] ButtonKeys(string name)
        {
            switch (name)
            {
                case "Fire1": return new[] { KeyCode.Mouse0 };
                // An undefined button name gives false here, where Unity throws an
                // ArgumentException, and Fire1 answers only to Mouse0, while Unity's default Fire1
                // also takes left Ctrl.
                default: return new KeyCode[0];
            }
        }
        static bool AnyButton(string name, HashSet<KeyCode> set)
        {
            foreach (KeyCode k in ButtonKeys(name)) if (set.Contains(k)) return true;
            return false;
        }
        public static bool GetButton(string buttonName) { return AnyButton(buttonName, held); }
        public static bool GetButtonDown(string buttonName) { return AnyButton(buttonName, down); }
        public static bool GetButtonUp(string buttonName) { return AnyButton(buttonName, up); }

        public static float GetAxis(string axisName)
        {
            float v;
            if (axes.TryGetValue(axisName, out v)) return v;
            // Held keys give -1, 0 or 1 at once, with none of Unity's sensitivity and gravity
            // smoothing; an undefined axis name gives 0, where Unity throws.
            if (axisName == "Horizontal") return Keys(KeyCode.RightArrow, KeyCode.D) - Keys(KeyCode.LeftArrow, KeyCode.A);
            if (axisName == "Vertical") return Keys(KeyCode.UpArrow, KeyCode.W) - Keys(KeyCode.DownArrow, KeyCode.S);
            return 0f;
        }
        static float Keys(KeyCode a, KeyCode b) { return held.Contains(a) || held.Contains(b) ? 1f : 0f; }

        public static int touchCount { get { return touchList.Count; } }
        public static Touch GetTouch(int index) { return touchList[index]; }
    }
}
