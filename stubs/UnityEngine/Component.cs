// Stand-in for UnityEngine's Component (the real engine is not here): something attached to a
// GameObject; name, transform and the GetComponent family forward to its GameObject.
namespace UnityEngine
{
    public partial class Component : Object
    {
        internal GameObject m_GameObject;
        // lifecycle state kept by the engine loop (see Engine.Loop.cs)
        internal MessageSet m_Messages;
        internal bool m_Awoken, m_Started, m_EnableCalled, m_PendingAwake, m_Registered;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject?.m_Transform; } }

        internal override string GetNameInternal() { return m_GameObject != null ? m_GameObject.m_Name : m_Name; }
        internal override void SetNameInternal(string value)
        {
            if (m_GameObject != null) m_GameObject.m_Name = value ?? ""; else m_Name = value ?? "";
        }

        // enabled for the engine's purposes: Behaviours have a switch, other components are always on
        internal virtual bool IsEnabledInternal { get { return true; } }
        internal bool IsActiveAndEnabledInternal
        {
            get { return !m_Destroyed && m_GameObject.m_ActiveInHierarchy && !m_GameObject.m_IsAsset && IsEnabledInternal; }
        }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
    }
}
