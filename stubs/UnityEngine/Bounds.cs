// Stand-in for Unity's Bounds (UnityEngine): axis-aligned box.
namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center, extents;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

        public Vector3 size { get { return extents * 2f; } set { extents = value * 0.5f; } }
        public override string ToString() { return "Center: " + center + ", Extents: " + extents; }
    }
}
