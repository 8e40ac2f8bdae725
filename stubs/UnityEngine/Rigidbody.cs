// Stand-in for UnityEngine's Rigidbody (the real engine is not here): velocity/force integration done
// in Physics.Simulate (gravity, AddForce by ForceMode, drag, constraints); no collisions.
using System;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    public partial class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool useGravity = true;
        public bool isKinematic;
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public bool detectCollisions = true;
        public RigidbodyConstraints constraints;
        Vector3 m_Acc, m_Impulse;     // accumulated this step (acceleration, velocity change)
        Vector3 m_AngAcc, m_AngImpulse;
        bool m_HasMove; Vector3 m_MoveTo;
        bool m_HasRot; Quaternion m_RotTo;
        bool m_Sleeping;

        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            m_Sleeping = false;
            switch (mode)
            {
                case ForceMode.Force: m_Acc += force / mass; break;
                case ForceMode.Acceleration: m_Acc += force; break;
                case ForceMode.Impulse: m_Impulse += force / mass; break;
                case ForceMode.VelocityChange: m_Impulse += force; break;
            }
        }
        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddForce(new Vector3(x, y, z), mode);
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            m_Sleeping = false;
            if (mode == ForceMode.Force) m_AngAcc += torque / mass;
            else if (mode == ForceMode.Acceleration) m_AngAcc += torque;
            else if (mode == ForceMode.Impulse) m_AngImpulse += torque / mass;
            else m_AngImpulse += torque;
        }
        /// <summary>Moves the body to position at the next physics step.</summary>
        public void MovePosition(Vector3 position) { m_HasMove = true; m_MoveTo = position; }
        public void MoveRotation(Quaternion rot) { m_HasRot = true; m_RotTo = rot; }
        public void Sleep() { m_Sleeping = true; velocity = Vector3.zero; angularVelocity = Vector3.zero; }
        public void WakeUp() { m_Sleeping = false; }
        public bool IsSleeping() => m_Sleeping;

        internal void Step(float dt)
        {
            if (m_HasMove) { transform.position = m_MoveTo; m_HasMove = false; }
            if (m_HasRot) { transform.rotation = m_RotTo; m_HasRot = false; }
            if (isKinematic || m_Sleeping) { ClearForces(); return; }
            Vector3 v = velocity + m_Impulse + m_Acc * dt;
            if (useGravity) v += Physics.gravity * dt;
            v *= Mathf.Clamp01(1f - drag * dt);
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
            velocity = v;
            Vector3 w = angularVelocity + m_AngImpulse + m_AngAcc * dt;
            w *= Mathf.Clamp01(1f - angularDrag * dt);
            if ((constraints & RigidbodyConstraints.FreezeRotationX) != 0) w.x = 0f;
            if ((constraints & RigidbodyConstraints.FreezeRotationY) != 0) w.y = 0f;
            if ((constraints & RigidbodyConstraints.FreezeRotationZ) != 0) w.z = 0f;
            angularVelocity = w;
            ClearForces();
            if (v.sqrMagnitude > 0f) transform.position = transform.position + v * dt;
            float wm = w.magnitude;
            if (wm > 0f) transform.rotation = Quaternion.AngleAxis(wm * dt * Mathf.Rad2Deg, w / wm) * transform.rotation;
        }
        void ClearForces() { m_Acc = m_Impulse = m_AngAcc = m_AngImpulse = Vector3.zero; }
    }
}
