// Stand-in for UnityEngine's coroutine types (the real engine is not here): Coroutine (the handle
// StartCoroutine returns), YieldInstruction, WaitForSeconds and WaitForEndOfFrame. The engine loop
// steps coroutines after Update and at the end of the frame.
using System.Collections;

namespace UnityEngine
{
    public partial class YieldInstruction { }

    public partial class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public partial class WaitForEndOfFrame : YieldInstruction { }

    public partial class Coroutine : YieldInstruction
    {
        internal enum Wait { Frame, Seconds, EndOfFrame }

        internal MonoBehaviour m_Owner;
        internal string m_MethodName;
        internal IEnumerator m_Routine;
        internal bool m_Done;
        internal Wait m_Wait;
        internal int m_ReadyFrame, m_YieldFrame;
        internal double m_ReadyTime;

        internal Coroutine() { }
    }
}
