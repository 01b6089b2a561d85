// Stand-in for Unity's Resources (UnityEngine): assets registered by the host with Host.RegisterResource.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object o;
            return registry.TryGetValue(path, out o) && o ? o : null;
        }

        internal static void HostReset() { registry.Clear(); }
    }
}
