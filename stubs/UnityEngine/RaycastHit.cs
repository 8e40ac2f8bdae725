// Stand-in for UnityEngine's RaycastHit (the real engine is not here): result of a physics raycast.
namespace UnityEngine
{
    public partial struct RaycastHit
    {
        internal Collider m_Collider;
        internal int m_TriangleIndex;
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        /// <summary>Barycentric coordinate of the hit on a MeshCollider triangle.</summary>
        public Vector3 barycentricCoordinate { get; set; }
        /// <summary>Index of the hit triangle (MeshCollider only; -1 otherwise).</summary>
        public int triangleIndex => m_TriangleIndex;
        public Collider collider => m_Collider;
        public Transform transform { get { if ((Object)m_Collider == (Object)null) return null; return m_Collider.transform; } }
        public Rigidbody rigidbody { get { if ((Object)m_Collider == (Object)null) return null; return m_Collider.attachedRigidbody; } }
    }
}
