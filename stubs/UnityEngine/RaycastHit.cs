// Stand-in for UnityEngine's RaycastHit (the real engine is not here): result of a physics raycast.
namespace UnityEngine
{
    public partial struct RaycastHit
    {
        internal Collider m_Collider;
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Collider collider => m_Collider;
        public Transform transform { get { if (m_Collider == null) return null; return m_Collider.transform; } }
    }
}
