// Stand-in for Unity's Physics (UnityEngine): fixed-step rigidbody integration, trigger/collision messages, OverlapSphere; Collision, ContactPoint, ForceMode.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unity's ForceMode also has Acceleration, which this stub lacks; Rigidbody.AddForce here
    /// treats any mode other than Force and Impulse as a velocity change.
    /// </summary>
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2 }

    /// <summary>
    /// Only the normal is public here, while Unity's ContactPoint also exposes the contact point,
    /// the separation and both colliders.
    /// </summary>
    public struct ContactPoint
    {
        internal Vector3 p, n;
        public Vector3 normal { get { return n; } }
    }

    public class Collision
    {
        internal Collider other;
        internal ContactPoint[] cps;
        public Collider collider { get { return other; } }
        public ContactPoint[] contacts { get { return cps; } }
    }

    public static class Physics
    {
        const float Skin = 0.01f;
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        class Pair { public Collider a, b; public bool trigger; }
        static Dictionary<long, Pair> pairs = new Dictionary<long, Pair>();

        internal static void HostReset() { pairs.Clear(); gravity = new Vector3(0f, -9.81f, 0f); }

        class Body { public Collider c; public Rigidbody rb; public bool dyn; public Vector3 lo, hi; }

        static List<Collider> Live()
        {
            List<Collider> r = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>()) if (c.enabled) r.Add(c);
            return r;
        }

        static bool Ok(Collider c) { return c != null && c.enabled && c.gameObject.activeInHierarchy; }

        internal static void Simulate(float dt)
        {
            foreach (Rigidbody r in Object.FindObjectsOfType<Rigidbody>()) r.Step(dt);
            List<Body> bs = new List<Body>();
            foreach (Collider c in Live())
            {
                Body o = new Body { c = c, rb = c.attachedRigidbody };
                o.dyn = o.rb != null && !o.rb.isKinematic;
                Vector3 cc, e; float r;
                if (c.Shape(out cc, out r, out e)) e = Vector3.one * r;
                o.lo = cc - e; o.hi = cc + e;
                bs.Add(o);
            }
            HashSet<long> now = new HashSet<long>();
            for (int i = 0; i < bs.Count; i++)
                for (int j = i + 1; j < bs.Count; j++)
                {
                    Body x = bs[i], y = bs[j];
                    bool trig = x.c.isTrigger || y.c.isTrigger;
                    // Unity sends trigger messages only when at least one of the two colliders has
                    // a Rigidbody; here a trigger pair of two static colliders gets them too.
                    if (!trig && !x.dyn && !y.dyn || x.rb != null && x.rb == y.rb) continue;
                    if (x.lo.x > y.hi.x + 1f || y.lo.x > x.hi.x + 1f || x.lo.y > y.hi.y + 1f || y.lo.y > x.hi.y + 1f || x.lo.z > y.hi.z + 1f || y.lo.z > x.hi.z + 1f) continue;
                    Collider a = x.c, b = y.c;
                    if (!Ok(a) || !Ok(b) || a.gameObject == b.gameObject) continue;
                    Vector3 n, pt; float depth;
                    Overlap(a, b, out n, out depth, out pt);
                    if (trig ? depth <= 0f : depth <= -Skin) continue;
                    if (a.GetInstanceID() > b.GetInstanceID()) { Body t = x; x = y; y = t; a = x.c; b = y.c; n = -n; }
                    long key = ((long)a.GetInstanceID() << 32) | (uint)b.GetInstanceID();
                    now.Add(key);
                    bool enter = !pairs.ContainsKey(key);
                    if (enter) pairs[key] = new Pair { a = a, b = b, trigger = trig };
                    if (trig)
                    {
                        string m = enter ? "OnTriggerEnter" : "OnTriggerStay";
                        Send(a, m, b); Send(b, m, a);
                        continue;
                    }
                    // Overlap is resolved by moving the bodies apart and removing inward velocity,
                    // split evenly with no mass weighting, friction or bounce, unlike the PhysX
                    // solver in Unity.
                    if (depth > 0f)
                    {
                        float sa = x.dyn ? (y.dyn ? 0.5f : 1f) : 0f;
                        if (x.dyn) Push(x.rb, n, depth * sa);
                        if (y.dyn) Push(y.rb, -n, depth * (1f - sa));
                    }
                    string cm = enter ? "OnCollisionEnter" : "OnCollisionStay";
                    Send(a, cm, Make(b, pt, n));
                    Send(b, cm, Make(a, pt, -n));
                }
            List<long> gone = new List<long>();
            foreach (KeyValuePair<long, Pair> kv in pairs) if (!now.Contains(kv.Key)) gone.Add(kv.Key);
            foreach (long k in gone)
            {
                Pair p = pairs[k];
                pairs.Remove(k);
                if (!Ok(p.a) || !Ok(p.b)) continue;
                if (p.trigger) { Send(p.a, "OnTriggerExit", p.b); Send(p.b, "OnTriggerExit", p.a); }
                else
                {
                    Send(p.a, "OnCollisionExit", new Collision { other = p.b, cps = new ContactPoint[0] });
                    Send(p.b, "OnCollisionExit", new Collision { other = p.a, cps = new ContactPoint[0] });
                }
            }
        }

        static Collision Make(Collider other, Vector3 pt, Vector3 n)
        {
            return new Collision { other = other, cps = new[] { new ContactPoint { p = pt, n = n } } };
        }

        static void Push(Rigidbody r, Vector3 n, float d)
        {
            n = r.Free(n);
            r.transform.position += n * d;
            float vn = Vector3.Dot(r.velocity, n);
            if (vn < 0f) r.velocity -= n * vn;
        }

        static void Send(Collider c, string msg, object arg)
        {
            if (!Ok(c)) return;
            GameObject go = c.gameObject;
            go.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
            Rigidbody r = c.attachedRigidbody;
            if (r != null && r.gameObject != go && r.gameObject.activeInHierarchy) r.gameObject.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
        }

        // n points from b toward a; depth > 0 means penetration.
        internal static void Overlap(Collider a, Collider b, out Vector3 n, out float depth, out Vector3 pt)
        {
            Vector3 ca, ea, cb, eb; float r1, r2;
            bool sa = a.Shape(out ca, out r1, out ea), sb = b.Shape(out cb, out r2, out eb);
            if (sa && sb)
            {
                Vector3 d = ca - cb; float dist = d.magnitude;
                n = dist > 1e-6f ? d / dist : Vector3.up;
                depth = r1 + r2 - dist;
                pt = cb + n * r2;
            }
            else if (sa) SphereBox(ca, r1, cb, eb, out n, out depth, out pt);
            else if (sb) { SphereBox(cb, r2, ca, ea, out n, out depth, out pt); n = -n; }
            else
            {
                // Two boxes are handled only as axis-aligned extents around their centers, while
                // Unity tests oriented shapes.
                Vector3 lo = Vector3.Max(ca - ea, cb - eb), hi = Vector3.Min(ca + ea, cb + eb), ov = hi - lo;
                int ax = ov.x <= ov.y && ov.x <= ov.z ? 0 : ov.y <= ov.z ? 1 : 2;
                depth = ov[ax];
                n = Vector3.zero;
                n[ax] = ca[ax] >= cb[ax] ? 1f : -1f;
                pt = (lo + hi) * 0.5f;
            }
        }

        // n points from the box toward the sphere.
        static void SphereBox(Vector3 c, float r, Vector3 bc, Vector3 be, out Vector3 n, out float depth, out Vector3 pt)
        {
            Vector3 q = Vector3.Max(bc - be, Vector3.Min(bc + be, c)), d = c - q;
            float dist = d.magnitude;
            pt = q;
            if (dist > 1e-6f) { n = d / dist; depth = r - dist; return; }
            Vector3 rel = c - bc;
            int ax = 0; float best = float.MaxValue;
            for (int i = 0; i < 3; i++) { float f = be[i] - Math.Abs(rel[i]); if (f < best) { best = f; ax = i; } }
            n = Vector3.zero;
            n[ax] = rel[ax] >= 0f ? 1f : -1f;
            depth = r + best;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
        {
            List<Collider> r = new List<Collider>();
            foreach (Collider c in Live())
            {
                if (((1 << c.gameObject.layer) & layerMask) == 0) continue;
                Vector3 cc, e, n, pt; float cr, depth;
                if (c.Shape(out cc, out cr, out e)) depth = cr + radius - (cc - position).magnitude;
                else SphereBox(position, radius, cc, e, out n, out depth, out pt);
                if (depth >= 0f) r.Add(c);
            }
            return r.ToArray();
        }
    }
}
