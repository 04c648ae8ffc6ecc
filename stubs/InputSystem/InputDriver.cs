// Stand-in for the engine's input backend (no library counterpart): the simulated keyboard, mouse and
// gamepad, advanced once a frame from EngineLoop.BeforeUpdate, and the driver host/ and tests press them with.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem
{
    /// <summary>
    /// Drives the simulated devices for host/ and tests. Calls queue changes; they take effect at the start of
    /// the next frame (EngineLoop.BeforeUpdate), so a control pressed now is <c>wasPressedThisFrame</c> (and its
    /// actions fire started/performed, legacy <c>Input.GetKeyDown</c> is true) during the next frame's Updates.
    /// A press and a release of one control queued before the same frame land on two consecutive frames.
    /// <list type="bullet">
    /// <item><c>Press(name)</c> / <c>Release(name)</c>: hold or let go of a control; <c>Tap(name)</c>: pressed for
    /// one frame, released the frame after. False when nothing has that name.</item>
    /// <item>Names, in order: a control path ("&lt;Keyboard&gt;/space"); an enabled InputAction's name or
    /// "Map/Action" (presses the first control its first binding names, with overrides: a composite's first
    /// part); a keyboard Key ("Escape", "Space", "Enter", "W", "Digit1", "1", "LeftArrow"); a mouse button
    /// ("leftButton", "rightButton"); a gamepad control ("buttonSouth", "start", "dpad/up", "leftStick/up");
    /// a legacy KeyCode ("Mouse0", "Alpha1", "Return", "JoystickButton0"); a disabled InputAction; a Rewired
    /// action of the default table (Rewired.ReInput); a legacy Input button ("Jump", "Submit", "Fire1").</item>
    /// <item><c>PressKey(Key)</c>, <c>ReleaseKey(Key)</c>, <c>Press(InputControl)</c>, <c>Release(InputControl)</c>.</item>
    /// <item><c>SetMousePosition(pos)</c> (also sets the delta for one frame), <c>MoveMouse(delta)</c>,
    /// <c>Scroll(notches)</c>, <c>MoveStick("leftStick"|"rightStick"|"dpad", value)</c> (held until moved again).</item>
    /// <item><c>TypeText(text)</c>: raises Keyboard.onTextInput per character and makes Input.inputString
    /// return the text, during the next frame.</item>
    /// <item><c>SetGamepadConnected(bool)</c>: adds or removes the gamepad (InputSystem.onDeviceChange).</item>
    /// <item><c>ResetAll()</c>: releases everything, drops queued input and rebinds, resets action states.</item>
    /// </list>
    /// </summary>
    public static class InputDriver
    {
        internal static int s_Frame;
        internal static readonly List<InputAction> s_Enabled = new List<InputAction>();
        internal static readonly List<InputActionRebindingExtensions.RebindingOperation> s_Rebinds =
            new List<InputActionRebindingExtensions.RebindingOperation>();
        private static readonly List<WeakReference<InputAction>> s_All = new List<WeakReference<InputAction>>();
        private static List<(AxisControl control, float value)> s_Queue = new List<(AxisControl, float)>();
        private static readonly StringBuilder s_PendingText = new StringBuilder();
        private static Vector2 s_MousePosition;
        private static Keyboard s_Keyboard;
        private static Mouse s_Mouse;
        private static Gamepad s_Gamepad;

        /// <summary>The text typed in the current frame (Input.inputString).</summary>
        internal static string inputString { get; private set; } = "";

        [ModuleInitializer]
        internal static void Install()
        {
            s_Keyboard = new Keyboard();
            s_Mouse = new Mouse();
            s_Gamepad = new Gamepad();
            InputSystem.AddDevice(s_Keyboard);
            InputSystem.AddDevice(s_Mouse);
            InputSystem.AddDevice(s_Gamepad);
            EngineLoop.BeforeUpdate += Update;
        }

        internal static void Register(InputAction action)
        {
            if (s_All.Count > 256) s_All.RemoveAll(w => !w.TryGetTarget(out _));
            s_All.Add(new WeakReference<InputAction>(action));
        }

        public static bool Press(string name) => Press(FindControl(name));
        public static bool Release(string name) => Release(FindControl(name));
        public static bool Tap(string name) => Press(name) && Release(name);
        public static void PressKey(Key key) => Press(s_Keyboard[key]);
        public static void ReleaseKey(Key key) => Release(s_Keyboard[key]);
        public static bool Press(InputControl control) => Write(control, true);
        public static bool Release(InputControl control) => Write(control, false);

        public static void SetMousePosition(Vector2 position)
        {
            Vector2 delta = new Vector2(position.x - s_MousePosition.x, position.y - s_MousePosition.y);
            s_MousePosition = position;
            Queue(s_Mouse.position, position);
            Queue(s_Mouse.delta, delta);
        }

        public static void MoveMouse(Vector2 delta) =>
            SetMousePosition(new Vector2(s_MousePosition.x + delta.x, s_MousePosition.y + delta.y));

        /// <summary>Turns the wheel by the given notches (120 units each, positive away from the user) for one frame.</summary>
        public static void Scroll(float notches) => Queue(s_Mouse.scroll, new Vector2(0f, notches * 120f));

        /// <summary>Holds a stick or d-pad ("leftStick", "rightStick", "dpad" or a path) at the value until moved again.</summary>
        public static bool MoveStick(string stick, Vector2 value)
        {
            InputControl control = FindControl(stick);
            switch (control)
            {
                case DpadControl dpad:
                    Queue(dpad.right, Math.Max(0f, value.x));
                    Queue(dpad.left, Math.Max(0f, -value.x));
                    Queue(dpad.up, Math.Max(0f, value.y));
                    Queue(dpad.down, Math.Max(0f, -value.y));
                    return true;
                case Vector2Control vector:
                    Queue(vector, value);
                    return true;
                default:
                    return false;
            }
        }

        public static void TypeText(string text) => s_PendingText.Append(text);

        public static void SetGamepadConnected(bool connected)
        {
            if (connected) InputSystem.AddDevice(s_Gamepad);
            else InputSystem.RemoveDevice(s_Gamepad);
        }

        public static void ResetAll()
        {
            s_Queue.Clear();
            s_PendingText.Clear();
            inputString = "";
            s_MousePosition = default;
            s_Rebinds.Clear();
            SetGamepadConnected(true);
            foreach (InputDevice device in InputSystem.s_Devices.ToArray())
            {
                InputSystem.EnableDevice(device);
                foreach (InputControl control in device.controlArray)
                {
                    if (control is AxisControl axis)
                    {
                        axis.m_Value = 0f;
                        axis.m_Previous = 0f;
                    }
                }
            }
            if (s_Gamepad != null) s_Gamepad.ResetHaptics();
            foreach (InputAction action in s_Enabled.ToArray()) action.ResetState();
        }

        /// <summary>The control a driver name stands for (see the class comment), or null.</summary>
        public static InputControl FindControl(string name)
        {
            if (string.IsNullOrWhiteSpace(name)) return null;
            name = name.Trim();
            if (name.StartsWith("<") || name.StartsWith("/") || name.StartsWith("*"))
                return InputControlPath.Resolve(name).FirstOrDefault();
            InputControl found = FindAction(s_Enabled, name)?.FirstControl();
            if (found != null) return found;
            if (char.IsLetter(name[0]) && Enum.TryParse(name, true, out Key key) && key != Key.None) return s_Keyboard[key];
            found = s_Keyboard.TryGetChildControl(name) ?? s_Mouse.TryGetChildControl(name)
                ?? (s_Gamepad.added ? s_Gamepad.TryGetChildControl(name) : null);
            if (found != null) return found;
            if (char.IsLetter(name[0]) && Enum.TryParse(name, true, out KeyCode keyCode)) found = Input.ControlFor(keyCode);
            if (found != null) return found;
            var all = new List<InputAction>();
            foreach (WeakReference<InputAction> w in s_All)
                if (w.TryGetTarget(out InputAction a)) all.Add(a);
            found = FindAction(all, name)?.FirstControl();
            return found ?? Rewired.ReInput.ControlFor(name) ?? Input.ControlForButton(name);
        }

        private static InputAction FindAction(IEnumerable<InputAction> actions, string name) =>
            actions.FirstOrDefault(a => InputControl.Same(a.name, name) || InputControl.Same(a.ToString(), name));

        private static bool Write(InputControl control, bool press)
        {
            float v = press ? 1f : 0f;
            switch (control)
            {
                case null:
                    return false;
                case DpadControl dpad:
                    Queue(dpad.up, v);
                    return true;
                case Vector2Control vector:
                    if (vector.noisy) return false;
                    Queue(vector, new Vector2(0f, v));
                    return true;
                case AxisControl axis when axis.m_Source == null:
                    Queue(axis, v);
                    return true;
                case ButtonControl button when button.parent is StickControl stick:
                    if (button == stick.up) Queue(stick.y, v);
                    else if (button == stick.down) Queue(stick.y, -v);
                    else if (button == stick.left) Queue(stick.x, -v);
                    else Queue(stick.x, v);
                    return true;
                case ButtonControl button when button.device is Keyboard keyboard && button != keyboard.anyKey:
                    Key left = button == keyboard.shiftKey ? Key.LeftShift : button == keyboard.ctrlKey ? Key.LeftCtrl : Key.LeftAlt;
                    Queue(keyboard[left], v);
                    return true;
                case ButtonControl button when button == s_Mouse.press:
                    Queue(s_Mouse.leftButton, v);
                    return true;
                default:
                    return false;
            }
        }

        private static void Queue(AxisControl control, float value) => s_Queue.Add((control, value));

        private static void Queue(Vector2Control control, Vector2 value)
        {
            Queue(control.x, value.x);
            Queue(control.y, value.y);
        }

        /// <summary>The start of a frame: devices take the queued values, then rebinds and actions see them.</summary>
        private static void Update()
        {
            s_Frame++;
            foreach (InputDevice device in InputSystem.s_Devices)
                foreach (InputControl control in device.controlArray)
                    control.Snapshot();

            var written = new HashSet<AxisControl>();
            var next = new List<(AxisControl, float)>();
            var pressed = new List<InputControl>();
            foreach ((AxisControl control, float value) in s_Queue)
            {
                if (written.Contains(control))
                {
                    next.Add((control, value));
                    continue;
                }
                written.Add(control);
                bool wasDown = Math.Abs(control.m_Value) >= ButtonControl.DefaultPressPoint;
                control.m_Value = value;
                if (!wasDown && Math.Abs(value) >= ButtonControl.DefaultPressPoint) AddPressed(pressed, control, value);
                control.device.lastUpdateTime = Time.unscaledTime;
            }
            s_Queue = next;
            foreach (InputDevice device in InputSystem.s_Devices)
                foreach (InputControl control in device.controlArray)
                    if (control is AxisControl { m_Transient: true } axis && !written.Contains(axis)) axis.m_Value = 0f;

            inputString = s_PendingText.ToString();
            s_PendingText.Clear();
            foreach (char c in inputString) s_Keyboard.RaiseTextInput(c);

            if (pressed.Count > 0)
                foreach (var operation in s_Rebinds.ToArray())
                    operation.OnControlsPressed(pressed);

            foreach (InputAction action in s_Enabled.ToArray())
            {
                try { action.Evaluate(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        // The controls a rebind may take for a written value: the button itself, or for a stick axis the
        // stick's direction and the stick.
        private static void AddPressed(List<InputControl> pressed, AxisControl control, float value)
        {
            if (control.parent is StickControl stick)
            {
                bool isX = control == stick.x;
                pressed.Add(isX ? (value > 0 ? stick.right : stick.left) : (value > 0 ? stick.up : stick.down));
                pressed.Add(stick);
            }
            else if (control.parent is DpadControl dpad)
            {
                pressed.Add(control);
                if (!pressed.Contains(dpad)) pressed.Add(dpad);
            }
            else if (!(control.parent is Vector2Control)) pressed.Add(control);
        }
    }
}
