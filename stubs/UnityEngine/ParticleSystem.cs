// Stand-in for UnityEngine's ParticleSystem (the real engine is not here): no particles are simulated;
// it keeps the play state, the start settings and the count of emitted particles (until Clear).
namespace UnityEngine
{
    public partial class ParticleSystem : Component
    {
        bool m_Playing, m_Paused;
        int m_Count;
        internal Color m_StartColor = Color.white;
        internal float m_StartSize = 1f, m_StartLifetime = 5f, m_StartSpeed = 5f, m_Duration = 5f;
        internal bool m_Loop = true;

        public bool isPlaying => m_Playing && !m_Paused;
        public bool isStopped => !m_Playing;
        public bool isPaused => m_Paused;
        public int particleCount => m_Count;

        public void Play() => Play(true);
        public void Play(bool withChildren) { m_Playing = true; m_Paused = false; if (withChildren) foreach (var c in Children()) c.Play(false); }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { m_Playing = false; m_Paused = false; if (withChildren) foreach (var c in Children()) c.Stop(false); }
        public void Pause() { if (m_Playing) m_Paused = true; }
        public void Clear() => Clear(true);
        public void Clear(bool withChildren) { m_Count = 0; if (withChildren) foreach (var c in Children()) c.Clear(false); }
        public void Emit(int count) { if (count > 0) m_Count += count; }
        public bool IsAlive() => m_Playing || m_Count > 0;

        System.Collections.Generic.IEnumerable<ParticleSystem> Children()
        {
            foreach (var ps in GetComponentsInChildren<ParticleSystem>())
                if (ps != this) yield return ps;
        }

        // legacy (obsolete in Unity) start settings, same values as main.*
        public Color startColor { get => m_StartColor; set => m_StartColor = value; }
        public float startSize { get => m_StartSize; set => m_StartSize = value; }
        public float startLifetime { get => m_StartLifetime; set => m_StartLifetime = value; }
        public float startSpeed { get => m_StartSpeed; set => m_StartSpeed = value; }
        public bool loop { get => m_Loop; set => m_Loop = value; }
        public float duration => m_Duration;

        public MainModule main => new MainModule(this);

        /// <summary>The main module: a view onto the system, as in Unity.</summary>
        public partial struct MainModule
        {
            readonly ParticleSystem m_PS;
            internal MainModule(ParticleSystem ps) { m_PS = ps; }
            public MinMaxGradient startColor { get => m_PS.m_StartColor; set => m_PS.m_StartColor = value.color; }
            public MinMaxCurve startSize { get => m_PS.m_StartSize; set => m_PS.m_StartSize = value.constant; }
            public MinMaxCurve startLifetime { get => m_PS.m_StartLifetime; set => m_PS.m_StartLifetime = value.constant; }
            public MinMaxCurve startSpeed { get => m_PS.m_StartSpeed; set => m_PS.m_StartSpeed = value.constant; }
            public bool loop { get => m_PS.m_Loop; set => m_PS.m_Loop = value; }
            public float duration { get => m_PS.m_Duration; set => m_PS.m_Duration = value; }
        }

        /// <summary>Constant-colour form only.</summary>
        public partial struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
            public static implicit operator MinMaxGradient(Color c) => new MinMaxGradient(c);
        }
        /// <summary>Constant form only.</summary>
        public partial struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float f) => new MinMaxCurve(f);
        }
    }
}
