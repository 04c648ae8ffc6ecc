// Stand-in for UnityEngine.Rigidbody and FixedJoint (engine): no dynamics; position and rotation are the transform's, velocity is a kept value that forces change.
using System;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public enum RigidbodyInterpolation { None = 0, Interpolate = 1, Extrapolate = 2 }
    public enum CollisionDetectionMode { Discrete = 0, Continuous = 1, ContinuousDynamic = 2, ContinuousSpeculative = 3 }

    public class Rigidbody : Component
    {
        private Vector3 m_Velocity;
        private bool m_Sleeping;

        public Vector3 velocity { get => m_Velocity; set => m_Velocity = Constrain(value); }
        public Vector3 linearVelocity { get => velocity; set => velocity = value; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public bool detectCollisions { get; set; } = true;
        public RigidbodyConstraints constraints { get; set; }
        public RigidbodyInterpolation interpolation { get; set; }
        public CollisionDetectionMode collisionDetectionMode { get; set; }

        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

        /// <summary>
        /// The transform moves at once. Unity applies MovePosition and MoveRotation during the next
        /// physics step.
        /// </summary>
        public void MovePosition(Vector3 position) => transform.position = position;
        public void MoveRotation(Quaternion rot) => transform.rotation = rot;
        public void Sleep() => m_Sleeping = true;
        public void WakeUp() => m_Sleeping = false;
        public bool IsSleeping() => m_Sleeping;

        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            m_Sleeping = false;
            velocity += VelocityDelta(force, mode);
        }

        public void AddTorque(Vector3 torque) => AddTorque(torque, ForceMode.Force);
        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            if (isKinematic) return;
            // Torque changes angular velocity by the same rule as force, dividing by mass. Unity
            // divides by the body's inertia tensor instead.
            angularVelocity += VelocityDelta(torque, mode);
        }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) =>
            AddExplosionForce(explosionForce, explosionPosition, explosionRadius, 0f, ForceMode.Force);
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier) =>
            AddExplosionForce(explosionForce, explosionPosition, explosionRadius, upwardsModifier, ForceMode.Force);
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            // The falloff is over the distance to the blast; the upwards modifier only lowers the point the push comes from.
            float dist = (position - explosionPosition).magnitude;
            if (explosionRadius > 0f && dist > explosionRadius) return;
            float falloff = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
            Vector3 d = position - (explosionPosition - Vector3.up * upwardsModifier);
            Vector3 dir = d.magnitude > 1e-5f ? d.normalized : Vector3.up;
            AddForce(dir * (explosionForce * falloff), mode);
        }

        private Vector3 VelocityDelta(Vector3 f, ForceMode mode)
        {
            float m = mass > 0f ? mass : 1f;
            switch (mode)
            {
                case ForceMode.Impulse: return f / m;
                case ForceMode.VelocityChange: return f;
                case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
                default: return f * (Time.fixedDeltaTime / m);
            }
        }

        private Vector3 Constrain(Vector3 v)
        {
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
            return v;
        }
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody { get; set; }
    }

    public class FixedJoint : Joint { }
}
