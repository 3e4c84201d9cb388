// Stand-in for Unity's MeshCollider (engine stub): no mesh here; a box of size at center, like BoxCollider, and any further boxes of the same mesh in parts (non-Unity members the scene sets).
using System.Collections.Generic;

namespace UnityEngine
{
    public class MeshCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);
        public List<(Vector3 center, Vector3 size)> parts { get; } = new List<(Vector3 center, Vector3 size)>();

        internal override int BoxCount => 1 + parts.Count;

        internal override void GetBox(out Vector3 min, out Vector3 max)
        {
            BoxFrom(center, size, out min, out max);
        }

        internal override void GetBox(int part, out Vector3 min, out Vector3 max)
        {
            if (part == 0) GetBox(out min, out max);
            else BoxFrom(parts[part - 1].center, parts[part - 1].size, out min, out max);
        }
    }
}
