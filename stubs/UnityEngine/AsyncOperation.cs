// Stand-in for UnityEngine's AsyncOperation (the real engine is not here): a scene loading in the
// background; progress stops at 0.9 until allowSceneActivation is true, then the scene is switched in
// at the end of a frame and isDone becomes true.
namespace UnityEngine
{
    public partial class AsyncOperation : YieldInstruction
    {
        internal string m_Scene;
        internal bool m_IsDone;
        internal float m_Progress;

        public bool isDone { get { return m_IsDone; } }
        public float progress { get { return m_Progress; } }
        public bool allowSceneActivation { get; set; } = true;
    }
}
