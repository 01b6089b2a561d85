// Stand-in for Unity's GameObject (UnityEngine): components, activation, tags, Find, messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeFlag = true, asset, dontDestroy;
        readonly Transform tr;
        /// <summary>
        /// Any non-blank tag is accepted; Unity also throws for each tag not defined in the
        /// project's tag manager.
        /// </summary>
        string tagName = "Untagged";
        // A blank tag is never defined, so setting it throws as the engine does.
        public string tag { get { return tagName; } set { if (value == "") throw new ArgumentException("Tag:  is not defined."); tagName = value; } }
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            tr = new Transform();
            tr._go = this;
            components.Add(tr);
            Host.Register(this);
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeFlag; } }
        public bool activeInHierarchy { get { return !destroyed && activeFlag && !asset && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }
        public void SetActive(bool value)
        {
            if (value == activeFlag || destroyed) return;
            bool was = activeInHierarchy;
            activeFlag = value;
            Host.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
            Component c = (Component)Activator.CreateInstance(type, true);
            Host.Attach(this, c);
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component[] GetComponents(Type type)
        {
            List<Component> r = new List<Component>();
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) r.Add(c);
            return r.ToArray();
        }
        public T[] GetComponents<T>() { return Host.Cast<T>(GetComponents(typeof(T))); }
        public Component GetComponentInChildren(Type type)
        {
            if (!activeInHierarchy) return null;
            Component c = GetComponent(type);
            if (c != null) return c;
            foreach (Transform ch in tr.children)
                if ((c = ch.gameObject.GetComponentInChildren(type)) != null) return c;
            return null;
        }
        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            List<Component> r = new List<Component>();
            CollectInChildren(type, includeInactive, r);
            return r.ToArray();
        }
        void CollectInChildren(Type type, bool includeInactive, List<Component> r)
        {
            if (!includeInactive && !activeInHierarchy) return;
            r.AddRange(GetComponents(type));
            foreach (Transform ch in tr.children) ch.gameObject.CollectInChildren(type, includeInactive, r);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Host.Cast<T>(GetComponentsInChildren(typeof(T), includeInactive)); }
        public Component GetComponentInParent(Type type)
        {
            if (!activeInHierarchy) return null;
            for (Transform t = tr; t != null; t = t.parent)
            {
                Component c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }
        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Host.SendTo(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            string[] path = name.TrimStart('/').Split('/');
            foreach (GameObject go in Host.objects)
            {
                if (go.name != path[0] || !go.activeInHierarchy) continue;
                if (path.Length == 1 && !name.StartsWith("/")) return go;
                if (go.tr.parent != null && name.StartsWith("/")) continue;
                Transform t = path.Length == 1 ? go.tr : go.tr.Find(string.Join("/", path, 1, path.Length - 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        /// <summary>
        /// An undefined tag just finds nothing here, as it does in FindGameObjectsWithTag below;
        /// Unity throws a UnityException for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Host.objects) if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> r = new List<GameObject>();
            foreach (GameObject go in Host.objects) if (go.tag == tag && go.activeInHierarchy) r.Add(go);
            return r.ToArray();
        }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
    }
}
