// Stand-in for Unity's Material and Shader (UnityEngine): named shader properties kept as plain values.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static Dictionary<string, Shader> found = new Dictionary<string, Shader>();
        public bool isSupported = true;

        public static Shader Find(string name)
        {
            Shader s;
            // An unknown name makes a new Shader here, while Unity's Shader.Find returns null for
            // a shader it cannot find.
            if (!found.TryGetValue(name, out s)) found[name] = s = new Shader { name = name };
            return s;
        }
        internal static void HostReset() { found.Clear(); }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader;

        public Material() { }
        public Material(Shader shader) { this.shader = shader; if (shader != null) name = shader.name; }
        public Material(Material source)
        {
            shader = source.shader; name = source.name;
            props = new Dictionary<string, object>(source.props);
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        T Get<T>(string n, T def) { object v; return props.TryGetValue(n, out v) && v is T ? (T)v : def; }
        public void SetFloat(string n, float v) { props[n] = v; }
        public void SetColor(string n, Color v) { props[n] = v; }
        public Color GetColor(string n) { return Get(n, Color.white); }
    }
}
