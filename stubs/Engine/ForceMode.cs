// Stand-in for Unity's ForceMode (engine stub): how AddForce changes a Rigidbody's velocity.
namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
        VelocityChange = 2,
        Acceleration = 5
    }
}
