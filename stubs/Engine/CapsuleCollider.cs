// Stand-in for Unity's CapsuleCollider (engine stub): radius and height along direction (0 x, 1 y, 2 z) turned by the object's rotation; collides as its box.
using System;

namespace UnityEngine
{
    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;

        // The segment between the two cap centres, and the world radius.
        internal void GetSegment(out Vector3 a, out Vector3 b, out float r)
        {
            Vector3 s = Abs(transform.lossyScale);
            Vector3 axis;
            float axisScale, sideScale;
            if (direction == 0) { axis = new Vector3(1f, 0f, 0f); axisScale = s.x; sideScale = Math.Max(s.y, s.z); }
            else if (direction == 2) { axis = new Vector3(0f, 0f, 1f); axisScale = s.z; sideScale = Math.Max(s.x, s.y); }
            else { axis = new Vector3(0f, 1f, 0f); axisScale = s.y; sideScale = Math.Max(s.x, s.z); }
            r = radius * sideScale;
            float half = Math.Max(0f, height * axisScale * 0.5f - r);
            Quaternion rot = transform.rotation;
            Vector3 c = transform.position + rot * Mul(center, transform.lossyScale);
            Vector3 d = rot * axis * half;
            a = c + d;
            b = c - d;
        }

        /// <summary>
        /// In this stub this axis-aligned box around the capsule is what contacts use, unlike
        /// Unity, whose physics tests the rounded capsule itself; only DistanceTo below follows the
        /// capsule's shape.
        /// </summary>
        internal override void GetBox(out Vector3 min, out Vector3 max)
        {
            GetSegment(out Vector3 a, out Vector3 b, out float r);
            min = new Vector3(Math.Min(a.x, b.x) - r, Math.Min(a.y, b.y) - r, Math.Min(a.z, b.z) - r);
            max = new Vector3(Math.Max(a.x, b.x) + r, Math.Max(a.y, b.y) + r, Math.Max(a.z, b.z) + r);
        }

        internal override float DistanceTo(Vector3 p)
        {
            GetSegment(out Vector3 a, out Vector3 b, out float r);
            Vector3 ab = b - a;
            float len2 = ab.x * ab.x + ab.y * ab.y + ab.z * ab.z;
            float t = 0f;
            if (len2 > 0f)
            {
                Vector3 ap = p - a;
                t = Math.Clamp((ap.x * ab.x + ap.y * ab.y + ap.z * ab.z) / len2, 0f, 1f);
            }
            Vector3 closest = a + ab * t;
            return Math.Max(0f, (p - closest).magnitude - r);
        }
    }
}
