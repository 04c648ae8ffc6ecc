// Stand-in for UnityEngine.Animation, AnimationState and AnimationClip (engine): no poses are sampled; each named state keeps enabled, weight, speed and a time that runs with the clock while it plays.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

    /// <summary>An animation asset; a blank clip lasts one second (length can be set, as an imported clip would have it).</summary>
    public class AnimationClip : Object
    {
        public AnimationClip() { }

        public float length { get; set; } = 1f;
        public float frameRate { get; set; } = 60f;
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; }
    }

    /// <summary>One named state of an Animation component. Serializable so Instantiate copies it with its component.</summary>
    [Serializable]
    public class AnimationState
    {
        internal Animation m_Owner;
        internal string m_Name;
        internal AnimationClip m_Clip;
        private bool m_Enabled;
        private float m_Time, m_Stamp;

        public AnimationState() { }

        public string name { get => m_Name; set => m_Name = value; }
        public AnimationClip clip => m_Clip;
        public float length => m_Clip != null && m_Clip.length > 0f ? m_Clip.length : 1f;
        public float speed { get; set; } = 1f;
        public float weight { get; set; }
        public int layer { get; set; }
        public WrapMode wrapMode { get; set; }
        public bool enabled
        {
            get { Advance(); return m_Enabled; }
            set { Advance(); m_Enabled = value; }
        }
        public float time
        {
            get { Advance(); return m_Time; }
            set { Advance(); m_Time = value; }
        }
        public float normalizedTime
        {
            get => time / length;
            set => time = value * length;
        }

        private WrapMode Wrap => wrapMode != WrapMode.Default ? wrapMode : m_Owner != null && m_Owner.wrapMode != WrapMode.Default ? m_Owner.wrapMode : m_Clip != null ? m_Clip.wrapMode : WrapMode.Default;

        /// <summary>Runs time up to the clock while enabled on an active component; a state that plays once stops at its end.</summary>
        internal void Advance()
        {
            float now = Time.time;
            if (m_Enabled && m_Owner != null && m_Owner.m_Running)
            {
                m_Time += (now - m_Stamp) * speed;
                var w = Wrap;
                if (w != WrapMode.Loop && w != WrapMode.PingPong && w != WrapMode.ClampForever && (speed >= 0f ? m_Time >= length : m_Time <= 0f))
                {
                    m_Enabled = false;
                    m_Time = 0f;
                    m_Owner.OnStateEnded();
                }
            }
            m_Stamp = now;
        }

        internal void Start(float w)
        {
            Advance();
            m_Enabled = true;
            m_Time = speed >= 0f ? 0f : length;
            weight = w;
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        internal List<AnimationState> m_States = new List<AnimationState>();
        internal bool m_Running;     // between OnEnable and OnDisable
        private List<string> m_Queue = new List<string>();

        public Animation() { }

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool animatePhysics { get; set; }

        /// <summary>The state of that name; with no imported clip list here, a state is made on first use.</summary>
        public AnimationState this[string name]
        {
            // An unknown name makes and keeps a new state here, unlike Unity, which gives null for
            // a state it does not hold.
            get
            {
                foreach (var s in m_States) if (s.m_Name == name) return s;
                AnimationClip c = clip != null && clip.name == name ? clip : null;
                return AddState(c, name);
            }
        }

        private AnimationState AddState(AnimationClip c, string name)
        {
            var s = new AnimationState { m_Owner = this, m_Name = name, m_Clip = c };
            s.Advance();
            m_States.Add(s);
            return s;
        }

        public int GetClipCount() => m_States.Count;
        public AnimationClip GetClip(string name)
        {
            foreach (var s in m_States) if (s.m_Name == name) return s.m_Clip;
            return null;
        }
        public void AddClip(AnimationClip clip, string newName)
        {
            foreach (var s in m_States) if (s.m_Name == newName) { s.m_Clip = clip; return; }
            AddState(clip, newName);
        }
        public void RemoveClip(string clipName) => m_States.RemoveAll(s => s.m_Name == clipName);

        public bool isPlaying
        {
            get { foreach (var s in m_States) if (s.enabled) return true; return false; }
        }
        public bool IsPlaying(string name)
        {
            foreach (var s in m_States) if (s.m_Name == name) return s.enabled;
            return false;
        }

        public bool Play() => Play(PlayMode.StopSameLayer);
        public bool Play(PlayMode mode) => clip != null && Play(clip.name, mode);
        public bool Play(string animation) => Play(animation, PlayMode.StopSameLayer);
        /// <summary>
        /// Returns true for any name, since the indexer makes a missing state; Unity returns false
        /// when no clip of that name can be played.
        /// </summary>
        public bool Play(string animation, PlayMode mode)
        {
            var state = this[animation];
            foreach (var s in m_States)
                if (s != state && (mode == PlayMode.StopAll || s.layer == state.layer)) StopState(s);
            m_Queue.Clear();
            state.Start(1f);
            return true;
        }

        /// <summary>
        /// The fade length is ignored and the other states on the layer stop at once, unlike Unity,
        /// which fades the weights over the given time.
        /// </summary>
        public void CrossFade(string animation) => Play(animation);
        public void CrossFade(string animation, float fadeLength) => Play(animation);
        public void CrossFade(string animation, float fadeLength, PlayMode mode) => Play(animation, mode);

        /// <summary>Fades the state toward targetWeight (taken at once) without stopping the others.</summary>
        public void Blend(string animation) => Blend(animation, 1f, 0.3f);
        public void Blend(string animation, float targetWeight) => Blend(animation, targetWeight, 0.3f);
        public void Blend(string animation, float targetWeight, float fadeLength)
        {
            var state = this[animation];
            if (!state.enabled) state.Start(targetWeight);
            else state.weight = targetWeight;
        }

        /// <summary>Plays at once when nothing plays, else once the playing states have ended.</summary>
        public AnimationState PlayQueued(string animation) => PlayQueued(animation, QueueMode.CompleteOthers, PlayMode.StopSameLayer);
        public AnimationState PlayQueued(string animation, QueueMode queue) => PlayQueued(animation, queue, PlayMode.StopSameLayer);
        public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode)
        {
            var state = this[animation];
            if (queue == QueueMode.PlayNow || !isPlaying) Play(animation, mode);
            else m_Queue.Add(animation);
            return state;
        }

        internal void OnStateEnded()
        {
            if (m_Queue.Count == 0) return;
            foreach (var s in m_States) if (s.enabled) return;
            var next = m_Queue[0];
            m_Queue.RemoveAt(0);
            this[next].Start(1f);
        }

        private static void StopState(AnimationState s)
        {
            s.enabled = false;
            s.time = 0f;
        }

        public void Stop()
        {
            m_Queue.Clear();
            foreach (var s in m_States) StopState(s);
        }
        public void Stop(string name)
        {
            foreach (var s in m_States) if (s.m_Name == name) StopState(s);
        }

        public void Rewind() { foreach (var s in m_States) s.time = 0f; }
        public void Rewind(string name) { foreach (var s in m_States) if (s.m_Name == name) s.time = 0f; }
        /// <summary>
        /// Does nothing here, unlike Unity, which applies the pose of the current states to the
        /// object.
        /// </summary>
        public void Sample() { }

        public IEnumerator GetEnumerator() => m_States.ToArray().GetEnumerator();

        // The engine plays the default clip when the component becomes active.
        private void OnEnable()
        {
            foreach (var s in m_States) s.Advance();
            m_Running = true;
            if (playAutomatically && clip != null && !isPlaying) Play();
        }

        private void OnDisable()
        {
            foreach (var s in m_States) s.Advance();
            m_Running = false;
        }
    }
}
