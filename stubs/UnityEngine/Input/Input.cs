// Stand-in for UnityEngine.Input, KeyCode, Touch and TouchPhase (engine): the legacy input class, reading the
// same simulated devices as the Input System (keys, mouse, gamepad) with the engine's default axes table.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Controls;

namespace UnityEngine
{
    /// <summary>
    /// Holds only part of Unity's KeyCode values; for example, there are no per-joystick button
    /// codes and no shifted symbols such as Exclaim.
    /// </summary>
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Quote = 39, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Semicolon = 59, Equals = 61, LeftBracket = 91, Backslash = 92, RightBracket = 93, BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
        UpArrow, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        Numlock = 300, CapsLock, ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        RightCommand, LeftCommand, LeftWindows, RightWindows, AltGr, Help = 315, Print, SysReq, Break, Menu,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
        JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
        JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10, JoystickButton11,
        JoystickButton12, JoystickButton13, JoystickButton14, JoystickButton15, JoystickButton16, JoystickButton17,
        JoystickButton18, JoystickButton19,
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
        public float pressure { get; set; }
    }

    public static class Input
    {
        private const float MouseSensitivity = 0.1f;

        // The engine's default legacy buttons: keys and joystick buttons by name.
        private static readonly Dictionary<string, KeyCode[]> s_Buttons = new Dictionary<string, KeyCode[]>(StringComparer.OrdinalIgnoreCase)
        {
            ["Fire1"] = new[] { KeyCode.LeftControl, KeyCode.Mouse0, KeyCode.JoystickButton0 },
            ["Fire2"] = new[] { KeyCode.LeftAlt, KeyCode.Mouse1, KeyCode.JoystickButton1 },
            ["Fire3"] = new[] { KeyCode.LeftShift, KeyCode.Mouse2, KeyCode.JoystickButton2 },
            ["Jump"] = new[] { KeyCode.Space, KeyCode.JoystickButton3 },
            ["Submit"] = new[] { KeyCode.Return, KeyCode.KeypadEnter, KeyCode.JoystickButton0 },
            ["Cancel"] = new[] { KeyCode.Escape, KeyCode.JoystickButton1 },
        };

        public static bool simulateMouseWithTouches { get; set; } = true;
        /// <summary>
        /// Always 0, with an empty touches array, whatever devices exist. Unity reports the touches
        /// currently on the screen.
        /// </summary>
        public static int touchCount => 0;
        public static Touch[] touches => Array.Empty<Touch>();
        public static Touch GetTouch(int index) => throw new ArgumentOutOfRangeException(nameof(index), "No touches (touchCount is 0)");
        public static string inputString => InputDriver.inputString;

        public static Vector3 mousePosition
        {
            get
            {
                Vector2 p = Mouse.current != null ? Mouse.current.position.ReadValue() : default;
                return new Vector3(p.x, p.y, 0f);
            }
        }

        /// <summary>The wheel in notches this frame (the Input System's scroll is 120 units a notch).</summary>
        public static Vector2 mouseScrollDelta
        {
            get
            {
                Vector2 s = Mouse.current != null ? Mouse.current.scroll.ReadValue() : default;
                return new Vector2(s.x / 120f, s.y / 120f);
            }
        }

        public static bool anyKey => AllButtons().Any(b => b.isPressed);
        public static bool anyKeyDown => AllButtons().Any(b => b.wasPressedThisFrame);

        public static bool GetKey(KeyCode key) => ControlFor(key)?.isPressed ?? false;
        public static bool GetKeyDown(KeyCode key) => ControlFor(key)?.wasPressedThisFrame ?? false;
        public static bool GetKeyUp(KeyCode key) => ControlFor(key)?.wasReleasedThisFrame ?? false;
        /// <summary>
        /// A name that KeyCodeFromName does not know becomes KeyCode.None here, so the call returns
        /// false. Unity throws ArgumentException for an unknown key name.
        /// </summary>
        public static bool GetKey(string name) => GetKey(KeyCodeFromName(name));
        public static bool GetKeyDown(string name) => GetKeyDown(KeyCodeFromName(name));
        public static bool GetKeyUp(string name) => GetKeyUp(KeyCodeFromName(name));
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);

        /// <summary>
        /// Only the six default buttons in s_Buttons are known here, and any other name returns
        /// false. Unity throws ArgumentException for a button that is not set up in the input
        /// manager.
        /// </summary>
        public static bool GetButton(string buttonName) => ButtonKeys(buttonName).Any(GetKey);
        public static bool GetButtonDown(string buttonName) => ButtonKeys(buttonName).Any(GetKeyDown);
        public static bool GetButtonUp(string buttonName) => ButtonKeys(buttonName).Any(GetKeyUp);

        /// <summary>
        /// Returns the raw value with no smoothing. Unity's GetAxis applies each axis's sensitivity
        /// and gravity, so key axes ramp between 0 and 1 rather than jumping.
        /// </summary>
        public static float GetAxis(string axisName) => GetAxisRaw(axisName);

        /// <summary>The default axes: Horizontal/Vertical (WASD, arrows, left stick), Mouse X/Y (delta), Mouse ScrollWheel; buttons read 0 or 1.</summary>
        public static float GetAxisRaw(string axisName)
        {
            Gamepad pad = Gamepad.current;
            switch (axisName)
            {
                case "Horizontal":
                    return Axis(KeyCode.A, KeyCode.LeftArrow, KeyCode.D, KeyCode.RightArrow, pad?.leftStick.x.ReadValue() ?? 0f);
                case "Vertical":
                    return Axis(KeyCode.S, KeyCode.DownArrow, KeyCode.W, KeyCode.UpArrow, pad?.leftStick.y.ReadValue() ?? 0f);
                case "Mouse X":
                    return (Mouse.current?.delta.x.ReadValue() ?? 0f) * MouseSensitivity;
                case "Mouse Y":
                    return (Mouse.current?.delta.y.ReadValue() ?? 0f) * MouseSensitivity;
                case "Mouse ScrollWheel":
                    return mouseScrollDelta.y * MouseSensitivity;
                // An axis name that is also a button reads 0 or 1, and any other name reads 0.
                // Unity throws ArgumentException for an axis that is not set up.
                default:
                    return GetButton(axisName) ? 1f : 0f;
            }
        }

        public static string[] GetJoystickNames() => Gamepad.all.Select(g => g.displayName).ToArray();

        private static float Axis(KeyCode neg1, KeyCode neg2, KeyCode pos1, KeyCode pos2, float stick)
        {
            float keys = (GetKey(pos1) || GetKey(pos2) ? 1f : 0f) - (GetKey(neg1) || GetKey(neg2) ? 1f : 0f);
            return Math.Abs(stick) > Math.Abs(keys) ? stick : keys;
        }

        private static IEnumerable<KeyCode> ButtonKeys(string buttonName) =>
            buttonName != null && s_Buttons.TryGetValue(buttonName, out KeyCode[] keys) ? keys : Array.Empty<KeyCode>();

        private static IEnumerable<ButtonControl> AllButtons()
        {
            foreach (InputDevice device in InputSystem.InputSystem.devices)
                foreach (InputControl control in device.allControls)
                    if (control is ButtonControl button && !(button.parent is StickControl) && button.name != "anyKey")
                        yield return button;
        }

        /// <summary>The simulated control a KeyCode reads, or null.</summary>
        internal static ButtonControl ControlFor(KeyCode key)
        {
            Keyboard keyboard = Keyboard.current;
            if (key >= KeyCode.Mouse0 && key <= KeyCode.Mouse6)
            {
                Mouse mouse = Mouse.current;
                switch (key - KeyCode.Mouse0)
                {
                    case 0: return mouse?.leftButton;
                    case 1: return mouse?.rightButton;
                    case 2: return mouse?.middleButton;
                    case 3: return mouse?.backButton;
                    case 4: return mouse?.forwardButton;
                    default: return null;
                }
            }
            if (key >= KeyCode.JoystickButton0 && key <= KeyCode.JoystickButton19)
            {
                Gamepad pad = Gamepad.current;
                if (pad == null) return null;
                ButtonControl[] buttons =
                {
                    pad.buttonSouth, pad.buttonEast, pad.buttonWest, pad.buttonNorth, pad.leftShoulder, pad.rightShoulder,
                    pad.selectButton, pad.startButton, pad.leftStickButton, pad.rightStickButton,
                };
                int index = key - KeyCode.JoystickButton0;
                return index < buttons.Length ? buttons[index] : null;
            }
            if (keyboard == null) return null;
            if (key >= KeyCode.Alpha0 && key <= KeyCode.Alpha9) return keyboard[key == KeyCode.Alpha0 ? Key.Digit0 : Key.Digit1 + (key - KeyCode.Alpha1)];
            if (key >= KeyCode.Keypad0 && key <= KeyCode.Keypad9) return keyboard[Key.Numpad0 + (key - KeyCode.Keypad0)];
            switch (key)
            {
                case KeyCode.Return: return keyboard[Key.Enter];
                case KeyCode.KeypadEnter: return keyboard[Key.NumpadEnter];
                case KeyCode.KeypadPeriod: return keyboard[Key.NumpadPeriod];
                case KeyCode.KeypadDivide: return keyboard[Key.NumpadDivide];
                case KeyCode.KeypadMultiply: return keyboard[Key.NumpadMultiply];
                case KeyCode.KeypadMinus: return keyboard[Key.NumpadMinus];
                case KeyCode.KeypadPlus: return keyboard[Key.NumpadPlus];
                case KeyCode.KeypadEquals: return keyboard[Key.NumpadEquals];
                case KeyCode.LeftControl: return keyboard[Key.LeftCtrl];
                case KeyCode.RightControl: return keyboard[Key.RightCtrl];
                case KeyCode.LeftCommand: case KeyCode.LeftWindows: return keyboard[Key.LeftMeta];
                case KeyCode.RightCommand: case KeyCode.RightWindows: return keyboard[Key.RightMeta];
                case KeyCode.AltGr: return keyboard[Key.RightAlt];
                case KeyCode.BackQuote: return keyboard[Key.Backquote];
                case KeyCode.Numlock: return keyboard[Key.NumLock];
                case KeyCode.Print: return keyboard[Key.PrintScreen];
                case KeyCode.Menu: return keyboard[Key.ContextMenu];
            }
            return Enum.TryParse(key.ToString(), out Key k) && k != Key.None ? keyboard[k] : null;
        }

        /// <summary>The first control a legacy button ("Jump", "Submit", "Fire1") reads, or null.</summary>
        internal static ButtonControl ControlForButton(string buttonName) =>
            ButtonKeys(buttonName).Select(ControlFor).FirstOrDefault(c => c != null);

        // Legacy key names: "a", "1", "space", "return", "left shift", "up", "[1]", "mouse 0", "joystick button 0".
        private static KeyCode KeyCodeFromName(string name)
        {
            string n = (name ?? "").Trim().ToLowerInvariant();
            if (n.Length == 1 && char.IsDigit(n[0])) return KeyCode.Alpha0 + (n[0] - '0');
            if (n.Length == 3 && n[0] == '[' && char.IsDigit(n[1])) return KeyCode.Keypad0 + (n[1] - '0');
            switch (n)
            {
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "enter": return KeyCode.KeypadEnter;
                case "left ctrl": return KeyCode.LeftControl;
                case "right ctrl": return KeyCode.RightControl;
                case "`": return KeyCode.BackQuote;
            }
            if (n.StartsWith("mouse ") && int.TryParse(n.Substring(6), out int m)) return KeyCode.Mouse0 + m;
            if (n.StartsWith("joystick button ") && int.TryParse(n.Substring(16), out int j)) return KeyCode.JoystickButton0 + j;
            return Enum.TryParse(n.Replace(" ", ""), true, out KeyCode key) ? key : KeyCode.None;
        }
    }
}
