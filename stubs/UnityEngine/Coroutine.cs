// Stand-in for UnityEngine's coroutine types (the real engine is not here): Coroutine (the handle
// StartCoroutine returns, which can itself be yielded), YieldInstruction, WaitForSeconds (scaled time)
// and WaitForEndOfFrame. The engine loop steps coroutines after Update and at the end of the frame.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class YieldInstruction { }

    public partial class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public partial class WaitForEndOfFrame : YieldInstruction { }

    public partial class WaitForFixedUpdate : YieldInstruction { }

    public partial class Coroutine : YieldInstruction
    {
        internal enum Wait { Frame, Seconds, EndOfFrame, Fixed, Routine, Async }

        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Root;
        internal string m_MethodName;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal Wait m_Wait;
        internal int m_ReadyFrame, m_YieldFrame;
        internal double m_ReadyTime;
        internal Coroutine m_WaitRoutine;
        internal AsyncOperation m_WaitAsync;

        internal Coroutine() { }
    }
}
