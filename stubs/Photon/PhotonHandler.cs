// Stand-in for PUN's PhotonHandler (the "PhotonMono" object): delivers the loopback server's answers on the next frame and calls RPC methods by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class PhotonHandler : MonoBehaviour
{
    static PhotonHandler instance;
    static readonly List<KeyValuePair<int, Action>> queue = new List<KeyValuePair<int, Action>>();
    static readonly object Fail = new object();

    internal static void Later(Action a)
    {
        queue.Add(new KeyValuePair<int, Action>(Time.frameCount, a));
        if (instance != null) return;
        GameObject go = new GameObject("PhotonMono");
        DontDestroyOnLoad(go);
        instance = go.AddComponent<PhotonHandler>();
    }

    /// <summary>
    /// Runs only callbacks queued in earlier frames; PUN's handler also services the network
    /// connection here.
    /// </summary>
    void Update()
    {
        int n = 0;
        while (n < queue.Count && queue[n].Key < Time.frameCount) n++;
        List<KeyValuePair<int, Action>> now = queue.GetRange(0, n);
        queue.RemoveRange(0, n);
        foreach (KeyValuePair<int, Action> p in now) p.Value();
    }

    internal static void Send(string method, object arg = null)
    {
        HashSet<GameObject> seen = new HashSet<GameObject>();
        foreach (MonoBehaviour mb in FindObjectsOfType<MonoBehaviour>())
            if (seen.Add(mb.gameObject)) mb.gameObject.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
    }

    internal static bool Call(GameObject go, string method, object[] args, object info)
    {
        bool found = false;
        foreach (MonoBehaviour c in go.GetComponents<MonoBehaviour>())
            for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = null;
                object[] call = null;
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == method && (call = Bind(mi.GetParameters(), args, info)) != null) { m = mi; break; }
                if (m == null) continue;
                try { m.Invoke(c, call); }
                catch (TargetInvocationException e) { Host.Report(e.InnerException ?? e); }
                found = true;
                break;
            }
        return found;
    }

    static object[] Bind(ParameterInfo[] ps, object[] args, object info)
    {
        if (args.Length > ps.Length) return null;
        object[] r = new object[ps.Length];
        for (int i = 0; i < ps.Length; i++)
        {
            Type pt = ps[i].ParameterType;
            if (i < args.Length) r[i] = Coerce(args[i], pt);
            else if (i == ps.Length - 1 && info != null && pt.IsInstanceOfType(info)) r[i] = info;
            else if (ps[i].HasDefaultValue) r[i] = ps[i].DefaultValue;
            else return null;
            if (r[i] == Fail) return null;
        }
        return r;
    }

    static object Coerce(object a, Type t)
    {
        if (a == null) return t.IsValueType ? Fail : null;
        if (t.IsInstanceOfType(a)) return a;
        try { return t.IsEnum ? Enum.ToObject(t, a) : t.IsPrimitive && a is IConvertible ? Convert.ChangeType(a, t) : Fail; }
        catch (Exception) { return Fail; }
    }

    internal static void HostReset() { instance = null; queue.Clear(); }
}
