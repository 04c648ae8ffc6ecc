// Stand-in for UnityEngine.InputSystem.InputActionRebindingExtensions (Input System): binding overrides
// (apply, remove, save and load as JSON {"bindings":[{"action","id","path","interactions","processors"}]}),
// binding display strings, and the interactive rebind, which takes the next control pressed through InputDriver.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine.InputSystem.Controls;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem
{
    public static class InputActionRebindingExtensions
    {
        // Binding indices below are indices into action.bindings, as in the engine's API.

        private static int MapIndex(InputAction action, int bindingIndex)
        {
            List<int> indices = action.BindingIndices();
            if (bindingIndex < 0 || bindingIndex >= indices.Count) throw new ArgumentOutOfRangeException(nameof(bindingIndex));
            return indices[bindingIndex];
        }

        private static void Modify(InputAction action, int bindingIndex, Func<InputBinding, InputBinding> change)
        {
            int i = MapIndex(action, bindingIndex);
            InputSystem.RaiseActionChange(action, InputActionChange.BoundControlsAboutToChange);
            action.m_Map.m_Bindings[i] = change(action.m_Map.m_Bindings[i]);
            InputSystem.RaiseActionChange(action, InputActionChange.BoundControlsChanged);
        }

        public static int GetBindingIndex(this InputAction action, InputBinding bindingMask) =>
            action.bindings.IndexOf(b => bindingMask.Matches(b));

        public static int GetBindingIndex(this InputAction action, string group = null, string path = null) =>
            action.bindings.IndexOf(b => (group == null || InputBinding.GroupsIntersect(group, b.groups))
                                         && (path == null || InputControl.Same(path, b.path) || InputControl.Same(path, b.effectivePath)));

        public static void ApplyBindingOverride(this InputAction action, int bindingIndex, string path) =>
            Modify(action, bindingIndex, b => { b.overridePath = path; return b; });

        /// <summary>Overrides the path of every binding of the action in the group (and with the path) given.</summary>
        public static void ApplyBindingOverride(this InputAction action, string newPath, string group = null, string path = null)
        {
            ReadOnlyArray<InputBinding> bindings = action.bindings;
            for (int i = 0; i < bindings.Count; i++)
            {
                InputBinding b = bindings[i];
                if (b.isComposite) continue;
                if (group != null && !InputBinding.GroupsIntersect(group, b.groups)) continue;
                if (path != null && !InputControl.Same(path, b.path)) continue;
                action.ApplyBindingOverride(i, newPath);
            }
        }

        public static void RemoveBindingOverride(this InputAction action, int bindingIndex) =>
            Modify(action, bindingIndex, b =>
            {
                b.overridePath = b.overrideInteractions = b.overrideProcessors = null;
                return b;
            });

        public static void RemoveAllBindingOverrides(this InputAction action)
        {
            for (int i = 0; i < action.bindings.Count; i++)
                if (action.bindings[i].hasOverrides) action.RemoveBindingOverride(i);
        }

        public static void RemoveAllBindingOverrides(this IInputActionCollection2 actions)
        {
            foreach (InputAction action in actions) action.RemoveAllBindingOverrides();
        }

        public static string GetBindingDisplayString(this InputAction action, InputBinding.DisplayStringOptions options = 0, string group = null)
        {
            var parts = new List<string>();
            ReadOnlyArray<InputBinding> bindings = action.bindings;
            for (int i = 0; i < bindings.Count; i++)
            {
                if (bindings[i].isPartOfComposite) continue;
                if (group != null && !bindings[i].isComposite && !InputBinding.GroupsIntersect(group, bindings[i].groups)) continue;
                if (group == null && !bindings[i].isComposite && !action.PassesMasks(bindings[i])) continue;
                string text = action.GetBindingDisplayString(i, options);
                if (!string.IsNullOrEmpty(text)) parts.Add(text);
            }
            return string.Join(" | ", parts);
        }

        public static string GetBindingDisplayString(this InputAction action, int bindingIndex, InputBinding.DisplayStringOptions options = 0) =>
            action.GetBindingDisplayString(bindingIndex, out _, out _, options);

        /// <summary>The bound control's name ("Space", "A"); a composite joins its parts ("W/A/S/D").</summary>
        public static string GetBindingDisplayString(this InputAction action, int bindingIndex, out string deviceLayoutName,
            out string controlPath, InputBinding.DisplayStringOptions options = 0)
        {
            ReadOnlyArray<InputBinding> bindings = action.bindings;
            InputBinding binding = bindings[bindingIndex];
            if (!binding.isComposite) return binding.ToDisplayString(out deviceLayoutName, out controlPath, options);
            deviceLayoutName = controlPath = null;
            var parts = new List<string>();
            for (int i = bindingIndex + 1; i < bindings.Count && bindings[i].isPartOfComposite; i++)
            {
                string text = bindings[i].ToDisplayString(out string layout, out _, options);
                deviceLayoutName ??= layout;
                if (!string.IsNullOrEmpty(text) && !parts.Contains(text)) parts.Add(text);
            }
            return string.Join("/", parts);
        }

        public static string SaveBindingOverridesAsJson(this IInputActionCollection2 actions) => SaveOverrides(actions);

        public static void LoadBindingOverridesFromJson(this IInputActionCollection2 actions, string json, bool removeExisting = true) =>
            LoadOverrides(actions, json, removeExisting);

        private static string SaveOverrides(IEnumerable<InputAction> actions)
        {
            var list = new JArray();
            foreach (InputAction action in actions)
            {
                foreach (InputBinding b in action.bindings)
                {
                    if (!b.hasOverrides) continue;
                    list.Add(new JObject
                    {
                        ["action"] = action.ToString(),
                        ["id"] = b.id.ToString(),
                        ["path"] = b.overridePath,
                        ["interactions"] = b.overrideInteractions ?? "",
                        ["processors"] = b.overrideProcessors ?? "",
                    });
                }
            }
            return new JObject { ["bindings"] = list }.ToString(Formatting.None);
        }

        private static void LoadOverrides(IEnumerable<InputAction> actions, string json, bool removeExisting)
        {
            InputAction[] all = actions.ToArray();
            if (removeExisting)
                foreach (InputAction action in all) action.RemoveAllBindingOverrides();
            if (string.IsNullOrEmpty(json)) return;
            JArray entries = JObject.Parse(json)["bindings"] as JArray ?? new JArray();
            foreach (JToken entry in entries)
            {
                InputActionMap.TryParseId((string)entry["id"] ?? "", out Guid id);
                string actionName = (string)entry["action"];
                foreach (InputAction action in all)
                {
                    ReadOnlyArray<InputBinding> bindings = action.bindings;
                    int index = id != Guid.Empty ? bindings.IndexOf(b => b.id == id) : -1;
                    if (index < 0) continue;
                    string path = (string)entry["path"];
                    string interactions = (string)entry["interactions"];
                    string processors = (string)entry["processors"];
                    Modify(action, index, b =>
                    {
                        if (entry["path"] != null && entry["path"].Type != JTokenType.Null) b.overridePath = path;
                        if (!string.IsNullOrEmpty(interactions)) b.overrideInteractions = interactions;
                        if (!string.IsNullOrEmpty(processors)) b.overrideProcessors = processors;
                        return b;
                    });
                    break;
                }
            }
        }

        public static RebindingOperation PerformInteractiveRebinding(this InputAction action, int bindingIndex = -1)
        {
            var operation = new RebindingOperation().WithAction(action);
            if (bindingIndex >= 0) operation.WithTargetBinding(bindingIndex);
            return operation;
        }

        /// <summary>
        /// An interactive rebind: once started, the next control pressed through InputDriver (not excluded, of the
        /// expected type) becomes the override path of the target binding, then OnComplete runs; pressing the
        /// canceling-through control cancels instead.
        /// </summary>
        public sealed class RebindingOperation : IDisposable
        {
            private InputAction m_Action;
            private int m_TargetBinding = -1;
            private string m_BindingGroup;
            private string m_ExpectedControlType;
            private string m_CancelPath;
            private readonly List<string> m_Excluded = new List<string>();
            private readonly List<InputControl> m_Candidates = new List<InputControl>();
            private Action<RebindingOperation> m_OnComplete;
            private Action<RebindingOperation> m_OnCancel;
            private Action<RebindingOperation> m_OnPotentialMatch;
            private Action<RebindingOperation, string> m_OnApplyBinding;

            public InputAction action => m_Action;
            public InputControl selectedControl { get; private set; }
            public ReadOnlyArray<InputControl> candidates => new ReadOnlyArray<InputControl>(m_Candidates.ToArray());
            public string expectedControlType => m_ExpectedControlType;
            public bool started { get; private set; }
            public bool completed { get; private set; }
            public bool canceled { get; private set; }

            public RebindingOperation WithAction(InputAction action) { m_Action = action; return this; }
            public RebindingOperation WithTargetBinding(int bindingIndex) { m_TargetBinding = bindingIndex; return this; }
            public RebindingOperation WithBindingGroup(string group) { m_BindingGroup = group; return this; }
            public RebindingOperation WithExpectedControlType(string layoutName) { m_ExpectedControlType = layoutName; return this; }
            public RebindingOperation WithControlsExcluding(string path) { m_Excluded.Add(path); return this; }
            public RebindingOperation WithCancelingThrough(string binding) { m_CancelPath = binding; return this; }
            public RebindingOperation WithCancelingThrough(InputControl control) { m_CancelPath = control?.path; return this; }
            /// <summary>The engine waits this long for a better match; here the first match is taken at once.</summary>
            public RebindingOperation OnMatchWaitForAnother(float seconds) => this;
            public RebindingOperation OnComplete(Action<RebindingOperation> callback) { m_OnComplete = callback; return this; }
            public RebindingOperation OnCancel(Action<RebindingOperation> callback) { m_OnCancel = callback; return this; }
            public RebindingOperation OnPotentialMatch(Action<RebindingOperation> callback) { m_OnPotentialMatch = callback; return this; }
            public RebindingOperation OnApplyBinding(Action<RebindingOperation, string> callback) { m_OnApplyBinding = callback; return this; }

            public RebindingOperation Start()
            {
                if (started && !completed && !canceled) return this;
                // Unlike the engine's Start, which throws when the action is enabled, this stub
                // has no such check, so an enabled action can be rebound here.
                if (m_Action == null) throw new InvalidOperationException("Must set action to rebind (WithAction) before starting");
                started = true;
                completed = canceled = false;
                selectedControl = null;
                m_Candidates.Clear();
                InputDriver.s_Rebinds.Add(this);
                return this;
            }

            public void Cancel()
            {
                if (!started || completed || canceled) return;
                canceled = true;
                InputDriver.s_Rebinds.Remove(this);
                m_OnCancel?.Invoke(this);
            }

            /// <summary>Applies the first candidate (if any) and finishes the operation.</summary>
            public void Complete()
            {
                if (!started || completed || canceled) return;
                // The engine orders candidates by score and takes the best one; this stub takes
                // whichever control was added first, which is the first matching control in the
                // earliest frame that had a match.
                selectedControl = m_Candidates.FirstOrDefault();
                InputDriver.s_Rebinds.Remove(this);
                completed = true;
                if (selectedControl != null)
                {
                    string path = InputControlPath.PathFor(selectedControl);
                    if (m_OnApplyBinding != null) m_OnApplyBinding(this, path);
                    else Apply(path);
                }
                m_OnComplete?.Invoke(this);
            }

            public void Dispose() => InputDriver.s_Rebinds.Remove(this);

            /// <summary>Called by InputDriver at the start of a frame with the controls pressed in it.</summary>
            internal void OnControlsPressed(List<InputControl> pressed)
            {
                if (m_CancelPath != null && pressed.Any(c => InputControlPath.MatchesPrefix(m_CancelPath, c)))
                {
                    Cancel();
                    return;
                }
                string type = ExpectedType();
                foreach (InputControl control in pressed)
                {
                    if (control.noisy || m_Excluded.Any(p => InputControlPath.MatchesPrefix(p, control))) continue;
                    if (!TypeMatches(type, control)) continue;
                    if (!m_Candidates.Contains(control)) m_Candidates.Add(control);
                }
                if (m_Candidates.Count == 0) return;
                m_OnPotentialMatch?.Invoke(this);
                if (!completed && !canceled && m_Candidates.Count > 0) Complete();
            }

            private int TargetIndex()
            {
                ReadOnlyArray<InputBinding> bindings = m_Action.bindings;
                if (m_TargetBinding >= 0 && m_TargetBinding < bindings.Count) return m_TargetBinding;
                int index = bindings.IndexOf(b => !b.isComposite && (m_BindingGroup == null || InputBinding.GroupsIntersect(m_BindingGroup, b.groups)));
                return index >= 0 ? index : bindings.IndexOf(b => !b.isComposite);
            }

            private string ExpectedType()
            {
                if (!string.IsNullOrEmpty(m_ExpectedControlType)) return m_ExpectedControlType;
                int target = TargetIndex();
                if (target >= 0 && m_Action.bindings[target].isPartOfComposite) return "Button";
                if (!string.IsNullOrEmpty(m_Action.expectedControlType)) return m_Action.expectedControlType;
                return m_Action.type == InputActionType.Button ? "Button" : null;
            }

            private static bool TypeMatches(string type, InputControl control)
            {
                switch (type?.ToLowerInvariant())
                {
                    case null: case "": return true;
                    case "button": case "digital": case "integer": return control is ButtonControl;
                    case "key": return control is KeyControl;
                    case "axis": case "analog": return control is AxisControl;
                    case "vector2": return control is Vector2Control;
                    case "stick": return control is StickControl;
                    case "dpad": return control is DpadControl;
                    default: return InputControl.Same(control.layout, type);
                }
            }

            private void Apply(string path)
            {
                int target = TargetIndex();
                if (target >= 0)
                {
                    m_Action.ApplyBindingOverride(target, path);
                    return;
                }
                InputActionMap map = m_Action.m_Map;
                map.m_Bindings.Add(new InputBinding(path, m_Action.name, m_BindingGroup) { id = Guid.NewGuid() });
            }
        }
    }
}
