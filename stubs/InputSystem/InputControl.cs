// Stand-in for UnityEngine.InputSystem.InputControl and the control types of UnityEngine.InputSystem.Controls
// (Input System): a tree of named controls on a device; leaf values are written by InputDriver at the start
// of a frame and the value of the previous frame is kept, so "this frame" flags compare the two.
using System;
using System.Collections.Generic;
using UnityEngine.InputSystem.Controls;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem
{
    public abstract class InputControl
    {
        internal string m_Name;
        internal string m_DisplayName;
        internal string m_ShortDisplayName;
        internal string m_Layout;
        internal string[] m_Aliases = Array.Empty<string>();
        internal string[] m_Usages = Array.Empty<string>();
        internal InputControl m_Parent;
        internal InputDevice m_Device;
        internal readonly List<InputControl> m_Children = new List<InputControl>();
        /// <summary>Position, delta and the like: never taken by an interactive rebind.</summary>
        internal bool m_Noisy;

        public string name => m_Name;
        public string displayName => m_DisplayName ?? m_Name;
        public string shortDisplayName => m_ShortDisplayName;
        public string layout => m_Layout;
        public InputDevice device => m_Device;
        public InputControl parent => m_Parent;
        public ReadOnlyArray<InputControl> children => new ReadOnlyArray<InputControl>(m_Children.ToArray());
        public bool noisy => m_Noisy;
        public string path => m_Parent == null ? "/" + m_Name : m_Parent.path + "/" + m_Name;

        public abstract object ReadValueAsObject();

        /// <summary>How far the control is actuated: 0 at rest, 1 fully (a button's value, a stick's length).</summary>
        public virtual float EvaluateMagnitude() => 0f;

        /// <summary>
        /// With no press point given, this compares against a fixed 0.5, where the engine uses the
        /// default press point from the project's input settings. The base EvaluateMagnitude here
        /// gives 0, where the engine gives -1 for a control whose magnitude cannot be computed.
        /// </summary>
        public bool IsPressed(float buttonPressPoint = 0f) =>
            EvaluateMagnitude() >= (buttonPressPoint > 0f ? buttonPressPoint : ButtonControl.DefaultPressPoint);

        public InputControl this[string path] =>
            TryGetChildControl(path) ?? throw new KeyNotFoundException($"Cannot find control '{path}' as child of '{this.path}'");

        /// <summary>
        /// Only plain names, aliases and {usage} parts are matched; the engine also accepts its
        /// path syntax with &lt;layout&gt; parts and * wildcards, which this stub does not.
        /// </summary>
        public InputControl TryGetChildControl(string path)
        {
            InputControl current = this;
            foreach (string part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
            {
                current = current.FindChild(part);
                if (current == null) return null;
            }
            return current;
        }

        internal InputControl FindChild(string part)
        {
            bool usage = part.StartsWith("{") && part.EndsWith("}");
            string key = usage ? part.Substring(1, part.Length - 2) : part;
            foreach (InputControl child in m_Children)
            {
                if (usage ? Array.Exists(child.m_Usages, u => Same(u, key)) : child.Matches(key)) return child;
            }
            return null;
        }

        internal bool Matches(string key) => Same(m_Name, key) || Array.Exists(m_Aliases, a => Same(a, key));

        internal static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        /// <summary>Every control under this one, depth first.</summary>
        internal IEnumerable<InputControl> Descendants()
        {
            foreach (InputControl child in m_Children)
            {
                yield return child;
                foreach (InputControl grandChild in child.Descendants()) yield return grandChild;
            }
        }

        internal virtual void Snapshot() { }

        /// <summary>The control's value in the binding evaluator's form: a float (x only) or a Vector2.</summary>
        internal virtual Vector2 ReadRaw(out bool isVector)
        {
            isVector = false;
            return new Vector2(0f, 0f);
        }

        internal T Add<T>(string name, string displayName, string shortDisplayName = null, params string[] aliases) where T : InputControl, new()
        {
            var control = new T
            {
                m_Name = name,
                m_DisplayName = displayName,
                m_ShortDisplayName = shortDisplayName,
                m_Aliases = aliases ?? Array.Empty<string>(),
                m_Parent = this,
                m_Device = this as InputDevice ?? m_Device,
            };
            m_Children.Add(control);
            control.OnAdded();
            return control;
        }

        internal virtual void OnAdded() { }

        internal InputControl WithUsages(params string[] usages)
        {
            m_Usages = usages;
            return this;
        }

        public override string ToString() => $"{m_Layout}:{path}";
    }

    public abstract class InputControl<TValue> : InputControl where TValue : struct
    {
        public abstract TValue ReadValue();
        public override object ReadValueAsObject() => ReadValue();
    }
}

namespace UnityEngine.InputSystem.Controls
{
    public class AxisControl : InputControl<float>
    {
        internal float m_Value;
        internal float m_Previous;
        internal Func<float> m_Source;
        /// <summary>A value that falls back to 0 on a frame where nothing writes it (mouse delta, scroll).</summary>
        internal bool m_Transient;

        public AxisControl() { m_Layout = "Axis"; }

        public override float ReadValue() => m_Source != null ? m_Source() : m_Value;
        public override float EvaluateMagnitude() => Math.Abs(ReadValue());
        internal override void Snapshot() => m_Previous = ReadValue();

        internal override Vector2 ReadRaw(out bool isVector)
        {
            isVector = false;
            return new Vector2(ReadValue(), 0f);
        }
    }

    public class ButtonControl : AxisControl
    {
        internal const float DefaultPressPoint = 0.5f;
        public float pressPoint = -1f;

        public ButtonControl() { m_Layout = "Button"; }

        /// <summary>
        /// A press point of 0 or less falls back to a fixed 0.5, not the engine's settings value;
        /// for example, with pressPoint at -1, a value of 0.6 counts as pressed.
        /// </summary>
        public float pressPointOrDefault => pressPoint > 0f ? pressPoint : DefaultPressPoint;
        public bool isPressed => ReadValue() >= pressPointOrDefault;
        public bool wasPressedThisFrame => isPressed && !(m_Previous >= pressPointOrDefault);
        public bool wasReleasedThisFrame => !isPressed && m_Previous >= pressPointOrDefault;
    }

    public class KeyControl : ButtonControl
    {
        public Key keyCode { get; internal set; }
        /// <summary>
        /// The engine reports the platform's own scan code here; this stub gives the Key enum value
        /// instead.
        /// </summary>
        public int scanCode => (int)keyCode;

        public KeyControl() { m_Layout = "Key"; }
    }

    public class Vector2Control : InputControl<Vector2>
    {
        public AxisControl x { get; internal set; }
        public AxisControl y { get; internal set; }

        public Vector2Control() { m_Layout = "Vector2"; }

        internal override void OnAdded()
        {
            x = Add<AxisControl>("x", "X");
            y = Add<AxisControl>("y", "Y");
        }

        public override Vector2 ReadValue() => new Vector2(x.ReadValue(), y.ReadValue());
        public override float EvaluateMagnitude() => Length(x.ReadValue(), y.ReadValue());

        internal override Vector2 ReadRaw(out bool isVector)
        {
            isVector = true;
            return ReadValue();
        }

        internal static float Length(float a, float b) => (float)Math.Sqrt(a * a + b * b);

        internal void MarkNoisy(bool transient)
        {
            m_Noisy = x.m_Noisy = y.m_Noisy = true;
            x.m_Transient = y.m_Transient = transient;
        }
    }

    /// <summary>A thumbstick: x and y are written; up/down/left/right are buttons read from them.</summary>
    public class StickControl : Vector2Control
    {
        public ButtonControl up { get; internal set; }
        public ButtonControl down { get; internal set; }
        public ButtonControl left { get; internal set; }
        public ButtonControl right { get; internal set; }

        public StickControl() { m_Layout = "Stick"; }

        internal override void OnAdded()
        {
            base.OnAdded();
            up = Add<ButtonControl>("up", "Up");
            down = Add<ButtonControl>("down", "Down");
            left = Add<ButtonControl>("left", "Left");
            right = Add<ButtonControl>("right", "Right");
            up.m_Source = () => Math.Max(0f, y.ReadValue());
            down.m_Source = () => Math.Max(0f, -y.ReadValue());
            left.m_Source = () => Math.Max(0f, -x.ReadValue());
            right.m_Source = () => Math.Max(0f, x.ReadValue());
        }
    }

    /// <summary>A d-pad: its four buttons are written; x and y are read from them.</summary>
    public class DpadControl : Vector2Control
    {
        public ButtonControl up { get; internal set; }
        public ButtonControl down { get; internal set; }
        public ButtonControl left { get; internal set; }
        public ButtonControl right { get; internal set; }

        public DpadControl() { m_Layout = "Dpad"; }

        internal override void OnAdded()
        {
            base.OnAdded();
            up = Add<ButtonControl>("up", "Up");
            down = Add<ButtonControl>("down", "Down");
            left = Add<ButtonControl>("left", "Left");
            right = Add<ButtonControl>("right", "Right");
            x.m_Source = () => right.ReadValue() - left.ReadValue();
            y.m_Source = () => up.ReadValue() - down.ReadValue();
        }
    }
}
