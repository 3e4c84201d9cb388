// Stand-in for Unity's Collider (engine stub): a shape in world space (an axis-aligned box for collisions), on or off, solid or trigger.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        // The nearest Rigidbody on this object or above it, or null.
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        // World-space axis-aligned box of this collider.
        internal virtual void GetBox(out Vector3 min, out Vector3 max)
        {
            min = transform.position;
            max = min;
        }

        // How many boxes make the shape (a mesh may have several), and each of them.
        internal virtual int BoxCount => 1;

        internal virtual void GetBox(int part, out Vector3 min, out Vector3 max)
        {
            GetBox(out min, out max);
        }

        // Distance from a point to this collider's shape (its nearest box), 0 when inside.
        internal virtual float DistanceTo(Vector3 p)
        {
            float nearest = float.MaxValue;
            for (int part = 0; part < BoxCount; part++)
            {
                GetBox(part, out Vector3 min, out Vector3 max);
                float dx = Math.Max(Math.Max(min.x - p.x, 0f), p.x - max.x);
                float dy = Math.Max(Math.Max(min.y - p.y, 0f), p.y - max.y);
                float dz = Math.Max(Math.Max(min.z - p.z, 0f), p.z - max.z);
                nearest = Math.Min(nearest, MathF.Sqrt(dx * dx + dy * dy + dz * dz));
            }
            return nearest;
        }

        internal static Vector3 Mul(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        internal static Vector3 Abs(Vector3 a)
        {
            return new Vector3(Math.Abs(a.x), Math.Abs(a.y), Math.Abs(a.z));
        }

        // Box colliders (Box, Mesh): center offset scaled, rotation ignored.
        internal void BoxFrom(Vector3 center, Vector3 size, out Vector3 min, out Vector3 max)
        {
            Vector3 scale = transform.lossyScale;
            Vector3 c = transform.position + Mul(center, scale);
            Vector3 h = Abs(Mul(size, scale)) * 0.5f;
            min = c - h;
            max = c + h;
        }
    }
}
