// Stand-in for Unity's MeshCollider (engine stub): no mesh here; a box of size at center (non-Unity members the scene sets), like BoxCollider.
namespace UnityEngine
{
    public class MeshCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);

        internal override void GetBox(out Vector3 min, out Vector3 max)
        {
            BoxFrom(center, size, out min, out max);
        }
    }
}
