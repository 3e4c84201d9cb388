// Stand-in for Unity's ClothSphereColliderPair (engine stub): one or two sphere colliders kept together; no cloth runs here.
namespace UnityEngine
{
    public struct ClothSphereColliderPair
    {
        public SphereCollider first;
        public SphereCollider second;

        public ClothSphereColliderPair(SphereCollider a)
        {
            first = a;
            second = null;
        }

        public ClothSphereColliderPair(SphereCollider a, SphereCollider b)
        {
            first = a;
            second = b;
        }
    }
}
