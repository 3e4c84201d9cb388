// Stand-in for Unity's SphereCollider (engine stub): a sphere at center, radius scaled by the largest scale axis; collides as its box.
using System;

namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal void GetSphere(out Vector3 c, out float r)
        {
            Vector3 s = Abs(transform.lossyScale);
            c = transform.position + Mul(center, transform.lossyScale);
            r = radius * Math.Max(s.x, Math.Max(s.y, s.z));
        }

        internal override void GetBox(out Vector3 min, out Vector3 max)
        {
            GetSphere(out Vector3 c, out float r);
            Vector3 h = new Vector3(r, r, r);
            min = c - h;
            max = c + h;
        }

        internal override float DistanceTo(Vector3 p)
        {
            GetSphere(out Vector3 c, out float r);
            return Math.Max(0f, (p - c).magnitude - r);
        }
    }
}
