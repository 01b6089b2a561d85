// Stand-in for Unity's Rigidbody and RigidbodyConstraints (UnityEngine): mass, drag, gravity, forces and a frozen z integrated by Physics.Simulate each fixed step.
namespace UnityEngine
{
    /// <summary>
    /// Only FreezePositionZ exists here, with Unity's value of 8; Unity's other position and
    /// rotation freeze flags are absent.
    /// </summary>
    [System.Flags] public enum RigidbodyConstraints { FreezePositionZ = 8 }

    public class Rigidbody : Component
    {
        public float mass = 1f, drag, angularDrag = 0.05f;
        public bool useGravity = true, isKinematic;
        public Vector3 velocity, angularVelocity;
        public RigidbodyConstraints constraints;
        Vector3 force;
        Quaternion? nextRot;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        internal Vector3 Free(Vector3 v) { if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f; return v; }

        public void MoveRotation(Quaternion r) { nextRot = r; }

        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }
        public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
        {
            switch (mode)
            {
                case ForceMode.Force: force += f; break;
                case ForceMode.Impulse: velocity += f / mass; break;
                default: velocity += f; break;
            }
        }

        /// <summary>
        /// upwardsModifier is ignored here; in Unity it shifts the explosion point down so that
        /// bodies get lifted.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            Vector3 d = position - explosionPosition;
            float dist = d.magnitude;
            if (explosionRadius > 0f && dist > explosionRadius) return;
            float k = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
            AddForce((dist > 1e-6f ? d / dist : Vector3.up) * explosionForce * k, mode);
        }

        internal void Step(float dt)
        {
            if (nextRot.HasValue) { transform.rotation = nextRot.Value; nextRot = null; }
            if (isKinematic) { force = Vector3.zero; return; }
            velocity = Free(velocity + (force / mass + (useGravity ? Physics.gravity : Vector3.zero)) * dt);
            force = Vector3.zero;
            velocity *= Mathf.Max(0f, 1f - drag * dt);
            angularVelocity *= Mathf.Max(0f, 1f - angularDrag * dt);
            transform.position += velocity * dt;
            float w = angularVelocity.magnitude;
            if (w > 1e-6f) transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity / w) * transform.rotation;
        }
    }
}
