// Stand-in for UnityEngine.ParticleSystem (engine): no particles are drawn; play state, time and a particle count are kept, and the module structs write through to the system's settings.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }
    public enum ParticleSystemSimulationSpace { Local = 0, World = 1, Custom = 2 }
    public enum ParticleSystemScalingMode { Hierarchy = 0, Local = 1, Shape = 2 }
    public enum ParticleSystemStopAction { None = 0, Disable = 1, Destroy = 2, Callback = 3 }
    public enum ParticleSystemCurveMode { Constant = 0, Curve = 1, TwoCurves = 2, TwoConstants = 3 }
    public enum ParticleSystemGradientMode { Color = 0, Gradient = 1, TwoColors = 2, TwoGradients = 3, RandomColor = 4 }
    public enum ParticleSystemShapeType { Sphere = 0, Hemisphere = 2, Cone = 4, Box = 5, Mesh = 6, ConeVolume = 8, Circle = 10, SingleSidedEdge = 12, MeshRenderer = 13, SkinnedMeshRenderer = 14, BoxShell = 15, BoxEdge = 16, Donut = 17, Rectangle = 18, Sprite = 19, SpriteRenderer = 20 }
    public enum ParticleSystemOverlapAction { Ignore = 0, Kill = 1, Callback = 2 }
    public enum ParticleSystemColliderQueryMode { Disabled = 0, One = 1, All = 2 }

    public class ParticleSystem : Component
    {
        /// <summary>Every setting of the system; the module structs read and write it. Serializable so Instantiate copies it.</summary>
        [Serializable]
        internal sealed class Settings
        {
            public float duration = 5f, simulationSpeed = 1f, gravityModifier;
            public bool loop = true, playOnAwake = true, useUnscaledTime;
            public int maxParticles = 1000;
            public MinMaxCurve startDelay = 0f, startLifetime = 5f, startSpeed = 5f, startSize = 1f, startRotation = 0f;
            public MinMaxGradient startColor = Color.white;
            public ParticleSystemSimulationSpace simulationSpace;
            public Transform customSimulationSpace;
            public ParticleSystemScalingMode scalingMode = ParticleSystemScalingMode.Local;
            public ParticleSystemStopAction stopAction;
            public bool emissionEnabled = true;
            public MinMaxCurve rateOverTime = 10f, rateOverDistance = 0f;
            public List<Burst> bursts = new List<Burst>();
            public bool shapeEnabled = true;
            public ParticleSystemShapeType shapeType = ParticleSystemShapeType.Cone;
            public float radius = 1f, angle = 25f;
            public Vector3 shapePosition, shapeRotation, shapeScale = Vector3.one;
            public bool triggerEnabled;
            public List<Component> triggerColliders = new List<Component>();
            public ParticleSystemColliderQueryMode colliderQueryMode;
            public ParticleSystemOverlapAction inside = ParticleSystemOverlapAction.Ignore, outside = ParticleSystemOverlapAction.Ignore;
        }

        internal Settings m_Settings = new Settings();
        private bool m_Playing, m_Paused;
        private float m_Time;        // simulated seconds up to m_Stamp
        private float m_Stamp;       // clock reading when m_Time was last brought up to date
        private int m_Count;

        public ParticleSystem() { }

        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);
        public ShapeModule shape => new ShapeModule(this);
        public TriggerModule trigger => new TriggerModule(this);

        private float Clock => m_Settings.useUnscaledTime ? Time.unscaledTime : Time.time;

        /// <summary>Brings time up to the clock; a non-looping system stops once its duration has passed.</summary>
        private void Advance()
        {
            float now = Clock;
            if (m_Playing && !m_Paused)
            {
                m_Time += (now - m_Stamp) * m_Settings.simulationSpeed;
                // Unlike the engine, which keeps a finished non-looping system playing until its
                // last particles die and only then runs the stop action, this stub stops it and
                // zeroes the count the moment duration is reached; a looping system's time also
                // keeps growing here instead of wrapping at duration, and startDelay is never
                // waited out.
                if (!m_Settings.loop && m_Time >= m_Settings.duration)
                {
                    m_Time = m_Settings.duration;
                    m_Playing = false;
                    m_Count = 0;
                    OnFinished();
                }
            }
            m_Stamp = now;
        }

        private void OnFinished()
        {
            switch (m_Settings.stopAction)
            {
                case ParticleSystemStopAction.Disable: if (gameObject != null) gameObject.SetActive(false); break;
                case ParticleSystemStopAction.Destroy: if (gameObject != null) Destroy(gameObject); break;
                case ParticleSystemStopAction.Callback: if (gameObject != null) gameObject.SendMessage("OnParticleSystemStopped", SendMessageOptions.DontRequireReceiver); break;
            }
        }

        public bool isPlaying { get { Advance(); return m_Playing && !m_Paused; } }
        public bool isEmitting => isPlaying && m_Settings.emissionEnabled;
        public bool isPaused { get { Advance(); return m_Paused; } }
        public bool isStopped { get { Advance(); return !m_Playing && !m_Paused; } }
        public int particleCount { get { Advance(); return m_Count; } }
        public float time
        {
            get { Advance(); return m_Time; }
            set { Advance(); m_Time = Mathf.Max(0f, value); }
        }

        private IEnumerable<ParticleSystem> Systems(bool withChildren) =>
            withChildren && gameObject != null ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };

        public void Play(bool withChildren = true)
        {
            foreach (var ps in Systems(withChildren))
            {
                ps.Advance();
                if (ps.m_Playing && !ps.m_Paused) continue;
                if (!ps.m_Paused) ps.m_Time = 0f;
                ps.m_Playing = true;
                ps.m_Paused = false;
            }
        }

        public void Stop(bool withChildren = true, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting)
        {
            foreach (var ps in Systems(withChildren))
            {
                ps.Advance();
                // In the engine StopEmitting lets live particles finish, and the system still
                // counts as playing and holds back the stop action until they are gone; here both
                // stop behaviours end playback at once, and the stop action runs straight away.
                bool was = ps.m_Playing || ps.m_Paused;
                ps.m_Playing = ps.m_Paused = false;
                ps.m_Time = 0f;
                if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) ps.m_Count = 0;
                if (was) ps.OnFinished();
            }
        }

        public void Pause(bool withChildren = true)
        {
            foreach (var ps in Systems(withChildren))
            {
                ps.Advance();
                if (ps.m_Playing) ps.m_Paused = true;
            }
        }

        public void Clear(bool withChildren = true)
        {
            foreach (var ps in Systems(withChildren)) ps.m_Count = 0;
        }

        public void Emit(int count)
        {
            Advance();
            // Particles here never age out and are never emitted by rate or burst, so only Emit
            // raises particleCount; in the engine the count follows the live particles.
            m_Count = Mathf.Clamp(m_Count + count, 0, m_Settings.maxParticles);
        }

        /// <summary>Jumps to time t (or on by t) and pauses there, as the engine's Simulate does.</summary>
        public void Simulate(float t, bool withChildren = true, bool restart = true, bool fixedTimeStep = true)
        {
            foreach (var ps in Systems(withChildren))
            {
                ps.Advance();
                // fixedTimeStep is ignored and nothing is emitted while jumping, whereas the
                // engine steps the simulation and spawns the particles that would have been
                // emitted up to that time.
                ps.m_Time = restart ? t : ps.m_Time + t;
                ps.m_Playing = ps.m_Paused = true;
            }
        }

        // The engine starts a system that plays on awake each time it becomes active.
        private void OnEnable()
        {
            if (!m_Settings.playOnAwake) return;
            m_Playing = m_Paused = false;
            Play(false);
        }

        private void OnDisable()
        {
            m_Stamp = Clock;
            m_Playing = m_Paused = false;
            m_Count = 0;
        }

        public struct MainModule
        {
            private readonly ParticleSystem m_System;
            internal MainModule(ParticleSystem system) { m_System = system; }
            private Settings S => m_System.m_Settings;

            public float duration { get => S.duration; set => S.duration = value; }
            public bool loop { get => S.loop; set => S.loop = value; }
            public bool playOnAwake { get => S.playOnAwake; set => S.playOnAwake = value; }
            public bool useUnscaledTime { get => S.useUnscaledTime; set { m_System.Advance(); S.useUnscaledTime = value; m_System.m_Stamp = m_System.Clock; } }
            public float simulationSpeed { get => S.simulationSpeed; set { m_System.Advance(); S.simulationSpeed = value; } }
            public int maxParticles { get => S.maxParticles; set => S.maxParticles = value; }
            public float gravityModifierMultiplier { get => S.gravityModifier; set => S.gravityModifier = value; }
            /// <summary>
            /// Only the constant of the given value is kept, so a curve or a two-constant gravity
            /// modifier reads back as a single constant; the engine keeps the whole value.
            /// </summary>
            public MinMaxCurve gravityModifier { get => S.gravityModifier; set => S.gravityModifier = value.constant; }
            public MinMaxCurve startDelay { get => S.startDelay; set => S.startDelay = value; }
            public float startDelayMultiplier { get => S.startDelay.curveMultiplier; set => S.startDelay.curveMultiplier = value; }
            public MinMaxCurve startLifetime { get => S.startLifetime; set => S.startLifetime = value; }
            public float startLifetimeMultiplier { get => S.startLifetime.curveMultiplier; set => S.startLifetime.curveMultiplier = value; }
            public MinMaxCurve startSpeed { get => S.startSpeed; set => S.startSpeed = value; }
            public float startSpeedMultiplier { get => S.startSpeed.curveMultiplier; set => S.startSpeed.curveMultiplier = value; }
            public MinMaxCurve startSize { get => S.startSize; set => S.startSize = value; }
            public float startSizeMultiplier { get => S.startSize.curveMultiplier; set => S.startSize.curveMultiplier = value; }
            public MinMaxCurve startRotation { get => S.startRotation; set => S.startRotation = value; }
            public MinMaxGradient startColor { get => S.startColor; set => S.startColor = value; }
            public ParticleSystemSimulationSpace simulationSpace { get => S.simulationSpace; set => S.simulationSpace = value; }
            public Transform customSimulationSpace { get => S.customSimulationSpace; set => S.customSimulationSpace = value; }
            public ParticleSystemScalingMode scalingMode { get => S.scalingMode; set => S.scalingMode = value; }
            public ParticleSystemStopAction stopAction { get => S.stopAction; set => S.stopAction = value; }
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem m_System;
            internal EmissionModule(ParticleSystem system) { m_System = system; }
            private Settings S => m_System.m_Settings;

            public bool enabled { get => S.emissionEnabled; set => S.emissionEnabled = value; }
            public MinMaxCurve rateOverTime { get => S.rateOverTime; set => S.rateOverTime = value; }
            public float rateOverTimeMultiplier { get => S.rateOverTime.curveMultiplier; set => S.rateOverTime.curveMultiplier = value; }
            public MinMaxCurve rateOverDistance { get => S.rateOverDistance; set => S.rateOverDistance = value; }
            public float rateOverDistanceMultiplier { get => S.rateOverDistance.curveMultiplier; set => S.rateOverDistance.curveMultiplier = value; }
            public int burstCount { get => S.bursts.Count; set { while (S.bursts.Count > value) S.bursts.RemoveAt(S.bursts.Count - 1); while (S.bursts.Count < value) S.bursts.Add(new Burst(0f, 0)); } }
            /// <summary>The burst at that index; a blank system has none, so an index past the end reads a zero burst.</summary>
            public Burst GetBurst(int index) => index >= 0 && index < S.bursts.Count ? S.bursts[index] : new Burst(0f, 0);
            public void SetBurst(int index, Burst burst) { if (index >= S.bursts.Count) burstCount = index + 1; S.bursts[index] = burst; }
            public void SetBursts(Burst[] bursts) { S.bursts.Clear(); if (bursts != null) S.bursts.AddRange(bursts); }
        }

        public struct ShapeModule
        {
            private readonly ParticleSystem m_System;
            internal ShapeModule(ParticleSystem system) { m_System = system; }
            private Settings S => m_System.m_Settings;

            public bool enabled { get => S.shapeEnabled; set => S.shapeEnabled = value; }
            public ParticleSystemShapeType shapeType { get => S.shapeType; set => S.shapeType = value; }
            public float radius { get => S.radius; set => S.radius = value; }
            public float angle { get => S.angle; set => S.angle = value; }
            public Vector3 position { get => S.shapePosition; set => S.shapePosition = value; }
            public Vector3 rotation { get => S.shapeRotation; set => S.shapeRotation = value; }
            public Vector3 scale { get => S.shapeScale; set => S.shapeScale = value; }
        }

        public struct TriggerModule
        {
            private readonly ParticleSystem m_System;
            internal TriggerModule(ParticleSystem system) { m_System = system; }
            private Settings S => m_System.m_Settings;

            public bool enabled { get => S.triggerEnabled; set => S.triggerEnabled = value; }
            public ParticleSystemColliderQueryMode colliderQueryMode { get => S.colliderQueryMode; set => S.colliderQueryMode = value; }
            public ParticleSystemOverlapAction inside { get => S.inside; set => S.inside = value; }
            public ParticleSystemOverlapAction outside { get => S.outside; set => S.outside = value; }
            public void SetCollider(int index, Component collider)
            {
                while (S.triggerColliders.Count <= index) S.triggerColliders.Add(null);
                S.triggerColliders[index] = collider;
            }
            public Component GetCollider(int index) => index >= 0 && index < S.triggerColliders.Count ? S.triggerColliders[index] : null;
        }

        [Serializable]
        public struct Burst
        {
            public float time;
            public MinMaxCurve count;
            public int cycleCount;
            public float repeatInterval;
            public float probability;

            public Burst(float time, short count) : this(time, (MinMaxCurve)count) { }
            public Burst(float time, MinMaxCurve count)
            {
                this.time = time;
                this.count = count;
                cycleCount = 1;
                repeatInterval = 0.01f;
                probability = 1f;
            }
        }

        /// <summary>A value given as a constant, a random range, a curve or a range of curves; Evaluate answers as the engine does.</summary>
        [Serializable]
        public struct MinMaxCurve
        {
            public ParticleSystemCurveMode mode;
            public float constantMin, constantMax;
            public AnimationCurve curveMin, curveMax;
            private float m_Multiplier;
            private bool m_MultiplierSet;

            public MinMaxCurve(float constant) : this() { constantMax = constant; }
            public MinMaxCurve(float min, float max) : this() { mode = ParticleSystemCurveMode.TwoConstants; constantMin = min; constantMax = max; }
            public MinMaxCurve(float multiplier, AnimationCurve curve) : this() { mode = ParticleSystemCurveMode.Curve; curveMultiplier = multiplier; curveMax = curve; }
            public MinMaxCurve(float multiplier, AnimationCurve min, AnimationCurve max) : this() { mode = ParticleSystemCurveMode.TwoCurves; curveMultiplier = multiplier; curveMin = min; curveMax = max; }

            public float constant { get => constantMax; set => constantMax = value; }
            public AnimationCurve curve { get => curveMax; set => curveMax = value; }
            /// <summary>The scale of curves; for constants the engine's multiplier reads and scales the constant.</summary>
            public float curveMultiplier
            {
                get => mode == ParticleSystemCurveMode.Constant || mode == ParticleSystemCurveMode.TwoConstants ? constantMax : (m_MultiplierSet ? m_Multiplier : 1f);
                set
                {
                    if (mode == ParticleSystemCurveMode.Constant) constantMax = value;
                    else if (mode == ParticleSystemCurveMode.TwoConstants)
                    {
                        float scale = constantMax != 0f ? value / constantMax : 0f;
                        constantMin = constantMax != 0f ? constantMin * scale : value;
                        constantMax = value;
                    }
                    else { m_Multiplier = value; m_MultiplierSet = true; }
                }
            }

            public float Evaluate(float time) => Evaluate(time, 1f);
            public float Evaluate(float time, float lerpFactor)
            {
                switch (mode)
                {
                    case ParticleSystemCurveMode.Constant: return constantMax;
                    case ParticleSystemCurveMode.TwoConstants: return Mathf.Lerp(constantMin, constantMax, lerpFactor);
                    case ParticleSystemCurveMode.Curve: return (curveMax != null ? curveMax.Evaluate(time) : 0f) * curveMultiplier;
                    default:
                        float a = curveMin != null ? curveMin.Evaluate(time) : 0f, b = curveMax != null ? curveMax.Evaluate(time) : 0f;
                        return Mathf.Lerp(a, b, lerpFactor) * curveMultiplier;
                }
            }

            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        /// <summary>A colour given as a constant, a random pair, a gradient or a pair of gradients.</summary>
        [Serializable]
        public struct MinMaxGradient
        {
            public ParticleSystemGradientMode mode;
            public Color colorMin, colorMax;
            public Gradient gradientMin, gradientMax;

            public MinMaxGradient(Color color) : this() { colorMin = colorMax = color; }
            public MinMaxGradient(Color min, Color max) : this() { mode = ParticleSystemGradientMode.TwoColors; colorMin = min; colorMax = max; }
            public MinMaxGradient(Gradient gradient) : this() { mode = ParticleSystemGradientMode.Gradient; gradientMax = gradient; }
            public MinMaxGradient(Gradient min, Gradient max) : this() { mode = ParticleSystemGradientMode.TwoGradients; gradientMin = min; gradientMax = max; }

            public Color color { get => colorMax; set => colorMax = value; }
            public Gradient gradient { get => gradientMax; set => gradientMax = value; }

            public Color Evaluate(float time) => Evaluate(time, 1f);
            public Color Evaluate(float time, float lerpFactor)
            {
                switch (mode)
                {
                    case ParticleSystemGradientMode.Color: return colorMax;
                    case ParticleSystemGradientMode.TwoColors: return Color.Lerp(colorMin, colorMax, lerpFactor);
                    case ParticleSystemGradientMode.Gradient:
                    case ParticleSystemGradientMode.RandomColor: return gradientMax != null ? gradientMax.Evaluate(time) : Color.white;
                    default:
                        Color a = gradientMin != null ? gradientMin.Evaluate(time) : Color.white, b = gradientMax != null ? gradientMax.Evaluate(time) : Color.white;
                        return Color.Lerp(a, b, lerpFactor);
                }
            }

            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
            public static implicit operator MinMaxGradient(Gradient gradient) => new MinMaxGradient(gradient);
        }
    }

    /// <summary>Draws nothing; keeps its settings (material comes from Renderer).</summary>
    public class ParticleSystemRenderer : Renderer { }

    /// <summary>What the engine reports for one particle hitting a collider; no particles collide here.</summary>
    public struct ParticleCollisionEvent
    {
        public Vector3 intersection { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Vector3 velocity { get; internal set; }
        public Component colliderComponent { get; internal set; }
    }
}
