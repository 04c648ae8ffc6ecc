// Stand-in for the Input System's devices (Input System): InputDevice, Keyboard (Key), Mouse, Gamepad,
// and the static InputSystem with its device list and change events. One keyboard, mouse and gamepad exist;
// their controls are pressed and released through InputDriver.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.InputSystem.Controls;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem
{
    /// <summary>
    /// Members run one after another in declaration order, and aliases and extra keys of the Input
    /// System's Key enum, such as AltGr, LeftWindows and OEM1 to OEM5, do not exist in this stub.
    /// </summary>
    public enum Key
    {
        None, Space, Enter, Tab, Backquote, Quote, Semicolon, Comma, Period, Slash, Backslash, LeftBracket, RightBracket,
        Minus, Equals, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Digit1, Digit2, Digit3, Digit4, Digit5, Digit6, Digit7, Digit8, Digit9, Digit0,
        LeftShift, RightShift, LeftAlt, RightAlt, LeftCtrl, RightCtrl, LeftMeta, RightMeta, ContextMenu, Escape,
        LeftArrow, RightArrow, UpArrow, DownArrow, Backspace, PageDown, PageUp, Home, End, Insert, Delete, CapsLock,
        NumLock, PrintScreen, ScrollLock, Pause, NumpadEnter, NumpadDivide, NumpadMultiply, NumpadPlus, NumpadMinus,
        NumpadPeriod, NumpadEquals, Numpad0, Numpad1, Numpad2, Numpad3, Numpad4, Numpad5, Numpad6, Numpad7, Numpad8,
        Numpad9, F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
    }

    public enum InputDeviceChange
    {
        Added, Removed, Disconnected, Reconnected, Enabled, Disabled, UsageChanged, ConfigurationChanged,
        SoftReset, HardReset,
    }

    public struct InputDeviceDescription
    {
        public string interfaceName { get; set; }
        public string deviceClass { get; set; }
        public string manufacturer { get; set; }
        public string product { get; set; }
        public bool empty => string.IsNullOrEmpty(interfaceName) && string.IsNullOrEmpty(deviceClass) && string.IsNullOrEmpty(product);
    }

    public class InputDevice : InputControl
    {
        internal string[] m_BaseLayouts = Array.Empty<string>();

        public int deviceId { get; internal set; }
        public bool enabled { get; internal set; } = true;
        public bool added { get; internal set; }
        public InputDeviceDescription description { get; internal set; }
        private InputControl[] m_AllControls;
        public ReadOnlyArray<InputControl> allControls => new ReadOnlyArray<InputControl>(controlArray);
        internal InputControl[] controlArray => m_AllControls ??= Descendants().ToArray();
        public double lastUpdateTime { get; internal set; }

        public override object ReadValueAsObject() => null;

        public virtual void MakeCurrent() { }

        /// <summary>
        /// Each device gets a fixed id from its constructor here (keyboard 1, mouse 2, gamepad 3)
        /// and a description whose interface name is "Simulated". The Input System instead assigns
        /// ids as devices are added and fills the description from the hardware.
        /// </summary>
        internal InputDevice Init(string name, string displayName, int id)
        {
            m_Name = name;
            m_Layout = name;
            m_DisplayName = displayName;
            deviceId = id;
            description = new InputDeviceDescription { interfaceName = "Simulated", product = displayName };
            return this;
        }

        internal bool IsLayout(string layoutName) =>
            Same(m_Layout, layoutName) || Array.Exists(m_BaseLayouts, l => Same(l, layoutName));
    }

    public class Keyboard : InputDevice
    {
        private readonly KeyControl[] m_Keys = new KeyControl[(int)Key.F12 + 1];

        public static Keyboard current { get; internal set; }

        /// <summary>Raised once per typed character (InputDriver.TypeText).</summary>
        public event Action<char> onTextInput;

        public Keyboard()
        {
            Init("Keyboard", "Keyboard", 1);
            foreach (Key key in Enum.GetValues(typeof(Key)))
            {
                if (key == Key.None || m_Keys[(int)key] != null) continue;
                KeyControl control = Add<KeyControl>(ControlName(key), DisplayName(key));
                control.keyCode = key;
                m_Keys[(int)key] = control;
            }
            anyKey = Add<ButtonControl>("anyKey", "Any Key");
            anyKey.m_Source = () => Array.Exists(m_Keys, k => k != null && k.isPressed) ? 1f : 0f;
            shiftKey = Either("shift", "Shift", Key.LeftShift, Key.RightShift);
            ctrlKey = Either("ctrl", "Control", Key.LeftCtrl, Key.RightCtrl);
            altKey = Either("alt", "Alt", Key.LeftAlt, Key.RightAlt);
            m_Keys[(int)Key.Enter].WithUsages("Submit");
            m_Keys[(int)Key.Escape].WithUsages("Cancel", "Back");
        }

        private ButtonControl Either(string name, string display, Key a, Key b)
        {
            ButtonControl control = Add<ButtonControl>(name, display);
            control.m_Source = () => Math.Max(m_Keys[(int)a].ReadValue(), m_Keys[(int)b].ReadValue());
            return control;
        }

        internal static string ControlName(Key key)
        {
            string s = key.ToString();
            if (s.StartsWith("Digit")) return s.Substring(5);
            return char.ToLowerInvariant(s[0]) + s.Substring(1);
        }

        internal static string DisplayName(Key key)
        {
            switch (key)
            {
                case Key.Backquote: return "`";
                case Key.Quote: return "'";
                case Key.Semicolon: return ";";
                case Key.Comma: return ",";
                case Key.Period: return ".";
                case Key.Slash: return "/";
                case Key.Backslash: return "\\";
                case Key.LeftBracket: return "[";
                case Key.RightBracket: return "]";
                case Key.Minus: return "-";
                case Key.Equals: return "=";
            }
            string s = key.ToString();
            if (s.StartsWith("Digit")) return s.Substring(5);
            var text = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                bool boundary = i > 0 && (char.IsUpper(s[i]) || (char.IsDigit(s[i]) && !char.IsDigit(s[i - 1]))) && s[0] != 'F';
                if (boundary) text.Append(' ');
                text.Append(s[i]);
            }
            return text.ToString();
        }

        public KeyControl this[Key key] => key > Key.None && (int)key < m_Keys.Length ? m_Keys[(int)key] : throw new ArgumentOutOfRangeException(nameof(key));

        public ButtonControl anyKey { get; }
        public ButtonControl shiftKey { get; }
        public ButtonControl ctrlKey { get; }
        public ButtonControl altKey { get; }
        public KeyControl spaceKey => this[Key.Space];
        public KeyControl enterKey => this[Key.Enter];
        public KeyControl escapeKey => this[Key.Escape];
        public KeyControl tabKey => this[Key.Tab];
        public KeyControl backquoteKey => this[Key.Backquote];
        public KeyControl leftShiftKey => this[Key.LeftShift];
        public KeyControl rightShiftKey => this[Key.RightShift];
        public KeyControl leftCtrlKey => this[Key.LeftCtrl];
        public KeyControl rightCtrlKey => this[Key.RightCtrl];
        public KeyControl leftAltKey => this[Key.LeftAlt];
        public KeyControl rightAltKey => this[Key.RightAlt];
        public KeyControl leftArrowKey => this[Key.LeftArrow];
        public KeyControl rightArrowKey => this[Key.RightArrow];
        public KeyControl upArrowKey => this[Key.UpArrow];
        public KeyControl downArrowKey => this[Key.DownArrow];
        public KeyControl aKey => this[Key.A];
        public KeyControl bKey => this[Key.B];
        public KeyControl cKey => this[Key.C];
        public KeyControl dKey => this[Key.D];
        public KeyControl eKey => this[Key.E];
        public KeyControl fKey => this[Key.F];
        public KeyControl gKey => this[Key.G];
        public KeyControl hKey => this[Key.H];
        public KeyControl iKey => this[Key.I];
        public KeyControl jKey => this[Key.J];
        public KeyControl kKey => this[Key.K];
        public KeyControl lKey => this[Key.L];
        public KeyControl mKey => this[Key.M];
        public KeyControl nKey => this[Key.N];
        public KeyControl oKey => this[Key.O];
        public KeyControl pKey => this[Key.P];
        public KeyControl qKey => this[Key.Q];
        public KeyControl rKey => this[Key.R];
        public KeyControl sKey => this[Key.S];
        public KeyControl tKey => this[Key.T];
        public KeyControl uKey => this[Key.U];
        public KeyControl vKey => this[Key.V];
        public KeyControl wKey => this[Key.W];
        public KeyControl xKey => this[Key.X];
        public KeyControl yKey => this[Key.Y];
        public KeyControl zKey => this[Key.Z];
        public KeyControl digit0Key => this[Key.Digit0];
        public KeyControl digit1Key => this[Key.Digit1];
        public KeyControl digit2Key => this[Key.Digit2];
        public KeyControl digit3Key => this[Key.Digit3];
        public KeyControl digit4Key => this[Key.Digit4];
        public KeyControl digit5Key => this[Key.Digit5];
        public KeyControl digit6Key => this[Key.Digit6];
        public KeyControl digit7Key => this[Key.Digit7];
        public KeyControl digit8Key => this[Key.Digit8];
        public KeyControl digit9Key => this[Key.Digit9];
        public KeyControl f1Key => this[Key.F1];
        public KeyControl f2Key => this[Key.F2];
        public KeyControl f3Key => this[Key.F3];
        public KeyControl f4Key => this[Key.F4];
        public KeyControl f5Key => this[Key.F5];
        public KeyControl f6Key => this[Key.F6];
        public KeyControl f7Key => this[Key.F7];
        public KeyControl f8Key => this[Key.F8];
        public KeyControl f9Key => this[Key.F9];
        public KeyControl f10Key => this[Key.F10];
        public KeyControl f11Key => this[Key.F11];
        public KeyControl f12Key => this[Key.F12];

        public override void MakeCurrent() => current = this;

        internal void RaiseTextInput(char c) => onTextInput?.Invoke(c);
    }

    /// <summary>The mouse; paths of the "Pointer" layout ("&lt;Pointer&gt;/position", "&lt;Pointer&gt;/press") name it too.</summary>
    public class Mouse : InputDevice
    {
        public static Mouse current { get; internal set; }

        public Vector2Control position { get; }
        public Vector2Control delta { get; }
        public ButtonControl press { get; }
        public Vector2Control scroll { get; }
        public ButtonControl leftButton { get; }
        public ButtonControl rightButton { get; }
        public ButtonControl middleButton { get; }
        public ButtonControl forwardButton { get; }
        public ButtonControl backButton { get; }

        /// <summary>
        /// Mouse derives straight from InputDevice in this stub, while in the Input System it
        /// derives from Pointer. "&lt;Pointer&gt;" paths reach it only through the "Pointer" entry
        /// in m_BaseLayouts, and Pointer members such as pressure and radius are absent.
        /// </summary>
        public Mouse()
        {
            Init("Mouse", "Mouse", 2);
            m_BaseLayouts = new[] { "Pointer" };
            position = Add<Vector2Control>("position", "Position");
            position.WithUsages("Point");
            position.MarkNoisy(false);
            delta = Add<Vector2Control>("delta", "Delta");
            delta.MarkNoisy(true);
            press = Add<ButtonControl>("press", "Press");
            scroll = Add<Vector2Control>("scroll", "Scroll");
            scroll.WithUsages("ScrollWheel");
            scroll.MarkNoisy(true);
            leftButton = Add<ButtonControl>("leftButton", "Left Button", "LMB");
            leftButton.WithUsages("PrimaryAction");
            rightButton = Add<ButtonControl>("rightButton", "Right Button", "RMB");
            rightButton.WithUsages("SecondaryAction");
            middleButton = Add<ButtonControl>("middleButton", "Middle Button", "MMB");
            forwardButton = Add<ButtonControl>("forwardButton", "Forward");
            backButton = Add<ButtonControl>("backButton", "Back");
            press.m_Source = () => leftButton.ReadValue();
        }

        public void WarpCursorPosition(Vector2 position) => InputDriver.SetMousePosition(position);

        public override void MakeCurrent() => current = this;
    }

    public class Gamepad : InputDevice
    {
        private static readonly List<Gamepad> s_All = new List<Gamepad>();

        public static Gamepad current { get; internal set; }
        public static ReadOnlyArray<Gamepad> all => new ReadOnlyArray<Gamepad>(s_All.ToArray());

        public ButtonControl buttonSouth { get; }
        public ButtonControl buttonEast { get; }
        public ButtonControl buttonWest { get; }
        public ButtonControl buttonNorth { get; }
        public ButtonControl startButton { get; }
        public ButtonControl selectButton { get; }
        public ButtonControl leftShoulder { get; }
        public ButtonControl rightShoulder { get; }
        public ButtonControl leftTrigger { get; }
        public ButtonControl rightTrigger { get; }
        public ButtonControl leftStickButton { get; }
        public ButtonControl rightStickButton { get; }
        public StickControl leftStick { get; }
        public StickControl rightStick { get; }
        public DpadControl dpad { get; }

        public ButtonControl aButton => buttonSouth;
        public ButtonControl bButton => buttonEast;
        public ButtonControl xButton => buttonWest;
        public ButtonControl yButton => buttonNorth;

        /// <summary>The last speeds given to SetMotorSpeeds (low, high); zero after ResetHaptics.</summary>
        public Vector2 motorSpeeds { get; private set; }

        public Gamepad()
        {
            Init("Gamepad", "Gamepad", 3);
            buttonSouth = Add<ButtonControl>("buttonSouth", "Button South", "A", "a", "cross");
            buttonSouth.WithUsages("PrimaryAction", "Submit");
            buttonEast = Add<ButtonControl>("buttonEast", "Button East", "B", "b", "circle");
            buttonEast.WithUsages("Back", "Cancel");
            buttonWest = Add<ButtonControl>("buttonWest", "Button West", "X", "x", "square");
            buttonNorth = Add<ButtonControl>("buttonNorth", "Button North", "Y", "y", "triangle");
            startButton = Add<ButtonControl>("start", "Start", "Start", "startButton");
            startButton.WithUsages("Menu");
            selectButton = Add<ButtonControl>("select", "Select", "Select", "selectButton");
            leftShoulder = Add<ButtonControl>("leftShoulder", "Left Shoulder", "LB");
            rightShoulder = Add<ButtonControl>("rightShoulder", "Right Shoulder", "RB");
            leftTrigger = Add<ButtonControl>("leftTrigger", "Left Trigger", "LT");
            rightTrigger = Add<ButtonControl>("rightTrigger", "Right Trigger", "RT");
            leftStickButton = Add<ButtonControl>("leftStickPress", "Left Stick Press", "LSB", "leftStickButton");
            rightStickButton = Add<ButtonControl>("rightStickPress", "Right Stick Press", "RSB", "rightStickButton");
            leftStick = Add<StickControl>("leftStick", "Left Stick", "LS");
            leftStick.WithUsages("Primary2DMotion");
            rightStick = Add<StickControl>("rightStick", "Right Stick", "RS");
            rightStick.WithUsages("Secondary2DMotion");
            dpad = Add<DpadControl>("dpad", "D-Pad");
        }

        public void SetMotorSpeeds(float lowFrequency, float highFrequency) => motorSpeeds = new Vector2(lowFrequency, highFrequency);
        /// <summary>
        /// Pausing and resuming do nothing here and leave motorSpeeds as it was. On real hardware
        /// the Input System stops and restarts the motors.
        /// </summary>
        public void PauseHaptics() { }
        public void ResumeHaptics() { }
        public void ResetHaptics() => motorSpeeds = new Vector2(0f, 0f);

        public override void MakeCurrent() => current = this;

        internal static void Track(Gamepad gamepad, bool added)
        {
            if (added) s_All.Add(gamepad); else s_All.Remove(gamepad);
        }
    }

    public enum InputActionChange
    {
        ActionEnabled, ActionDisabled, ActionMapEnabled, ActionMapDisabled, ActionStarted, ActionPerformed,
        ActionCanceled, BoundControlsAboutToChange, BoundControlsChanged,
    }

    public static class InputSystem
    {
        internal static readonly List<InputDevice> s_Devices = new List<InputDevice>();

        public static ReadOnlyArray<InputDevice> devices => new ReadOnlyArray<InputDevice>(s_Devices.ToArray());

        public static event Action<InputDevice, InputDeviceChange> onDeviceChange;
        /// <summary>Raised with an InputAction, InputActionMap or InputActionAsset and what happened to it.</summary>
        public static event Action<object, InputActionChange> onActionChange;

        /// <summary>
        /// With several matches this returns the last one in the order the devices were added. The
        /// Input System returns the matching device with the most recent update.
        /// </summary>
        public static TDevice GetDevice<TDevice>() where TDevice : InputDevice
        {
            TDevice found = null;
            foreach (InputDevice device in s_Devices)
                if (device is TDevice typed) found = typed;
            return found;
        }

        public static InputDevice GetDeviceById(int deviceId) => s_Devices.FirstOrDefault(d => d.deviceId == deviceId);

        /// <summary>The frame driver updates devices at the start of each frame; an explicit update changes nothing.</summary>
        public static void Update() { }

        /// <summary>
        /// A null device returns silently here; the Input System throws ArgumentNullException.
        /// </summary>
        public static void EnableDevice(InputDevice device)
        {
            if (device == null || device.enabled) return;
            device.enabled = true;
            RaiseDeviceChange(device, InputDeviceChange.Enabled);
        }

        /// <summary>
        /// keepSendingEvents is ignored here and a null device returns silently. In the Input
        /// System a null device throws ArgumentNullException, and keepSendingEvents lets a disabled
        /// device go on sending events.
        /// </summary>
        public static void DisableDevice(InputDevice device, bool keepSendingEvents = false)
        {
            if (device == null || !device.enabled) return;
            device.enabled = false;
            RaiseDeviceChange(device, InputDeviceChange.Disabled);
        }

        internal static void AddDevice(InputDevice device)
        {
            if (s_Devices.Contains(device)) return;
            s_Devices.Add(device);
            device.added = true;
            device.MakeCurrent();
            if (device is Gamepad gamepad) Gamepad.Track(gamepad, true);
            InputControlPath.ClearCache();
            RaiseDeviceChange(device, InputDeviceChange.Added);
        }

        internal static void RemoveDevice(InputDevice device)
        {
            if (!s_Devices.Remove(device)) return;
            device.added = false;
            if (device is Gamepad gamepad)
            {
                Gamepad.Track(gamepad, false);
                if (Gamepad.current == gamepad) Gamepad.current = Gamepad.all.Count > 0 ? Gamepad.all[0] : null;
            }
            InputControlPath.ClearCache();
            RaiseDeviceChange(device, InputDeviceChange.Removed);
        }

        internal static void RaiseDeviceChange(InputDevice device, InputDeviceChange change)
        {
            try { onDeviceChange?.Invoke(device, change); }
            catch (Exception e) { Debug.LogException(e); }
        }

        internal static void RaiseActionChange(object target, InputActionChange change)
        {
            if (onActionChange == null) return;
            try { onActionChange(target, change); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }
}
