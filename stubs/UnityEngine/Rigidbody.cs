// Stand-in for UnityEngine's Rigidbody (the real engine is not here): velocity/force integration done
// in Physics.Simulate (gravity, AddForce, position constraints); no collisions.
using System;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8
    }

    public partial class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public bool isKinematic;
        public RigidbodyConstraints constraints;
        Vector3 m_Acc;     // accumulated this step (acceleration; the mass is 1)

        public void AddForce(Vector3 force) { m_Acc += force; }

        internal void Step(float dt)
        {
            if (isKinematic) { ClearForces(); return; }
            Vector3 v = velocity + m_Acc * dt;
            if (useGravity) v += Physics.gravity * dt;
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
            velocity = v;
            ClearForces();
            if (v.sqrMagnitude > 0f) transform.position = transform.position + v * dt;
        }
        void ClearForces() { m_Acc = Vector3.zero; }
    }
}
