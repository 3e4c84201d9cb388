// Stand-in for Unity's Rigidbody (engine stub): velocity and gravity integrated by Physics.Simulate; mass 1; position/rotation are the transform's.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        const float Mass = 1f;

        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;

        Vector3 pendingAcceleration;
        bool hasMoveTarget;
        Vector3 moveTarget;
        bool hasRotateTarget;
        Quaternion rotateTarget;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        // Taken at the next physics step.
        public void MovePosition(Vector3 target)
        {
            moveTarget = target;
            hasMoveTarget = true;
        }

        public void MoveRotation(Quaternion target)
        {
            rotateTarget = target;
            hasRotateTarget = true;
        }

        // No effect on a kinematic body. Impulse and VelocityChange change velocity at once;
        // Force and Acceleration act over the next physics step.
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Impulse: velocity = velocity + force / Mass; break;
                case ForceMode.VelocityChange: velocity = velocity + force; break;
                case ForceMode.Acceleration: pendingAcceleration = pendingAcceleration + force; break;
                default: pendingAcceleration = pendingAcceleration + force / Mass; break;
            }
        }

        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
        {
            AddForce(new Vector3(x, y, z), mode);
        }

        // A force of the given size pointing away from the explosion point (lowered by upwardsModifier);
        // nothing when a radius above 0 is given and the body is farther than it. No falloff.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            Vector3 away = position - explosionPosition;
            if (explosionRadius > 0f && away.magnitude > explosionRadius) return;
            away = position - (explosionPosition - new Vector3(0f, upwardsModifier, 0f));
            float length = away.magnitude;
            Vector3 dir = length > 1e-6f ? away / length : new Vector3(0f, 1f, 0f);
            AddForce(dir * explosionForce, mode);
        }

        internal void Step(float dt, Vector3 gravity)
        {
            if (!isKinematic)
            {
                Vector3 v = velocity;
                if (useGravity) v = v + gravity * dt;
                v = v + pendingAcceleration * dt;
                velocity = v;
                transform.position = transform.position + v * dt;
            }
            pendingAcceleration = new Vector3(0f, 0f, 0f);
            if (hasMoveTarget)
            {
                hasMoveTarget = false;
                transform.position = moveTarget;
            }
            if (hasRotateTarget)
            {
                hasRotateTarget = false;
                transform.rotation = rotateTarget;
            }
        }
    }
}
