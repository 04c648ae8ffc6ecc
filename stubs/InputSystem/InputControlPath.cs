// Stand-in for UnityEngine.InputSystem.InputControlPath (Input System): resolves control paths such as
// "<Keyboard>/space", "<Gamepad>/leftStick/up", "/Mouse/leftButton" or "*/{Submit}" to the controls of the
// current devices (by device layout or name, then control name, alias or {usage}, case-insensitive).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public static class InputControlPath
    {
        [Flags]
        public enum HumanReadableStringOptions
        {
            None = 0,
            OmitDevice = 1 << 1,
            UseShortNames = 1 << 2,
        }

        public const char Separator = '/';

        /// <summary>
        /// Resolve keeps the controls it finds for each path string here until ClearCache, so a
        /// cached path gives the controls found on its first lookup, whereas the library matches
        /// paths against the current devices on every call.
        /// </summary>
        private static readonly Dictionary<string, InputControl[]> s_Cache = new Dictionary<string, InputControl[]>();

        public static string ToHumanReadableString(string path, HumanReadableStringOptions options = HumanReadableStringOptions.None, InputControl control = null) =>
            ToHumanReadableString(path, out _, out _, options, control);

        public static string ToHumanReadableString(string path, out string deviceLayoutName, out string controlPath,
            HumanReadableStringOptions options = HumanReadableStringOptions.None, InputControl control = null)
        {
            deviceLayoutName = null;
            controlPath = null;
            if (string.IsNullOrEmpty(path)) return "";
            Split(path, out string devicePart, out string[] parts);
            deviceLayoutName = devicePart.Trim('<', '>', '/');
            int brace = deviceLayoutName.IndexOf('{');
            if (brace >= 0) deviceLayoutName = deviceLayoutName.Substring(0, brace);
            controlPath = string.Join("/", parts);
            bool shortNames = (options & HumanReadableStringOptions.UseShortNames) != 0;

            var names = new List<string>();
            // Names come from a connected device of the layout, or from the given control's
            // device; with none, each part is only capitalized and split at capitals, while the
            // library reads display names from the layout itself.
            InputControl current = control?.device ?? Resolve("<" + deviceLayoutName + ">").FirstOrDefault();
            foreach (string part in parts)
            {
                current = current?.FindChild(part);
                string name = current == null
                    ? Humanize(part.Trim('{', '}'))
                    : (shortNames && current.shortDisplayName != null ? current.shortDisplayName : current.displayName);
                names.Add(name);
            }
            string text = string.Join("/", names);
            if (deviceLayoutName == "*" || deviceLayoutName.Length == 0 || (options & HumanReadableStringOptions.OmitDevice) != 0)
                return text.Length > 0 ? text : Humanize(deviceLayoutName);
            return text.Length > 0 ? $"{text} [{Humanize(deviceLayoutName)}]" : Humanize(deviceLayoutName);
        }

        /// <summary>Whether the control is exactly one the path names.</summary>
        public static bool Matches(string expected, InputControl control) =>
            control != null && Array.IndexOf(Resolve(expected), control) >= 0;

        /// <summary>Whether the control is one the path names or lies under one ("&lt;Mouse&gt;" matches every mouse control).</summary>
        public static bool MatchesPrefix(string expected, InputControl control)
        {
            InputControl[] found = Resolve(expected);
            for (InputControl c = control; c != null; c = c.parent)
                if (Array.IndexOf(found, c) >= 0) return true;
            return false;
        }

        /// <summary>The path that names this control on any device of its layout: "&lt;Keyboard&gt;/space".</summary>
        internal static string PathFor(InputControl control)
        {
            if (control == null) return null;
            string full = control.path;
            string device = "/" + control.device.name;
            string rest = full.Length > device.Length ? full.Substring(device.Length) : "";
            return "<" + control.device.layout + ">" + rest;
        }

        internal static InputControl[] Resolve(string path)
        {
            if (string.IsNullOrEmpty(path)) return Array.Empty<InputControl>();
            if (s_Cache.TryGetValue(path, out InputControl[] cached)) return cached;
            Split(path, out string devicePart, out string[] parts);
            var result = new List<InputControl>();
            foreach (InputDevice device in InputSystem.s_Devices)
            {
                if (!DeviceMatches(devicePart, device)) continue;
                InputControl current = device;
                foreach (string part in parts)
                {
                    current = current.FindChild(part);
                    if (current == null) break;
                }
                if (current != null) result.Add(current);
            }
            return s_Cache[path] = result.ToArray();
        }

        internal static void ClearCache() => s_Cache.Clear();

        private static void Split(string path, out string devicePart, out string[] parts)
        {
            string[] all = path.Split('/');
            if (path.StartsWith("/"))
            {
                devicePart = all.Length > 1 ? "/" + all[1] : "/";
                parts = all.Skip(2).Where(p => p.Length > 0).ToArray();
            }
            else
            {
                devicePart = all[0];
                parts = all.Skip(1).Where(p => p.Length > 0).ToArray();
            }
        }

        private static bool DeviceMatches(string devicePart, InputDevice device)
        {
            if (devicePart == "*") return true;
            if (devicePart.StartsWith("/")) return InputControl.Same(devicePart.Substring(1), device.name);
            if (!devicePart.StartsWith("<")) return false;
            int end = devicePart.IndexOf('>');
            // Only the layout between the angle brackets counts: a usage after it, as in
            // "<XRController>{LeftHand}", is ignored here, whereas the library also requires the
            // device to have that usage.
            string layout = end > 0 ? devicePart.Substring(1, end - 1) : devicePart.Substring(1);
            return device.IsLayout(layout);
        }

        internal static string Humanize(string name)
        {
            if (string.IsNullOrEmpty(name)) return "";
            var text = new System.Text.StringBuilder();
            text.Append(char.ToUpperInvariant(name[0]));
            for (int i = 1; i < name.Length; i++)
            {
                if (char.IsUpper(name[i]) && !char.IsUpper(name[i - 1])) text.Append(' ');
                text.Append(name[i]);
            }
            return text.ToString();
        }
    }
}
