// Stand-in for Rewired (input library): ReInput.players and Player reading a small default action table
// (action name -> keyboard key, mouse or gamepad control) from the same simulated devices as the Input System.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Controls;

namespace Rewired
{
    public static class ReInput
    {
        /// <summary>The default action table: each action's positive controls (driver names) and, for axes, negative ones.</summary>
        internal static readonly (string name, string[] positive, string[] negative)[] s_Actions =
        {
            ("Horizontal", new[] { "D", "RightArrow", "leftStick/right" }, new[] { "A", "LeftArrow", "leftStick/left" }),
            ("Vertical", new[] { "W", "UpArrow", "leftStick/up" }, new[] { "S", "DownArrow", "leftStick/down" }),
            ("Jump", new[] { "Space", "buttonSouth" }, null),
            ("Fire", new[] { "leftButton", "rightTrigger" }, null),
            ("Submit", new[] { "Enter", "buttonSouth" }, null),
            ("Cancel", new[] { "Escape", "buttonEast" }, null),
            ("Pause", new[] { "Escape", "start" }, null),
            ("F_Custom_1", new[] { "F1" }, null),
            ("F_Custom_2", new[] { "F2" }, null),
            ("F_Custom_3", new[] { "F3" }, null),
            ("F_Custom_4", new[] { "F4" }, null),
            ("F_Custom_Debug_CenterFunnyMenu", new[] { "F5" }, null),
            ("ResetAudio", new[] { "F9" }, null),
        };

        /// <summary>
        /// Always true here; in Rewired it stays false until the input manager has finished
        /// initialising.
        /// </summary>
        public static bool isReady => true;
        public static PlayerHelper players { get; } = new PlayerHelper();

        /// <summary>The control InputDriver presses for a Rewired action name: its first positive control.</summary>
        internal static InputControl ControlFor(string actionName)
        {
            int index = ActionIndex(actionName);
            return index < 0 ? null : Controls(s_Actions[index].positive).FirstOrDefault();
        }

        internal static int ActionIndex(string actionName) =>
            Array.FindIndex(s_Actions, a => string.Equals(a.name, actionName, StringComparison.OrdinalIgnoreCase));

        internal static IEnumerable<ButtonControl> Controls(string[] names)
        {
            if (names == null) yield break;
            foreach (string name in names)
            {
                InputControl control = Keyboard.current?.TryGetChildControl(name) ?? Mouse.current?.TryGetChildControl(name)
                    ?? Gamepad.current?.TryGetChildControl(name);
                if (control is ButtonControl button) yield return button;
            }
        }

        public sealed class PlayerHelper
        {
            private readonly List<Player> m_Players = new List<Player> { new Player(0, "Player0") };

            public int playerCount => m_Players.Count;
            public Player GetPlayer(int playerId) => m_Players.FirstOrDefault(p => p.id == playerId);
            public Player GetPlayer(string playerName) => m_Players.FirstOrDefault(p => p.name == playerName);
        }
    }

    public class Player
    {
        internal Player(int id, string name)
        {
            this.id = id;
            this.name = name;
        }

        public int id { get; }
        public string name { get; }

        public bool GetButton(string actionName) => Read(ReInput.ActionIndex(actionName), b => b.isPressed);
        public bool GetButtonDown(string actionName) => Read(ReInput.ActionIndex(actionName), b => b.wasPressedThisFrame);
        public bool GetButtonUp(string actionName) => Read(ReInput.ActionIndex(actionName), b => b.wasReleasedThisFrame);
        /// <summary>
        /// Action ids here are positions in s_Actions (Horizontal is 0, Jump is 2), while Rewired
        /// uses the ids its editor assigns to each action.
        /// </summary>
        public bool GetButton(int actionId) => Read(actionId, b => b.isPressed);
        public bool GetButtonDown(int actionId) => Read(actionId, b => b.wasPressedThisFrame);
        public bool GetButtonUp(int actionId) => Read(actionId, b => b.wasReleasedThisFrame);
        public float GetAxis(string actionName) => Axis(ReInput.ActionIndex(actionName));
        /// <summary>
        /// Returns the same value as GetAxis here; Rewired applies sensitivity and smoothing to
        /// GetAxis and leaves GetAxisRaw unprocessed.
        /// </summary>
        public float GetAxisRaw(string actionName) => Axis(ReInput.ActionIndex(actionName));
        public float GetAxis(int actionId) => Axis(actionId);
        public float GetAxisRaw(int actionId) => Axis(actionId);

        private static bool Read(int index, Func<ButtonControl, bool> test) =>
            index >= 0 && index < ReInput.s_Actions.Length && ReInput.Controls(ReInput.s_Actions[index].positive).Any(test);

        private static float Axis(int index)
        {
            if (index < 0 || index >= ReInput.s_Actions.Length) return 0f;
            float positive = ReInput.Controls(ReInput.s_Actions[index].positive).Select(b => b.ReadValue()).DefaultIfEmpty(0f).Max();
            float negative = ReInput.Controls(ReInput.s_Actions[index].negative).Select(b => b.ReadValue()).DefaultIfEmpty(0f).Max();
            return Math.Max(-1f, Math.Min(1f, positive - negative));
        }
    }
}
