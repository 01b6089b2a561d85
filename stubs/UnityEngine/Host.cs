// Stand-in for the Unity engine loop (UnityEngine): the host API that builds scenes, runs frames, feeds input; lifecycle, messages, cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<GameObject> assets = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Inv> invokes = new List<Inv>();
        static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
        static List<Component> starts = new List<Component>();
        static double fixedAccum;
        static List<MethodInfo> resetters;

        public static List<string> Scenes = new List<string>();
        public static Action<string> SceneBuilder;
        public static bool QuitRequested;
        public static readonly List<string> OpenedUrls = new List<string>();
        public static readonly List<string> Log = new List<string>();
        public static readonly List<Exception> Exceptions = new List<Exception>();

        public static IEnumerable<GameObject> SceneObjects { get { return objects.ToArray(); } }

        class Inv { public MonoBehaviour owner; public string name; public double time; public bool dead; }

        public static void Reset()
        {
            foreach (GameObject g in objects) Kill(g);
            foreach (GameObject g in assets) Kill(g);
            objects.Clear(); assets.Clear(); starts.Clear(); coroutines.Clear(); invokes.Clear(); doomed.Clear();
            fixedAccum = 0;
            Scenes = new List<string>(); SceneBuilder = null; QuitRequested = false;
            OpenedUrls.Clear(); Log.Clear(); Exceptions.Clear();
            if (resetters == null)
            {
                resetters = new List<MethodInfo>();
                foreach (Type t in typeof(Host).Assembly.GetTypes())
                {
                    if (t.IsGenericTypeDefinition) continue;
                    MethodInfo m = t.GetMethod("HostReset", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                    if (m != null) resetters.Add(m);
                }
            }
            foreach (MethodInfo m in resetters) m.Invoke(null, null);
        }
        static void Kill(GameObject g)
        {
            foreach (Component c in g.components) c.destroyed = true;
            g.destroyed = true;
        }

        public static void Run(float seconds)
        {
            int n = (int)Math.Round(seconds * 60f);
            for (int i = 0; i < n; i++) Frame();
        }

        public static void Frame(float dt = 1f / 60f)
        {
            Time.frameCount++;
            Time.udt = dt; Time.realNow += dt;
            Time.dt = dt * Time.timeScale; Time.now += Time.dt;
            RunStarts();
            fixedAccum += Time.dt;
            // Nothing caps the catch-up, so one long frame runs as many FixedUpdate and physics
            // steps as fit in its scaled time; Unity limits that time per frame with
            // Time.maximumDeltaTime.
            while (fixedAccum >= Time.fixedDeltaTime - 1e-6 && Time.fixedDeltaTime > 0)
            {
                fixedAccum -= Time.fixedDeltaTime;
                Time.fixedNow += Time.fixedDeltaTime;
                Time.inFixed = true;
                try
                {
                    Broadcast(0);
                    try { Physics.Simulate(Time.fixedDeltaTime); } catch (Exception ex) { Report(ex); }
                }
                finally { Time.inFixed = false; }
            }
            RunStarts();
            Broadcast(1);
            StepCoroutines(false);
            RunInvokes();
            Broadcast(2);
            // OnGUI runs once per frame here; Unity calls it several times a frame, once for each
            // GUI event such as Layout and Repaint.
            Broadcast(3);
            StepCoroutines(true);
            RunDestroys();
            LoadPendingLevel();
            Input.EndFrame();
        }

        public static GameObject Prefab(GameObject go)
        {
            if (!go) return go;
            bool was = go.activeInHierarchy;
            go.transform.DetachFromParent();
            foreach (Transform t in Subtree(go.transform)) { t.gameObject.asset = true; objects.Remove(t.gameObject); }
            assets.Add(go);
            ActiveChanged(go, was);
            return go;
        }

        public static void RegisterResource(string name, Object asset)
        {
            GameObject go = asset as GameObject;
            if (go != null && !go.asset) Prefab(go);
            Resources.registry[name] = asset;
        }

        public static void Press(KeyCode key) { Input.Press(key); Input.releaseNext.Add(key); }
        public static Vector3 MousePosition { get { return Input.mousePosition; } set { Input.mousePosition = value; } }
        public static void SetAxis(string axis, float value) { Input.axes[axis] = value; }
        public static List<Touch> Touches { get { return Input.touchList; } }

        // ---- lifecycle ----
        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void Attach(GameObject go, Component c)
        {
            c._go = go;
            go.components.Add(c);
            c._phases = Phases(c.GetType());
            starts.Add(c);
            Wake(c);
        }

        static void Wake(Component c)
        {
            if (c.destroyed || !c._go.activeInHierarchy) return;
            if (!c._awoken) { c._awoken = true; Message(c, "Awake"); }
            if (!c.destroyed && c.IsEnabled && !c._onEnabled && c._go.activeInHierarchy) { c._onEnabled = true; Message(c, "OnEnable"); }
        }
        internal static void Enable(Component c) { if (!c._onEnabled) { c._onEnabled = true; Message(c, "OnEnable"); } }
        internal static void Disable(Component c) { if (c._onEnabled) { c._onEnabled = false; Message(c, "OnDisable"); } }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (now != was) Propagate(go.transform, now, true);
        }
        static void Propagate(Transform t, bool on, bool top)
        {
            if (!top && !t.gameObject.activeFlag) return;
            foreach (Component c in t.gameObject.components.ToArray())
            {
                if (on) Wake(c);
                else { Disable(c); if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c); }
            }
            foreach (Transform ch in t.children.ToArray()) Propagate(ch, on, false);
        }

        internal static void ScheduleDestroy(Object obj, float delay) { doomed.Add(new KeyValuePair<Object, double>(obj, Time.now + delay)); }

        static void RunDestroys()
        {
            if (doomed.Count == 0) return;
            KeyValuePair<Object, double>[] list = doomed.ToArray();
            doomed.Clear();
            foreach (KeyValuePair<Object, double> p in list)
            {
                if (p.Value <= Time.now + 1e-5) DestroyNow(p.Key);
                else if (p.Key) doomed.Add(p);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go != null)
            {
                List<Transform> sub = Subtree(go.transform);
                if (go.activeInHierarchy) Propagate(go.transform, false, true);
                go.transform.DetachFromParent();
                foreach (Transform t in sub)
                {
                    foreach (Component c in t.gameObject.components.ToArray()) EndComponent(c);
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                    assets.Remove(t.gameObject);
                }
            }
            else if (comp is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (comp != null)
            {
                Disable(comp);
                EndComponent(comp);
                comp._go.components.Remove(comp);
            }
            else obj.destroyed = true;
        }
        static void EndComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour) { StopCoroutines((MonoBehaviour)c); CancelInvokes((MonoBehaviour)c); }
            if (c._awoken) Message(c, "OnDestroy");
            c.destroyed = true;
        }

        // ---- frame phases ----
        static void RunStarts()
        {
            for (int pass = 0; pass < 16; pass++)
            {
                List<Component> todo = starts;
                starts = new List<Component>();
                bool ran = false;
                foreach (Component c in todo)
                {
                    if (c.destroyed || c._started) continue;
                    if (!c._awoken || !c.IsEnabled || !c._go.activeInHierarchy) { starts.Add(c); continue; }
                    c._started = ran = true;
                    Message(c, "Start");
                }
                if (!ran) return;
            }
        }

        static readonly string[] phaseNames = { "FixedUpdate", "Update", "LateUpdate", "OnGUI" };
        static readonly Dictionary<Type, MethodInfo[]> phaseCache = new Dictionary<Type, MethodInfo[]>();
        static MethodInfo[] Phases(Type t)
        {
            MethodInfo[] r;
            if (phaseCache.TryGetValue(t, out r)) return r;
            r = new MethodInfo[phaseNames.Length];
            bool any = false;
            for (int i = 0; i < r.Length; i++) any |= (r[i] = Pick(t, phaseNames[i], false)) != null;
            return phaseCache[t] = any ? r : null;
        }

        static void Broadcast(int phase)
        {
            List<Component> todo = new List<Component>();
            foreach (GameObject g in objects)
                if (g.activeInHierarchy)
                    foreach (Component c in g.components)
                        if (c._phases != null && c._phases[phase] != null && c._started && c.IsEnabled) todo.Add(c);
            foreach (Component c in todo)
                if (!c.destroyed && c.IsEnabled && c._go.activeInHierarchy) Run(c, c._phases[phase], null);
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.owner) co.done = true;
                else if (co.Ready(endOfFrame)) co.Step();
            }
            coroutines.RemoveAll(co => co.done);
        }

        static void RunInvokes()
        {
            foreach (Inv inv in invokes.ToArray())
            {
                if (inv.dead) continue;
                if (!inv.owner) { inv.dead = true; continue; }
                if (Time.now < inv.time - 1e-5) continue;
                inv.dead = true;
                if (!Message(inv.owner, inv.name)) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.name + " couldn't be called.");
            }
            invokes.RemoveAll(i => i.dead);
        }

        static void LoadPendingLevel()
        {
            string level = Application.pendingLevel;
            if (level == null) return;
            Application.pendingLevel = null;
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.transform.parent == null && !g.dontDestroy) DestroyNow(g);
            Application.loadedLevel = Scenes.IndexOf(level);
            Application.loadedLevelName = level;
            Time.levelStart = Time.now;
            if (SceneBuilder != null)
            {
                try { SceneBuilder(level); } catch (Exception ex) { Report(ex); }
            }
        }

        // ---- coroutines and invokes ----
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null || !mb) return null;
            if (!mb._go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(mb, routine);
            co.Step();
            if (!mb || !mb._go.activeInHierarchy) co.done = true;
            if (!co.done) coroutines.Add(co);
            return co;
        }
        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine co in coroutines) if (ReferenceEquals(co.owner, mb)) co.done = true;
        }
        internal static void AddInvoke(MonoBehaviour mb, string name, float delay)
        {
            invokes.Add(new Inv { owner = mb, name = name, time = Time.now + delay });
        }
        internal static void CancelInvokes(MonoBehaviour mb)
        {
            foreach (Inv i in invokes) if (ReferenceEquals(i.owner, mb)) i.dead = true;
        }

        // ---- messages ----
        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> pickCache = new Dictionary<(Type, string, bool), MethodInfo>();

        static MethodInfo[] Methods(Type type, string name)
        {
            var key = (type, name);
            MethodInfo[] r;
            if (methodCache.TryGetValue(key, out r)) return r;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type k = type; k != null && k != typeof(MonoBehaviour) && k != typeof(Behaviour) && k != typeof(Component); k = k.BaseType)
                foreach (MethodInfo m in k.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                    if (m.Name == name && !m.IsGenericMethodDefinition) list.Add(m);
            return methodCache[key] = list.ToArray();
        }
        static MethodInfo Pick(Type type, string name, bool hasArg)
        {
            var key = (type, name, hasArg);
            MethodInfo best;
            if (pickCache.TryGetValue(key, out best)) return best;
            foreach (MethodInfo m in Methods(type, name))
            {
                int n = m.GetParameters().Length;
                if (n > 1) continue;
                if (n == (hasArg ? 1 : 0)) { best = m; break; }
                if (best == null) best = m;
            }
            return pickCache[key] = best;
        }
        static object[] Args(MethodInfo m, object value)
        {
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 0) return null;
            Type t = ps[0].ParameterType;
            return new object[] { value == null && t.IsValueType ? Activator.CreateInstance(t) : value };
        }
        static void Run(Component c, MethodInfo m, object[] args)
        {
            object r;
            try { r = m.Invoke(c, args); }
            catch (TargetInvocationException ex) { Report(ex.InnerException ?? ex); return; }
            catch (ArgumentException ex) { Report(ex); return; }
            IEnumerator e = r as IEnumerator;
            if (e != null && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, e);
        }
        internal static bool Message(Component c, string name, object value = null)
        {
            MethodInfo m = Pick(c.GetType(), name, value != null);
            if (m == null) return false;
            Run(c, m, Args(m, value));
            return true;
        }
        internal static bool SendTo(GameObject go, string name, object value)
        {
            if (!go.activeInHierarchy) return false;
            bool any = false;
            foreach (Component c in go.components.ToArray()) if (!c.destroyed && Message(c, name, value)) any = true;
            return any;
        }
        internal static bool Invoke(Component c, string method, object[] args)
        {
            if (!c) return false;
            int n = args == null ? 0 : args.Length;
            foreach (MethodInfo m in Methods(c.GetType(), method))
                if (m.GetParameters().Length == n) { Run(c, m, n == 0 ? null : args); return true; }
            return false;
        }
        internal static void Report(Exception ex)
        {
            Exceptions.Add(ex);
            string line = "Exception: " + ex.GetType().Name + ": " + ex.Message;
            Console.WriteLine(line + Environment.NewLine + ex.StackTrace);
            AddLog(line);
        }
        internal static void AddLog(string line)
        {
            if (Log.Count >= 2000) Log.RemoveRange(0, 1000);
            Log.Add(line);
        }

        // ---- helpers ----
        internal static List<Transform> Subtree(Transform root)
        {
            List<Transform> r = new List<Transform> { root };
            for (int i = 0; i < r.Count; i++) r.AddRange(r[i].children);
            return r;
        }
        internal static T[] Cast<T>(Component[] cs)
        {
            T[] r = new T[cs.Length];
            for (int i = 0; i < cs.Length; i++) r[i] = (T)(object)cs[i];
            return r;
        }

        // ---- Instantiate: clone like Unity's serializer ----
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly Assembly stubs = typeof(Host).Assembly, corlib = typeof(object).Assembly;

        internal static Object Clone(Object original, bool place, Vector3 pos, Quaternion rot)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject src = original as GameObject ?? (original is Component ? ((Component)original)._go : null);
            if (src == null)
            {
                Object copy = (Object)New(original.GetType());
                map[original] = copy;
                CopyFields(original, copy, original.GetType(), map);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject root = CloneTree(src, null, map);
            foreach (KeyValuePair<object, object> p in new List<KeyValuePair<object, object>>(map))
                if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, p.Key.GetType(), map);
            root.name = src.name + "(Clone)";
            root.transform.position = place ? pos : src.transform.position;
            root.transform.rotation = place ? rot : src.transform.rotation;
            root.SetActive(src.activeFlag);
            return (Object)map[original];
        }
        static GameObject CloneTree(GameObject s, Transform parent, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(s.name);
            g.activeFlag = parent != null && s.activeFlag;
            g.tag = s.tag; g.layer = s.layer; g.hideFlags = s.hideFlags;
            map[s] = g; map[s.transform] = g.transform;
            Transform st = s.transform, gt = g.transform;
            if (parent != null) gt.SetParent(parent, false);
            gt.localPosition = st.localPosition; gt.localRotation = st.localRotation; gt.localScale = st.localScale;
            foreach (Component c in s.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour) ((Behaviour)n)._enabled = ((Behaviour)c)._enabled;
                Attach(g, n);
                map[c] = n;
            }
            foreach (Transform ch in st.children) CloneTree(ch.gameObject, gt, map);
            return g;
        }
        static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] r;
            if (fieldCache.TryGetValue(type, out r)) return r;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type k = type; k != null && k != typeof(object); k = k.BaseType)
            {
                if (k == typeof(Object) || k == typeof(Component) || k == typeof(Behaviour) || k == typeof(MonoBehaviour) || k == typeof(Transform) || k == typeof(GameObject)) continue;
                bool stub = k.Assembly == stubs;
                foreach (FieldInfo f in k.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || f.IsLiteral) continue;
                    if (stub || f.IsPublic || f.IsDefined(typeof(SerializeField), false)) list.Add(f);
                }
            }
            return fieldCache[type] = list.ToArray();
        }
        static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in Fields(type))
            {
                object v;
                if (CopyValue(f.GetValue(from), map, out v, f.DeclaringType.Assembly == stubs)) f.SetValue(to, v);
            }
        }
        static object New(Type t)
        {
            try { return Activator.CreateInstance(t, true); } catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }
        static bool CopyValue(object v, Dictionary<object, object> map, out object nv, bool stub)
        {
            nv = v;
            // A null field stays null in the copy; Unity's serializer turns null arrays, lists and
            // serializable class fields into empty arrays and lists or new instances when it
            // clones.
            if (v == null || v is string) return true;
            object m;
            if (v is Object) { if (map.TryGetValue(v, out m)) nv = m; return true; }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is decimal) return true;
            if (v is Delegate) return false;
            if (t.IsValueType)
            {
                if (t.Assembly == corlib || t.Assembly == stubs) return true;
                nv = RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(v, nv, t, map);
                return true;
            }
            // Two fields that point to one object still share a single copy, found through map;
            // Unity's serializer stores each custom-class field inline, so its clone gets a
            // separate copy for each field.
            if (map.TryGetValue(v, out m)) { nv = m; return true; }
            if (t.IsArray)
            {
                Array a = (Array)v;
                if (a.Rank != 1) return false;
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = nv = na;
                for (int i = 0; i < a.Length; i++) { object e; if (CopyValue(a.GetValue(i), map, out e, stub)) na.SetValue(e, i); }
                return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)v, nl = (IList)Activator.CreateInstance(t);
                map[v] = nv = nl;
                foreach (object e in l) { object ne; nl.Add(CopyValue(e, map, out ne, stub) ? ne : e); }
                return true;
            }
            for (Type k = t; k != typeof(object); k = k.BaseType) if (k.Assembly == corlib) return false;
            if (!t.IsDefined(typeof(SerializableAttribute), false) || t.IsDefined(typeof(CompilerGeneratedAttribute), false)) return stub;
            object n = New(t);
            map[v] = nv = n;
            CopyFields(v, n, t, map);
            return true;
        }
    }
}
