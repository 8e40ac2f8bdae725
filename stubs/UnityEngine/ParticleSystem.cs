// Stand-in for UnityEngine's ParticleSystem (the real engine is not here): no particles are simulated;
// it keeps the play state, the start color and the count of emitted particles.
namespace UnityEngine
{
    public partial class ParticleSystem : Component
    {
        bool m_Playing;
        int m_Count;
        internal Color m_StartColor = Color.white;

        public bool isPlaying => m_Playing;
        public int particleCount => m_Count;

        public void Play() => Play(true);
        public void Play(bool withChildren) { m_Playing = true; if (withChildren) foreach (var c in Children()) c.Play(false); }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { m_Playing = false; if (withChildren) foreach (var c in Children()) c.Stop(false); }
        public void Emit(int count) { if (count > 0) m_Count += count; }

        System.Collections.Generic.IEnumerable<ParticleSystem> Children()
        {
            foreach (var ps in GetComponentsInChildren<ParticleSystem>())
                if (ps != this) yield return ps;
        }

        // legacy (obsolete in Unity) start setting
        public Color startColor { get => m_StartColor; set => m_StartColor = value; }
    }
}
