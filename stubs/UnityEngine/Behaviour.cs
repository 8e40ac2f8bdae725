// Stand-in for UnityEngine's Behaviour (the real engine is not here): a component that can be switched
// on and off; switching sends OnEnable/OnDisable and stops/starts its updates.
namespace UnityEngine
{
    public partial class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                Engine.OnEnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled { get { return IsActiveAndEnabledInternal; } }

        internal override bool IsEnabledInternal { get { return m_Enabled; } }
    }
}
