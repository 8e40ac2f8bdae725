// Stand-in for UnityEngine's legacy Animation, AnimationState, AnimationClip, WrapMode, QueueMode and
// PlayMode (the real engine is not here): no poses are sampled; each state's time runs on Time.time,
// so isPlaying/IsPlaying follow the clip lengths, wrap modes and queues as in Unity (one layer).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Loop = 2, ClampForever = 8 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public partial class AnimationClip : Object
    {
        public float length;
        public WrapMode wrapMode;
        /// <summary>Stand-in constructor (not a Unity API): a named clip of the given length in seconds.</summary>
        public AnimationClip(string name, float length) { this.name = name; this.length = length; }
    }

    public partial class AnimationState
    {
        internal bool m_Enabled;
        internal float m_StartTime;   // Time.time when time was m_TimeAtStart
        internal float m_TimeAtStart;
        internal AnimationClip clip;
        internal string name;
        float length => clip != null ? clip.length : 0f;

        internal bool Finite => clip == null || clip.wrapMode == WrapMode.Default;
        /// <summary>Time.time at which a Default state reaches its end (infinity for looping ones).</summary>
        internal float EndTime => Finite ? m_StartTime + Math.Max(0f, length - m_TimeAtStart) : float.PositiveInfinity;
        internal void Start(float at, float fromTime) { m_Enabled = true; m_StartTime = at; m_TimeAtStart = fromTime; }
        internal void StopState() { m_Enabled = false; m_TimeAtStart = 0f; m_StartTime = Time.time; }
    }

    public partial class Animation : Behaviour
    {
        readonly List<AnimationState> m_States = new List<AnimationState>();
        readonly List<AnimationState> m_Queue = new List<AnimationState>();

        AnimationState Find(string name) { foreach (var s in m_States) if (s.name == name) return s; return null; }

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null) return;
            var s = Find(newName);
            if (s == null) { s = new AnimationState { name = newName }; m_States.Add(s); }
            s.clip = clip;
        }
        public AnimationClip GetClip(string name) => Find(name)?.clip;

        /// <summary>Brings all states to Time.time: ends finished Default states and starts queued ones at the moment the others end.</summary>
        void Refresh()
        {
            float now = Time.time;
            while (m_Queue.Count > 0)
            {
                float startAt = float.NegativeInfinity;
                foreach (var s in m_States) if (s.m_Enabled) startAt = Math.Max(startAt, s.EndTime);
                if (startAt > now) break;
                if (float.IsNegativeInfinity(startAt)) startAt = now;
                var q = m_Queue[0];
                m_Queue.RemoveAt(0);
                foreach (var s in m_States) if (s.m_Enabled) s.StopState();
                q.Start(startAt, 0f);
            }
            foreach (var s in m_States)
                if (s.m_Enabled && s.Finite && s.EndTime <= now) s.StopState();
        }

        public bool isPlaying { get { Refresh(); foreach (var s in m_States) if (s.m_Enabled) return true; return false; } }
        public bool IsPlaying(string name) { Refresh(); var s = Find(name); return s != null && s.m_Enabled; }

        /// <summary>Stops the others; an already playing state is not rewound (as Unity).</summary>
        public bool Play(string animation)
        {
            Refresh();
            var st = Find(animation);
            if (st == null) { Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
            m_Queue.Clear();
            foreach (var s in m_States) if (s != st && s.m_Enabled) s.StopState();
            if (!st.m_Enabled) st.Start(Time.time, st.m_TimeAtStart);
            return true;
        }

        public void CrossFade(string animation) => Play(animation);

        public AnimationState CrossFadeQueued(string animation) => CrossFadeQueued(animation, 0.3f, QueueMode.CompleteOthers);
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) => CrossFadeQueued(animation, fadeLength, queue, PlayMode.StopSameLayer);
        /// <summary>PlayNow starts it at once from the beginning; CompleteOthers starts it when all playing states have ended.</summary>
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue, PlayMode mode)
        {
            Refresh();
            var st = Find(animation);
            if (st == null) { Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!"); return null; }
            if (queue == QueueMode.PlayNow)
            {
                foreach (var s in m_States) if (s != st && s.m_Enabled) s.StopState();
                st.Start(Time.time, 0f);
            }
            else { m_Queue.Add(st); Refresh(); }
            return st;
        }

        /// <summary>Stops and rewinds every state; queued ones are dropped.</summary>
        public void Stop() { m_Queue.Clear(); foreach (var s in m_States) s.StopState(); }
    }
}
