// Stand-in for UnityEngine.InputSystem.InputBinding and InputControlScheme (Input System): a binding's
// path, override, groups and composite flags; display strings name the bound control ("Space", "A").
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem
{
    public struct InputBinding
    {
        public const char Separator = ';';

        [Flags]
        public enum DisplayStringOptions
        {
            DontUseShortDisplayNames = 1 << 0,
            DontOmitDevice = 1 << 1,
            DontIncludeInteractions = 1 << 2,
            IgnoreBindingOverrides = 1 << 3,
        }

        private string m_Id;

        public InputBinding(string path, string action = null, string groups = null, string processors = null,
            string interactions = null, string name = null)
        {
            this.path = path;
            this.action = action;
            this.groups = groups;
            this.processors = processors;
            this.interactions = interactions;
            this.name = name;
            m_Id = null;
            overridePath = overrideInteractions = overrideProcessors = null;
            isComposite = isPartOfComposite = false;
        }

        public string name { get; set; }
        public string path { get; set; }
        public string overridePath { get; set; }
        public string interactions { get; set; }
        public string overrideInteractions { get; set; }
        public string processors { get; set; }
        public string overrideProcessors { get; set; }
        public string groups { get; set; }
        public string action { get; set; }
        public bool isComposite { get; set; }
        public bool isPartOfComposite { get; set; }

        public Guid id
        {
            get => string.IsNullOrEmpty(m_Id) ? Guid.Empty : new Guid(m_Id);
            set => m_Id = value == Guid.Empty ? null : value.ToString();
        }

        internal string idString => m_Id;

        public string effectivePath => overridePath ?? path;
        public string effectiveInteractions => overrideInteractions ?? interactions;
        public string effectiveProcessors => overrideProcessors ?? processors;
        public bool hasOverrides => overridePath != null || overrideInteractions != null || overrideProcessors != null;

        public static InputBinding MaskByGroup(string group) => new InputBinding { groups = group };
        public static InputBinding MaskByGroups(params string[] groups) =>
            new InputBinding { groups = string.Join(Separator.ToString(), groups.Where(g => !string.IsNullOrEmpty(g))) };

        /// <summary>Whether the given binding matches every property set on this mask.</summary>
        public bool Matches(InputBinding binding)
        {
            if (path != null && !InputControl.Same(path, binding.path) && !InputControl.Same(path, binding.effectivePath)) return false;
            if (action != null && !ActionMatches(action, binding.action)) return false;
            if (name != null && !InputControl.Same(name, binding.name)) return false;
            if (m_Id != null && id != binding.id) return false;
            if (groups != null && !GroupsIntersect(groups, binding.groups)) return false;
            return true;
        }

        private static bool ActionMatches(string mask, string bindingAction)
        {
            if (bindingAction == null) return false;
            if (InputControl.Same(mask, bindingAction)) return true;
            int slash = mask.IndexOf('/');
            return slash >= 0 && InputControl.Same(mask.Substring(slash + 1), bindingAction);
        }

        internal static bool GroupsIntersect(string mask, string bindingGroups)
        {
            if (string.IsNullOrEmpty(bindingGroups)) return false;
            string[] have = bindingGroups.Split(Separator);
            return mask.Split(Separator).Any(g => have.Any(h => InputControl.Same(g, h)));
        }

        public string ToDisplayString(DisplayStringOptions options = 0, InputControl control = null) =>
            ToDisplayString(out _, out _, options, control);

        public string ToDisplayString(out string deviceLayoutName, out string controlPath, DisplayStringOptions options = 0, InputControl control = null)
        {
            // DontIncludeInteractions is never read, so interaction names never appear in the
            // text; the engine adds them, as in "Hold Space", unless that flag is set.
            string shown = (options & DisplayStringOptions.IgnoreBindingOverrides) != 0 ? path : effectivePath;
            if (isComposite)
            {
                deviceLayoutName = controlPath = null;
                string composite = shown ?? "";
                int paren = composite.IndexOf('(');
                return paren >= 0 ? composite.Substring(0, paren) : composite;
            }
            var pathOptions = InputControlPath.HumanReadableStringOptions.None;
            if ((options & DisplayStringOptions.DontOmitDevice) == 0) pathOptions |= InputControlPath.HumanReadableStringOptions.OmitDevice;
            if ((options & DisplayStringOptions.DontUseShortDisplayNames) == 0) pathOptions |= InputControlPath.HumanReadableStringOptions.UseShortNames;
            return InputControlPath.ToHumanReadableString(shown, out deviceLayoutName, out controlPath, pathOptions, control);
        }

        public override string ToString()
        {
            string text = action != null ? action + ":" + effectivePath : effectivePath;
            return string.IsNullOrEmpty(groups) ? text : $"{text} [{groups}]";
        }
    }

    public struct InputControlScheme
    {
        private DeviceRequirement[] m_Requirements;

        public InputControlScheme(string name, IEnumerable<DeviceRequirement> devices = null, string bindingGroup = null)
        {
            this.name = name;
            this.bindingGroup = string.IsNullOrEmpty(bindingGroup) ? name : bindingGroup;
            m_Requirements = devices?.ToArray() ?? Array.Empty<DeviceRequirement>();
        }

        public string name { get; set; }
        public string bindingGroup { get; set; }
        public ReadOnlyArray<DeviceRequirement> deviceRequirements => new ReadOnlyArray<DeviceRequirement>(m_Requirements ?? Array.Empty<DeviceRequirement>());

        /// <summary>Whether any of the scheme's device requirements names the device.</summary>
        public bool SupportsDevice(InputDevice device) =>
            device != null && deviceRequirements.Any(r => InputControlPath.MatchesPrefix(r.controlPath, device));

        public override string ToString() => name;

        public struct DeviceRequirement
        {
            public string controlPath { get; set; }
            public bool isOptional { get; set; }
            public bool isOR { get; set; }
            public bool isAND { get => !isOR; set => isOR = !value; }
            public override string ToString() => controlPath;
        }
    }
}
