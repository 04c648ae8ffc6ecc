// Stand-in for UnityEngine.InputSystem.InputAction (Input System): an action reads the controls its bindings
// name (composites such as 2DVector included) once a frame, at the start of the frame after the devices
// update, and raises started/performed/canceled: a Button action starts and performs on press and cancels on
// release; a Value action performs on each change while actuated; a PassThrough action performs on each change.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem
{
    public enum InputActionType { Value, Button, PassThrough }

    public enum InputActionPhase { Disabled, Waiting, Started, Performed, Canceled }

    public sealed class InputAction
    {
        internal string m_Name;
        internal InputActionType m_Type;
        internal Guid m_Id;
        internal InputActionMap m_Map;
        internal bool m_Singleton;
        internal bool m_Enabled;

        private InputActionPhase m_Phase = InputActionPhase.Disabled;
        private Vector2 m_Value;
        private bool m_IsVector;
        private float m_Magnitude;
        private bool m_Pressed;
        private InputControl m_ActiveControl;
        private int m_PressedFrame = -1, m_ReleasedFrame = -1, m_PerformedFrame = -1;
        private double m_StartTime;

        public InputAction(string name = null, InputActionType type = InputActionType.Value, string binding = null,
            string interactions = null, string processors = null, string expectedControlType = null)
        {
            m_Name = name;
            m_Type = type;
            m_Id = Guid.NewGuid();
            this.interactions = interactions;
            this.processors = processors;
            this.expectedControlType = expectedControlType;
            m_Map = new InputActionMap(name) { m_Singleton = true };
            m_Singleton = true;
            m_Map.m_Actions.Add(this);
            if (!string.IsNullOrEmpty(binding))
                m_Map.m_Bindings.Add(new InputBinding(binding, name, interactions: null, processors: null) { id = Guid.NewGuid() });
            InputDriver.Register(this);
        }

        internal InputAction(InputActionMap map, string name, InputActionType type, Guid id)
        {
            m_Name = name;
            m_Type = type;
            m_Id = id == Guid.Empty ? Guid.NewGuid() : id;
            m_Map = map;
            InputDriver.Register(this);
        }

        public string name => m_Name;
        public InputActionType type => m_Type;
        public Guid id => m_Id;
        public string expectedControlType { get; set; }
        public string processors { get; set; }
        /// <summary>
        /// The value is only stored: nothing in this stub reads it. Interactions such as hold or
        /// tap, which the Input System applies, therefore never change the phases; each phase
        /// follows the action type alone.
        /// </summary>
        public string interactions { get; set; }
        public bool wantsInitialStateCheck { get; set; }
        public InputActionMap actionMap => m_Singleton ? null : m_Map;
        public InputBinding? bindingMask { get; set; }
        public bool enabled => m_Enabled;
        public InputActionPhase phase => m_Phase;
        public bool triggered => WasPerformedThisFrame();
        public InputControl activeControl => m_ActiveControl;

        public ReadOnlyArray<InputBinding> bindings => new ReadOnlyArray<InputBinding>(BindingIndices().Select(i => m_Map.m_Bindings[i]).ToArray());

        public ReadOnlyArray<InputControl> controls
        {
            get
            {
                var result = new List<InputControl>();
                foreach (int i in BindingIndices())
                {
                    InputBinding b = m_Map.m_Bindings[i];
                    if (b.isComposite || !PassesMasks(b)) continue;
                    foreach (InputControl c in InputControlPath.Resolve(b.effectivePath))
                        if (DeviceAllowed(c) && !result.Contains(c)) result.Add(c);
                }
                return new ReadOnlyArray<InputControl>(result.ToArray());
            }
        }

        public event Action<CallbackContext> started;
        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        public void Enable()
        {
            if (m_Enabled) return;
            m_Enabled = true;
            m_Phase = InputActionPhase.Waiting;
            Compute(out Vector2 value, out bool isVector, out float magnitude, out _);
            // A Button or PassThrough action held while being enabled waits for the next press; a Value action
            // sees its control's state on the next update.
            bool checkState = m_Type == InputActionType.Value || wantsInitialStateCheck;
            m_Pressed = !checkState && magnitude >= ButtonPressPoint;
            m_Value = checkState ? default : value;
            m_IsVector = isVector;
            m_Magnitude = checkState ? 0f : magnitude;
            InputDriver.s_Enabled.Add(this);
            InputSystem.RaiseActionChange(this, InputActionChange.ActionEnabled);
        }

        public void Disable()
        {
            if (!m_Enabled) return;
            if (IsInProgress())
            {
                m_Value = default;
                m_Magnitude = 0f;
                Raise(InputActionPhase.Canceled, m_ActiveControl);
            }
            m_Enabled = false;
            m_Phase = InputActionPhase.Disabled;
            m_Pressed = false;
            m_ActiveControl = null;
            m_Value = default;
            m_Magnitude = 0f;
            InputDriver.s_Enabled.Remove(this);
            InputSystem.RaiseActionChange(this, InputActionChange.ActionDisabled);
        }

        public TValue ReadValue<TValue>() where TValue : struct => Convert<TValue>(m_Value, m_IsVector, m_Magnitude);
        public object ReadValueAsObject() => m_ActiveControl == null ? null : m_IsVector ? (object)m_Value : m_Value.x;
        public bool IsPressed() => m_Enabled && m_Pressed;
        public bool IsInProgress() => m_Phase == InputActionPhase.Started || m_Phase == InputActionPhase.Performed;
        public bool WasPressedThisFrame() => m_PressedFrame == InputDriver.s_Frame;
        public bool WasReleasedThisFrame() => m_ReleasedFrame == InputDriver.s_Frame;
        public bool WasPerformedThisFrame() => m_PerformedFrame == InputDriver.s_Frame;

        public override string ToString() => m_Map == null || m_Singleton || string.IsNullOrEmpty(m_Map.name) ? m_Name ?? "<Unnamed>" : m_Map.name + "/" + m_Name;

        /// <summary>
        /// The press point is a fixed 0.5 here, and the same value decides both press and release.
        /// The Input System takes the press point from its settings and releases only below a lower
        /// threshold. So a button falling from 0.6 to 0.45 releases here but would stay pressed
        /// there.
        /// </summary>
        private const float ButtonPressPoint = 0.5f;

        /// <summary>Indices into the map's binding list of this action's bindings (composites and their parts).</summary>
        internal List<int> BindingIndices()
        {
            var result = new List<int>();
            List<InputBinding> all = m_Map.m_Bindings;
            for (int i = 0; i < all.Count; i++)
            {
                string a = all[i].action;
                if (a == null) continue;
                if (InputControl.Same(a, m_Name) || InputControl.Same(a, m_Id.ToString()) || InputControl.Same(a, "{" + m_Id + "}")
                    || (m_Map.name != null && InputControl.Same(a, m_Map.name + "/" + m_Name)))
                    result.Add(i);
            }
            return result;
        }

        internal bool PassesMasks(InputBinding binding)
        {
            InputBinding? assetMask = m_Map.m_Asset?.bindingMask;
            if (bindingMask.HasValue && !bindingMask.Value.Matches(binding)) return false;
            if (m_Map.bindingMask.HasValue && !m_Map.bindingMask.Value.Matches(binding)) return false;
            if (assetMask.HasValue && !assetMask.Value.Matches(binding)) return false;
            return true;
        }

        internal bool DeviceAllowed(InputControl control)
        {
            if (!control.device.enabled) return false;
            ReadOnlyArray<InputDevice>? devices = m_Map.devices;
            return !devices.HasValue || devices.Value.Contains(control.device);
        }

        /// <summary>The first control this action's bindings name (the first part of a composite): what pressing the action presses.</summary>
        internal InputControl FirstControl()
        {
            for (int pass = 0; pass < 2; pass++)
            {
                foreach (int i in BindingIndices())
                {
                    InputBinding b = m_Map.m_Bindings[i];
                    if (b.isComposite || (pass == 0 && !PassesMasks(b))) continue;
                    InputControl c = InputControlPath.Resolve(b.effectivePath).FirstOrDefault();
                    if (c != null) return c;
                }
            }
            return null;
        }

        /// <summary>Reads every binding and keeps the most actuated one, as the engine's conflict resolution does.</summary>
        private void Compute(out Vector2 value, out bool isVector, out float magnitude, out InputControl active)
        {
            value = default;
            isVector = false;
            magnitude = -1f;
            active = null;
            List<InputBinding> all = m_Map.m_Bindings;
            List<int> indices = BindingIndices();
            for (int n = 0; n < indices.Count; n++)
            {
                InputBinding b = all[indices[n]];
                if (b.isPartOfComposite) continue;
                Vector2 v;
                bool vec;
                float mag;
                InputControl control;
                if (b.isComposite)
                {
                    var parts = new List<InputBinding>();
                    for (int m = n + 1; m < indices.Count && all[indices[m]].isPartOfComposite; m++)
                        if (PassesMasks(all[indices[m]])) parts.Add(all[indices[m]]);
                    if (parts.Count == 0) continue;
                    BindingEvaluator.Composite(b.effectivePath, parts, this, out v, out vec, out mag, out control);
                }
                else
                {
                    if (!PassesMasks(b)) continue;
                    v = default;
                    vec = false;
                    mag = -1f;
                    control = null;
                    foreach (InputControl c in InputControlPath.Resolve(b.effectivePath))
                    {
                        if (!DeviceAllowed(c)) continue;
                        Vector2 cv = c.ReadRaw(out bool cvec);
                        float cm = cvec ? Controls.Vector2Control.Length(cv.x, cv.y) : Math.Abs(cv.x);
                        if (cm > mag) { v = cv; vec = cvec; mag = cm; control = c; }
                    }
                    if (control == null) continue;
                }
                BindingEvaluator.Process(b.effectiveProcessors, ref v, vec, ref mag);
                if (mag > magnitude) { value = v; isVector = vec; magnitude = mag; active = control; }
            }
            if (magnitude < 0f) { magnitude = 0f; return; }
            BindingEvaluator.Process(processors, ref value, isVector, ref magnitude);
        }

        /// <summary>One update: called by InputDriver at the start of each frame for each enabled action.</summary>
        internal void Evaluate()
        {
            if (!m_Enabled) return;
            Compute(out Vector2 value, out bool isVector, out float magnitude, out InputControl active);
            bool pressed = magnitude >= ButtonPressPoint;
            bool wasPressed = m_Pressed;
            bool changed = value.x != m_Value.x || value.y != m_Value.y || isVector != m_IsVector;
            m_Pressed = pressed;
            if (pressed && !wasPressed) m_PressedFrame = InputDriver.s_Frame;
            if (!pressed && wasPressed) m_ReleasedFrame = InputDriver.s_Frame;

            switch (m_Type)
            {
                case InputActionType.Button:
                    if (pressed && !wasPressed)
                    {
                        Set(value, isVector, magnitude, active);
                        m_StartTime = Now;
                        Raise(InputActionPhase.Started, active);
                        Raise(InputActionPhase.Performed, active);
                    }
                    else if (!pressed && IsInProgress())
                    {
                        Set(default, isVector, 0f, m_ActiveControl);
                        Raise(InputActionPhase.Canceled, m_ActiveControl);
                    }
                    else Set(value, isVector, magnitude, magnitude > 0f ? active : m_ActiveControl);
                    break;
                case InputActionType.Value:
                    if (magnitude > 0f && !IsInProgress())
                    {
                        Set(value, isVector, magnitude, active);
                        m_StartTime = Now;
                        Raise(InputActionPhase.Started, active);
                        Raise(InputActionPhase.Performed, active);
                    }
                    else if (magnitude > 0f && changed)
                    {
                        Set(value, isVector, magnitude, active);
                        Raise(InputActionPhase.Performed, active);
                    }
                    else if (magnitude <= 0f && IsInProgress())
                    {
                        Set(default, isVector, 0f, m_ActiveControl);
                        Raise(InputActionPhase.Canceled, m_ActiveControl);
                    }
                    break;
                case InputActionType.PassThrough:
                    if (changed || (active != null && active != m_ActiveControl))
                    {
                        Set(value, isVector, magnitude, active ?? m_ActiveControl);
                        Raise(InputActionPhase.Performed, m_ActiveControl);
                        if (magnitude <= 0f) m_Phase = InputActionPhase.Waiting;
                    }
                    break;
            }
        }

        private void Set(Vector2 value, bool isVector, float magnitude, InputControl active)
        {
            m_Value = value;
            m_IsVector = isVector;
            m_Magnitude = magnitude;
            m_ActiveControl = active;
        }

        private static double Now => Time.unscaledTime;

        private void Raise(InputActionPhase phase, InputControl control)
        {
            m_Phase = phase;
            if (phase == InputActionPhase.Performed) m_PerformedFrame = InputDriver.s_Frame;
            var context = new CallbackContext
            {
                m_Action = this, m_Phase = phase, m_Control = control, m_Value = m_Value, m_IsVector = m_IsVector,
                m_Magnitude = m_Magnitude, m_Time = Now, m_StartTime = m_StartTime,
            };
            Action<CallbackContext> handler = phase == InputActionPhase.Started ? started
                : phase == InputActionPhase.Performed ? performed : canceled;
            Invoke(handler, context);
            if (!m_Singleton) Invoke(m_Map.m_ActionTriggered, context);
            InputSystem.RaiseActionChange(this, phase == InputActionPhase.Started ? InputActionChange.ActionStarted
                : phase == InputActionPhase.Performed ? InputActionChange.ActionPerformed : InputActionChange.ActionCanceled);
            if (phase == InputActionPhase.Canceled && m_Enabled) m_Phase = InputActionPhase.Waiting;
        }

        private static void Invoke(Action<CallbackContext> handler, CallbackContext context)
        {
            if (handler == null) return;
            foreach (Action<CallbackContext> one in handler.GetInvocationList())
            {
                try { one(context); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        /// <summary>Resets the action's state without raising anything (InputDriver.ResetAll).</summary>
        internal void ResetState()
        {
            m_Pressed = false;
            m_Value = default;
            m_Magnitude = 0f;
            m_ActiveControl = null;
            m_PressedFrame = m_ReleasedFrame = m_PerformedFrame = -1;
            if (m_Enabled) m_Phase = InputActionPhase.Waiting;
        }

        /// <summary>
        /// Conversion is loose in this stub. A float, int or double read of a vector value gives
        /// its length, so (0.6, 0.8) reads as 1f. An int truncates, Quaternion gives identity and
        /// any other type gives its default. The Input System throws InvalidOperationException when
        /// TValue does not match the value type of the bound control. CallbackContext.ReadValue
        /// goes through this same path.
        /// </summary>
        internal static TValue Convert<TValue>(Vector2 v, bool isVector, float magnitude) where TValue : struct
        {
            object result;
            Type t = typeof(TValue);
            if (t == typeof(float)) result = isVector ? magnitude : v.x;
            else if (t == typeof(Vector2)) result = isVector ? v : new Vector2(v.x, 0f);
            else if (t == typeof(bool)) result = magnitude >= ButtonPressPoint;
            else if (t == typeof(int)) result = (int)(isVector ? magnitude : v.x);
            else if (t == typeof(double)) result = (double)(isVector ? magnitude : v.x);
            else if (t == typeof(Vector3)) result = new Vector3(v.x, v.y, 0f);
            else if (t == typeof(Quaternion)) result = Quaternion.identity;
            else result = default(TValue);
            return (TValue)result;
        }

        public struct CallbackContext
        {
            internal InputAction m_Action;
            internal InputActionPhase m_Phase;
            internal InputControl m_Control;
            internal Vector2 m_Value;
            internal bool m_IsVector;
            internal float m_Magnitude;
            internal double m_Time;
            internal double m_StartTime;

            public InputAction action => m_Action;
            public InputControl control => m_Control;
            public InputActionPhase phase => m_Phase;
            public bool started => m_Phase == InputActionPhase.Started;
            public bool performed => m_Phase == InputActionPhase.Performed;
            public bool canceled => m_Phase == InputActionPhase.Canceled;
            public double time => m_Time;
            public double startTime => m_StartTime;
            public double duration => m_Time - m_StartTime;

            public TValue ReadValue<TValue>() where TValue : struct => Convert<TValue>(m_Value, m_IsVector, m_Magnitude);
            public bool ReadValueAsButton() => m_Magnitude >= ButtonPressPoint;
            public object ReadValueAsObject() => m_IsVector ? (object)m_Value : m_Value.x;

            public override string ToString() => $"{{ action={m_Action} phase={m_Phase} control={m_Control} }}";
        }
    }

    /// <summary>Composite bindings (2DVector, Dpad, 1DAxis, modifiers) and the common value processors.</summary>
    internal static class BindingEvaluator
    {
        internal static void Composite(string composite, List<InputBinding> parts, InputAction action,
            out Vector2 value, out bool isVector, out float magnitude, out InputControl active)
        {
            ParseCall(composite ?? "", out string kind, out Dictionary<string, string> args);
            InputControl best = null;
            float bestValue = 0f;
            float Part(params string[] names)
            {
                float result = 0f;
                foreach (InputBinding p in parts)
                {
                    if (!names.Any(n => InputControl.Same(n, p.name))) continue;
                    foreach (InputControl c in InputControlPath.Resolve(p.effectivePath))
                    {
                        if (!action.DeviceAllowed(c)) continue;
                        float v = c.EvaluateMagnitude();
                        if (v > result) result = v;
                        if (v > bestValue) { bestValue = v; best = c; }
                    }
                }
                return result;
            }

            switch (kind.ToLowerInvariant())
            {
                case "2dvector":
                case "dpad":
                {
                    // Parts are read as analog magnitudes in every mode. The Input System reads
                    // them as pressed or not in the digital modes 0 and 1 and uses analog values
                    // only in mode 2. With only right at 0.3, mode 0 here normalizes to (1, 0) and
                    // mode 2 gives (0.3, 0).
                    float x = Part("right") - Part("left");
                    float y = Part("up") - Part("down");
                    string mode = args.TryGetValue("mode", out string m) ? m : "0";
                    float length = Controls.Vector2Control.Length(x, y);
                    if (mode != "1" && mode != "2" && length > 1e-6f) { x /= length; y /= length; }
                    value = new Vector2(x, y);
                    isVector = true;
                    magnitude = Controls.Vector2Control.Length(x, y);
                    break;
                }
                case "1daxis":
                case "axis":
                {
                    // The composite's minValue, maxValue and whichSideWins parameters are not read
                    // here. The result is always positive minus negative, so both sides fully held
                    // give 0, and parts in 0..1 give -1..1.
                    float v = Part("positive") - Part("negative");
                    value = new Vector2(v, 0f);
                    isVector = false;
                    magnitude = Math.Abs(v);
                    break;
                }
                case "buttonwithonemodifier":
                case "onemodifier":
                case "buttonwithtwomodifiers":
                case "twomodifiers":
                {
                    bool two = kind.ToLowerInvariant().Contains("two");
                    bool held = two ? Part("modifier1") >= 0.5f && Part("modifier2") >= 0.5f : Part("modifier") >= 0.5f;
                    bestValue = 0f;
                    best = null;
                    float v = held ? Part("button", "binding") : 0f;
                    value = new Vector2(v, 0f);
                    isVector = false;
                    magnitude = v;
                    break;
                }
                default:
                    value = default;
                    isVector = false;
                    magnitude = 0f;
                    break;
            }
            active = best;
        }

        /// <summary>Applies "invert", "invertVector2", "scale", "scaleVector2" and "normalizeVector2"; others pass through.</summary>
        internal static void Process(string processors, ref Vector2 value, bool isVector, ref float magnitude)
        {
            // Clamp and deadzone processors (clamp, axisDeadzone, stickDeadzone) reach the default
            // case and are skipped. Values therefore arrive here without the clamping and deadzone
            // filtering the Input System would apply.
            if (string.IsNullOrEmpty(processors)) return;
            foreach (string call in SplitCalls(processors))
            {
                ParseCall(call, out string kind, out Dictionary<string, string> args);
                float Arg(string n, float d) => args.TryGetValue(n, out string s) && float.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : d;
                bool Flag(string n) => !args.TryGetValue(n, out string s) || !InputControl.Same(s, "false");
                float x = value.x, y = value.y;
                switch (kind.ToLowerInvariant())
                {
                    case "invert": x = -x; break;
                    case "invertvector2": if (Flag("invertX")) x = -x; if (Flag("invertY")) y = -y; break;
                    case "scale": x *= Arg("factor", 1f); break;
                    case "scalevector2": x *= Arg("x", 1f); y *= Arg("y", 1f); break;
                    case "normalizevector2":
                        float l = Controls.Vector2Control.Length(x, y);
                        if (l > 1e-6f) { x /= l; y /= l; }
                        break;
                    default: continue;
                }
                value = new Vector2(x, isVector ? y : 0f);
                magnitude = isVector ? Controls.Vector2Control.Length(value.x, value.y) : Math.Abs(value.x);
            }
        }

        private static IEnumerable<string> SplitCalls(string text)
        {
            int depth = 0, start = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '(') depth++;
                else if (text[i] == ')') depth--;
                else if ((text[i] == ',' || text[i] == ';') && depth == 0)
                {
                    yield return text.Substring(start, i - start).Trim();
                    start = i + 1;
                }
            }
            if (start < text.Length) yield return text.Substring(start).Trim();
        }

        internal static void ParseCall(string call, out string name, out Dictionary<string, string> args)
        {
            args = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            int paren = call.IndexOf('(');
            name = (paren < 0 ? call : call.Substring(0, paren)).Trim();
            if (paren < 0) return;
            string inner = call.Substring(paren + 1).TrimEnd(')', ' ');
            foreach (string pair in inner.Split(','))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0) args[pair.Substring(0, eq).Trim()] = pair.Substring(eq + 1).Trim();
            }
        }
    }
}
