// Stand-in for Unity's Collider, SphereCollider, BoxCollider (UnityEngine): shapes for Physics (a box counts as the world-aligned box around it).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true, isTrigger;

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        // World shape: a sphere (returns true; c, r) or a world-aligned box (c, half extents e).
        internal virtual bool Shape(out Vector3 c, out float r, out Vector3 e) { return Box(Vector3.zero, Vector3.one * 0.5f, out c, out r, out e); }

        internal bool Box(Vector3 center, Vector3 half, out Vector3 c, out float r, out Vector3 e)
        {
            Transform t = transform;
            Vector3 h = Vector3.Scale(half, t.lossyScale);
            Quaternion q = t.rotation;
            c = t.TransformPoint(center);
            e = Abs(q * new Vector3(h.x, 0f, 0f)) + Abs(q * new Vector3(0f, h.y, 0f)) + Abs(q * new Vector3(0f, 0f, h.z));
            r = 0f;
            return false;
        }

        static Vector3 Abs(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }
        internal float MaxScale() { Vector3 s = Abs(transform.lossyScale); return Mathf.Max(s.x, Mathf.Max(s.y, s.z)); }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override bool Shape(out Vector3 c, out float r, out Vector3 e)
        {
            c = transform.TransformPoint(center);
            r = radius * MaxScale();
            e = Vector3.zero;
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;

        internal override bool Shape(out Vector3 c, out float r, out Vector3 e) { return Box(center, size * 0.5f, out c, out r, out e); }
    }
}
