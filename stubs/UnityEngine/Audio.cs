// Stand-in for UnityEngine's AudioSource and AudioClip (the real engine is not here): nothing is heard;
// Play prints "[sound] CLIPNAME" through Engine.Print, and isPlaying follows the clip length
// on Time.time (looping sources keep playing until Stop).
namespace UnityEngine
{
    public partial class AudioClip : Object
    {
        public float length;
        /// <summary>Stand-in constructor (not a Unity API): a named clip of the given length in seconds.</summary>
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public partial class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        bool m_Playing;
        float m_Start;

        public bool isPlaying
        {
            get
            {
                if (!m_Playing || clip == null) return false;
                if (loop) return true;
                float p = System.Math.Abs(pitch);
                return p > 0f && (Time.time - m_Start) * p < clip.length;
            }
        }

        public void Play()
        {
            if (clip == null) return;
            m_Playing = true; m_Start = Time.time;
            Engine.Print("[sound] " + clip.name);
        }
        public void Stop() { m_Playing = false; }
    }
}
