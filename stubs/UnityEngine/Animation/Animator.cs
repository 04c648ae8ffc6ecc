// Stand-in for UnityEngine.Animator, AnimatorStateInfo, AnimatorClipInfo, RuntimeAnimatorController and StateMachineBehaviour (engine): no poses are computed; parameters, the current state per layer and its time are kept so callers and tests can read them back.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }
    public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, CullCompletely = 2 }
    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

    /// <summary>A controller asset; here it only lists its clips (state lengths are read from clips of the same name) and the state scripts its states carry.</summary>
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
        /// <summary>Host/tests: the StateMachineBehaviours on the controller's states, as the asset holds them.</summary>
        public StateMachineBehaviour[] behaviours { get; set; } = new StateMachineBehaviour[0];
    }

    [Serializable]
    public class AnimatorControllerParameter
    {
        public string name = "";
        public AnimatorControllerParameterType type;
        public float defaultFloat;
        public int defaultInt;
        public bool defaultBool;
        public int nameHash => Animator.StringToHash(name);
    }

    /// <summary>A script the engine runs on state changes of a controller; no controller runs here, so nothing calls these.</summary>
    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public struct AnimatorStateInfo
    {
        internal int m_ShortHash, m_FullHash, m_TagHash;
        internal float m_NormalizedTime, m_Length;
        internal bool m_Loop;

        public bool IsName(string name) { int h = Animator.StringToHash(name); return h == m_ShortHash || h == m_FullHash; }
        public bool IsTag(string tag) => Animator.StringToHash(tag) == m_TagHash;
        public int shortNameHash => m_ShortHash;
        public int fullPathHash => m_FullHash;
        public int tagHash => m_TagHash;
        public float normalizedTime => m_NormalizedTime;
        public float length => m_Length;
        /// <summary>
        /// Always 1 here, unlike Unity, which reports the playback speed of the state.
        /// </summary>
        public float speed => 1f;
        public bool loop => m_Loop;
    }

    public struct AnimatorClipInfo
    {
        internal AnimationClip m_Clip;
        internal float m_Weight;
        public AnimationClip clip => m_Clip;
        public float weight => m_Weight;
    }

    /// <summary>Parameters keep their values; Play/CrossFade set the layer's current state, whose time runs with the clock while the animator is active (a state lasts one second unless the controller holds a clip of that name).</summary>
    public class Animator : Behaviour
    {
        [Serializable]
        internal sealed class Param
        {
            public string name;
            public int hash;
            public AnimatorControllerParameterType type;
            public float f;
            public int i;
            public bool b;
        }

        [Serializable]
        internal sealed class Layer
        {
            public string stateName;     // null when only the hash is known
            public int stateHash;
            public float time;           // seconds spent in the state (already scaled by speed)
            public float weight;
        }

        internal List<Param> m_Params = new List<Param>();
        internal List<Layer> m_Layers = new List<Layer>();
        private float m_Stamp;
        private float m_Speed = 1f;
        private bool m_Playback;
        private bool m_Running;      // between OnEnable and OnDisable

        public Animator() { }

        public static int StringToHash(string name)
        {
            // FNV-1a over UTF-8: stable across runs, as the engine's hash is.
            uint h = 2166136261;
            foreach (byte c in Encoding.UTF8.GetBytes(name ?? "")) { h ^= c; h *= 16777619; }
            return (int)h;
        }

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        /// <summary>The first state script of type T on the controller's states (null without a controller).</summary>
        public T GetBehaviour<T>() where T : StateMachineBehaviour
        {
            if (runtimeAnimatorController == null) return null;
            foreach (var b in runtimeAnimatorController.behaviours) if (b is T t) return t;
            return null;
        }
        public AnimatorUpdateMode updateMode { get; set; }
        public AnimatorCullingMode cullingMode { get; set; }
        public bool applyRootMotion { get; set; }
        public bool keepAnimatorStateOnDisable { get; set; }
        public float speed
        {
            get => m_Speed;
            set { Advance(); m_Speed = value; }
        }
        public float playbackTime { get; set; }
        public int layerCount { get { EnsureLayer(0); return m_Layers.Count; } }

        /// <summary>The parameters set so far, each with its current value as its default.</summary>
        public AnimatorControllerParameter[] parameters
        {
            get
            {
                var result = new AnimatorControllerParameter[m_Params.Count];
                for (int k = 0; k < result.Length; k++)
                {
                    var p = m_Params[k];
                    result[k] = new AnimatorControllerParameter { name = p.name ?? "", type = p.type, defaultFloat = p.f, defaultInt = p.i, defaultBool = p.b };
                }
                return result;
            }
        }

        // ---- parameters ----
        private Param Find(int hash, string name, AnimatorControllerParameterType type, bool create)
        {
            foreach (var p in m_Params)
                if (p.hash == hash) { if (p.name == null) p.name = name; return p; }
            if (!create) return null;
            var np = new Param { name = name, hash = hash, type = type };
            m_Params.Add(np);
            return np;
        }

        /// <summary>
        /// Setting an unknown parameter adds it with the setter's type, where Unity only warns that
        /// the controller has no such parameter.
        /// </summary>
        public void SetBool(string name, bool value) => Find(StringToHash(name), name, AnimatorControllerParameterType.Bool, true).b = value;
        public void SetBool(int id, bool value) => Find(id, null, AnimatorControllerParameterType.Bool, true).b = value;
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => Find(id, null, 0, false)?.b ?? false;
        /// <summary>
        /// The trigger stays set until ResetTrigger or Rebind, as no transition consumes it here.
        /// </summary>
        public void SetTrigger(string name) => Find(StringToHash(name), name, AnimatorControllerParameterType.Trigger, true).b = true;
        public void SetTrigger(int id) => Find(id, null, AnimatorControllerParameterType.Trigger, true).b = true;
        public void ResetTrigger(string name) => Find(StringToHash(name), name, AnimatorControllerParameterType.Trigger, true).b = false;
        public void ResetTrigger(int id) => Find(id, null, AnimatorControllerParameterType.Trigger, true).b = false;
        public void SetFloat(string name, float value) => Find(StringToHash(name), name, AnimatorControllerParameterType.Float, true).f = value;
        public void SetFloat(int id, float value) => Find(id, null, AnimatorControllerParameterType.Float, true).f = value;
        public void SetFloat(string name, float value, float dampTime, float deltaTime) => Damp(Find(StringToHash(name), name, AnimatorControllerParameterType.Float, true), value, dampTime, deltaTime);
        public void SetFloat(int id, float value, float dampTime, float deltaTime) => Damp(Find(id, null, AnimatorControllerParameterType.Float, true), value, dampTime, deltaTime);
        private static void Damp(Param p, float value, float dampTime, float deltaTime) =>
            p.f = dampTime <= 0f ? value : Mathf.Lerp(p.f, value, Mathf.Clamp01(deltaTime / dampTime));
        public float GetFloat(string name) => GetFloat(StringToHash(name));
        public float GetFloat(int id) => Find(id, null, 0, false)?.f ?? 0f;
        public void SetInteger(string name, int value) => Find(StringToHash(name), name, AnimatorControllerParameterType.Int, true).i = value;
        public void SetInteger(int id, int value) => Find(id, null, AnimatorControllerParameterType.Int, true).i = value;
        public int GetInteger(string name) => GetInteger(StringToHash(name));
        public int GetInteger(int id) => Find(id, null, 0, false)?.i ?? 0;

        // ---- layers and states ----
        private Layer EnsureLayer(int index)
        {
            // A negative layer, such as the -1 that Play and CrossFade pass by default, means
            // layer 0 here, where Unity plays the first state of that name on any layer; a higher
            // index adds empty layers, the first weighted 1 and the rest 0.
            if (index < 0) index = 0;
            while (m_Layers.Count <= index) m_Layers.Add(new Layer { weight = m_Layers.Count == 0 ? 1f : 0f });
            return m_Layers[index];
        }

        private static string LayerName(int layerIndex) => layerIndex <= 0 ? "Base Layer" : "Layer " + layerIndex;
        /// <summary>
        /// Layer names are fixed here as "Base Layer" and "Layer N", unlike Unity, which uses the
        /// names of the controller's layers.
        /// </summary>
        public int GetLayerIndex(string layerName)
        {
            for (int k = 0; k < Math.Max(1, m_Layers.Count); k++) if (LayerName(k) == layerName) return k;
            return -1;
        }
        public float GetLayerWeight(int layerIndex) => EnsureLayer(layerIndex).weight;
        public void SetLayerWeight(int layerIndex, float weight) => EnsureLayer(layerIndex).weight = weight;

        private float Clock => updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledTime : Time.time;

        /// <summary>Runs each layer's state time up to the clock while the animator is active and not in playback.</summary>
        private void Advance()
        {
            float now = Clock;
            if (m_Running && !m_Playback)
                foreach (var l in m_Layers) l.time += (now - m_Stamp) * m_Speed;
            m_Stamp = now;
        }

        private void OnEnable() { m_Stamp = Clock; m_Running = true; }
        private void OnDisable()
        {
            Advance();
            m_Running = false;
            if (!keepAnimatorStateOnDisable) Rebind();
        }

        private float StateLength(Layer l)
        {
            var clip = ClipOf(l);
            return clip != null && clip.length > 0f ? clip.length : 1f;
        }

        private AnimationClip ClipOf(Layer l)
        {
            var c = runtimeAnimatorController;
            if (c != null && l.stateName != null && c.animationClips != null)
                foreach (var clip in c.animationClips)
                    if (clip != null && clip.name == l.stateName) return clip;
            return null;
        }

        private void SetState(int layer, string name, int hash, float offset, bool fixedTime)
        {
            Advance();
            var l = EnsureLayer(layer);
            bool same = l.stateHash == hash && (l.stateName != null || l.stateHash != 0);
            l.stateHash = hash;
            if (name != null || !same) l.stateName = name;
            if (float.IsNegativeInfinity(offset)) { if (!same) l.time = 0f; }
            else l.time = fixedTime ? offset : offset * StateLength(l);
        }

        public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);
        public void Play(string stateName, int layer) => Play(stateName, layer, float.NegativeInfinity);
        public void Play(string stateName, int layer, float normalizedTime) => SetState(layer, stateName, StringToHash(stateName), normalizedTime, false);
        public void Play(int stateNameHash) => Play(stateNameHash, -1, float.NegativeInfinity);
        public void Play(int stateNameHash, int layer) => Play(stateNameHash, layer, float.NegativeInfinity);
        public void Play(int stateNameHash, int layer, float normalizedTime) => SetState(layer, null, stateNameHash, normalizedTime, false);
        /// <summary>
        /// The transition duration is ignored and the state switches at once, so IsInTransition and
        /// GetNextAnimatorStateInfo never report a transition, unlike Unity.
        /// </summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity) => SetState(layer, stateName, StringToHash(stateName), normalizedTimeOffset, false);
        public void CrossFade(int stateHashName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity) => SetState(layer, null, stateHashName, normalizedTimeOffset, false);
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer = -1, float fixedTimeOffset = 0f) => SetState(layer, stateName, StringToHash(stateName), fixedTimeOffset, true);
        public void CrossFadeInFixedTime(int stateHashName, float fixedTransitionDuration, int layer = -1, float fixedTimeOffset = 0f) => SetState(layer, null, stateHashName, fixedTimeOffset, true);

        /// <summary>Without a controller every named state exists.</summary>
        public bool HasState(int layerIndex, int stateID) => stateID != StringToHash("");

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Advance();
            var l = EnsureLayer(layerIndex);
            float len = StateLength(l);
            var clip = ClipOf(l);
            return new AnimatorStateInfo
            {
                m_ShortHash = l.stateHash,
                m_FullHash = l.stateName != null ? StringToHash(LayerName(layerIndex) + "." + l.stateName) : l.stateHash,
                m_NormalizedTime = l.time / len,
                m_Length = len,
                m_Loop = clip != null && (clip.wrapMode == WrapMode.Loop || clip.wrapMode == WrapMode.PingPong),
            };
        }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => default;
        public bool IsInTransition(int layerIndex) => false;

        /// <summary>The clip of the current state: the controller's clip of that name, or a blank one as long as the state.</summary>
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            var l = EnsureLayer(layerIndex);
            var clip = ClipOf(l) ?? new AnimationClip { name = l.stateName ?? "", length = StateLength(l) };
            return new[] { new AnimatorClipInfo { m_Clip = clip, m_Weight = 1f } };
        }

        /// <summary>Advances the states by deltaTime (scaled by speed) at once.</summary>
        public void Update(float deltaTime)
        {
            Advance();
            EnsureLayer(0);
            foreach (var l in m_Layers) l.time += deltaTime * m_Speed;
        }

        /// <summary>Back to the default state: layers forget their state and time; triggers clear; other parameters keep their values.</summary>
        public void Rebind()
        {
            foreach (var l in m_Layers) { l.stateName = null; l.stateHash = 0; l.time = 0f; }
            foreach (var p in m_Params) if (p.type == AnimatorControllerParameterType.Trigger) p.b = false;
            m_Stamp = Clock;
        }

        public void StartPlayback() { Advance(); m_Playback = true; }
        public void StopPlayback() { m_Playback = false; m_Stamp = Clock; }
    }
}
