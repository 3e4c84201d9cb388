// Stand-in for Unity's BoxCollider (engine stub): a box of size at center, scaled by the object's scale; rotation ignored.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);

        internal override void GetBox(out Vector3 min, out Vector3 max)
        {
            BoxFrom(center, size, out min, out max);
        }
    }
}
