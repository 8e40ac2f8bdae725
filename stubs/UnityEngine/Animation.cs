// Stand-in for UnityEngine's legacy Animation, AnimationState, AnimationClip, WrapMode, QueueMode and
// PlayMode (the real engine is not here): no poses are sampled; each state's time runs on Time.time,
// so isPlaying/IsPlaying/time follow the clip lengths, wrap modes and queues as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum AnimationBlendMode { Blend = 0, Additive = 1 }

    public partial class AnimationClip : Object
    {
        public float length;
        public float frameRate = 60f;
        public WrapMode wrapMode;
        public bool legacy = true;
        public AnimationClip() { }
        /// <summary>Stand-in constructor (not a Unity API): a named clip of the given length in seconds.</summary>
        public AnimationClip(string name, float length) { this.name = name; this.length = length; }
    }

    public partial class AnimationState
    {
        internal Animation m_Owner;
        internal bool m_Enabled;
        internal float m_StartTime;   // Time.time when time was m_TimeAtStart
        internal float m_TimeAtStart;
        public AnimationClip clip { get; internal set; }
        public string name { get; set; }
        public float speed = 1f;
        public float weight = 1f;
        public int layer;
        public AnimationBlendMode blendMode;
        WrapMode m_Wrap;
        public WrapMode wrapMode { get => m_Wrap; set => m_Wrap = value; }
        public float length => (Object)clip != (Object)null ? clip.length : 0f;

        internal WrapMode EffectiveWrap => m_Wrap != WrapMode.Default ? m_Wrap
            : ((Object)clip != (Object)null && clip.wrapMode != WrapMode.Default ? clip.wrapMode
            : ((Object)m_Owner != (Object)null ? m_Owner.wrapMode : WrapMode.Default));
        internal bool Finite { get { var w = EffectiveWrap; return w == WrapMode.Default || w == WrapMode.Once; } }
        /// <summary>Time.time at which a Once/Default state reaches its end (infinity for looping ones).</summary>
        internal float EndTime
        {
            get
            {
                if (!Finite) return float.PositiveInfinity;
                if (speed <= 0f) return speed < 0f ? m_StartTime + m_TimeAtStart / -speed : float.PositiveInfinity;
                return m_StartTime + Math.Max(0f, length - m_TimeAtStart) / speed;
            }
        }
        internal float RawTime(float now) => m_TimeAtStart + (now - m_StartTime) * speed;
        internal void Start(float at, float fromTime) { m_Enabled = true; m_StartTime = at; m_TimeAtStart = fromTime; }
        internal void StopState() { m_Enabled = false; m_TimeAtStart = 0f; m_StartTime = Time.time; }

        public bool enabled
        {
            get { m_Owner?.Refresh(); return m_Enabled; }
            set { m_Owner?.Refresh(); if (value && !m_Enabled) Start(Time.time, m_TimeAtStart); else if (!value && m_Enabled) { m_TimeAtStart = time; m_Enabled = false; } }
        }
        /// <summary>Current time in seconds (runs with Time.time while the state is enabled).</summary>
        public float time
        {
            get { m_Owner?.Refresh(); return m_Enabled ? RawTime(Time.time) : m_TimeAtStart; }
            set { m_Owner?.Refresh(); m_TimeAtStart = value; m_StartTime = Time.time; }
        }
        public float normalizedTime
        {
            get { float l = length; return l > 0f ? time / l : 0f; }
            set => time = value * length;
        }
    }

    public partial class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> m_States = new List<AnimationState>();
        readonly List<(AnimationState state, PlayMode mode)> m_Queue = new List<(AnimationState, PlayMode)>();
        public AnimationClip clip;
        public bool playAutomatically = true;
        public bool animatePhysics;
        public WrapMode wrapMode = WrapMode.Default;

        // engine message: the default clip starts when the component becomes enabled (playAutomatically)
        void OnEnable() { if (playAutomatically && (Object)clip != (Object)null) Play(); }

        public AnimationState this[string name]
        {
            get { foreach (var s in m_States) if (s.name == name) return s; return null; }
        }
        public IEnumerator GetEnumerator() => m_States.GetEnumerator();
        public int GetClipCount() => m_States.Count;

        public void AddClip(AnimationClip clip, string newName)
        {
            if ((Object)clip == (Object)null) return;
            var s = this[newName];
            if (s == null) { s = new AnimationState { m_Owner = this, name = newName }; m_States.Add(s); }
            s.clip = clip;
        }
        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame) => AddClip(clip, newName);
        public void RemoveClip(string clipName) { var s = this[clipName]; if (s != null) m_States.Remove(s); }
        public void RemoveClip(AnimationClip clip) { m_States.RemoveAll(s => s.clip == clip); }
        public AnimationClip GetClip(string name) => this[name]?.clip;

        AnimationState DefaultState()
        {
            if ((Object)clip == (Object)null) return null;
            foreach (var s in m_States) if (s.clip == clip) return s;
            AddClip(clip, clip.name);
            return this[clip.name];
        }

        /// <summary>Brings all states to Time.time: ends finished Once states and starts queued ones at the moment the others end.</summary>
        internal void Refresh()
        {
            float now = Time.time;
            while (m_Queue.Count > 0)
            {
                float startAt = float.NegativeInfinity;
                foreach (var s in m_States) if (s.m_Enabled) startAt = Math.Max(startAt, s.EndTime);
                if (startAt > now) break;
                if (float.IsNegativeInfinity(startAt)) startAt = now;
                var (q, mode) = m_Queue[0];
                m_Queue.RemoveAt(0);
                foreach (var s in m_States) if (s.m_Enabled && (mode == PlayMode.StopAll || s.layer == q.layer)) s.StopState();
                q.Start(startAt, q.speed < 0f ? q.length : 0f);
            }
            foreach (var s in m_States)
                if (s.m_Enabled && s.Finite && s.EndTime <= now) s.StopState();
        }

        public bool isPlaying { get { Refresh(); foreach (var s in m_States) if (s.m_Enabled) return true; return false; } }
        public bool IsPlaying(string name) { Refresh(); var s = this[name]; return s != null && s.m_Enabled; }

        public bool Play() => Play(PlayMode.StopSameLayer);
        public bool Play(PlayMode mode) { var s = DefaultState(); return s != null && Play(s.name, mode); }
        public bool Play(string animation) => Play(animation, PlayMode.StopSameLayer);
        /// <summary>Stops the others (by mode); an already playing state is not rewound (as Unity).</summary>
        public bool Play(string animation, PlayMode mode)
        {
            Refresh();
            var st = this[animation];
            if (st == null) { Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
            m_Queue.Clear();
            foreach (var s in m_States) if (s != st && s.m_Enabled && (mode == PlayMode.StopAll || s.layer == st.layer)) s.StopState();
            if (!st.m_Enabled) st.Start(Time.time, st.m_TimeAtStart);
            return true;
        }

        public void CrossFade(string animation) => CrossFade(animation, 0.3f, PlayMode.StopSameLayer);
        public void CrossFade(string animation, float fadeLength) => CrossFade(animation, fadeLength, PlayMode.StopSameLayer);
        public void CrossFade(string animation, float fadeLength, PlayMode mode) => Play(animation, mode);

        public AnimationState PlayQueued(string animation) => PlayQueued(animation, QueueMode.CompleteOthers, PlayMode.StopSameLayer);
        public AnimationState PlayQueued(string animation, QueueMode queue) => PlayQueued(animation, queue, PlayMode.StopSameLayer);
        /// <summary>PlayNow starts it at once from the beginning; CompleteOthers starts it when all playing states have ended.</summary>
        public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode)
        {
            Refresh();
            var st = this[animation];
            if (st == null) { Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!"); return null; }
            if (queue == QueueMode.PlayNow)
            {
                foreach (var s in m_States) if (s != st && s.m_Enabled && (mode == PlayMode.StopAll || s.layer == st.layer)) s.StopState();
                st.Start(Time.time, 0f);
            }
            else { m_Queue.Add((st, mode)); Refresh(); }
            return st;
        }
        public AnimationState CrossFadeQueued(string animation) => PlayQueued(animation);
        public AnimationState CrossFadeQueued(string animation, float fadeLength) => PlayQueued(animation);
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) => PlayQueued(animation, queue);
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue, PlayMode mode) => PlayQueued(animation, queue, mode);

        /// <summary>Stops and rewinds every state; queued ones are dropped.</summary>
        public void Stop() { m_Queue.Clear(); foreach (var s in m_States) s.StopState(); }
        public void Stop(string name) { Refresh(); m_Queue.RemoveAll(q => q.state.name == name); this[name]?.StopState(); }
        public void Rewind() { foreach (var s in m_States) s.time = 0f; }
        public void Rewind(string name) { var s = this[name]; if (s != null) s.time = 0f; }
        public void Sample() { }
    }
}
