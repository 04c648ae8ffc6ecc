// Stand-in for UnityEngine.InputSystem.InputActionMap, InputActionAsset, InputActionReference and the
// IInputActionCollection interfaces (Input System). An asset is read from and written to the JSON format of
// .inputactions files and generated wrappers: {"name","maps":[{"name","id","actions":[..],"bindings":[..]}],
// "controlSchemes":[{"name","bindingGroup","devices":[{"devicePath","isOptional","isOR"}]}]}.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem
{
    public interface IInputActionCollection : IEnumerable<InputAction>
    {
        InputBinding? bindingMask { get; set; }
        ReadOnlyArray<InputDevice>? devices { get; set; }
        ReadOnlyArray<InputControlScheme> controlSchemes { get; }
        bool Contains(InputAction action);
        void Enable();
        void Disable();
    }

    public interface IInputActionCollection2 : IInputActionCollection
    {
        IEnumerable<InputBinding> bindings { get; }
        InputAction FindAction(string actionNameOrId, bool throwIfNotFound = false);
        int FindBinding(InputBinding mask, out InputAction action);
    }

    public sealed class InputActionMap : IInputActionCollection2, IDisposable
    {
        internal string m_Name;
        internal Guid m_Id;
        internal InputActionAsset m_Asset;
        internal bool m_Singleton;
        internal readonly List<InputAction> m_Actions = new List<InputAction>();
        internal readonly List<InputBinding> m_Bindings = new List<InputBinding>();
        internal Action<InputAction.CallbackContext> m_ActionTriggered;
        private ReadOnlyArray<InputDevice>? m_Devices;

        public InputActionMap(string name = null)
        {
            m_Name = name;
            m_Id = Guid.NewGuid();
        }

        public string name => m_Name;
        public Guid id => m_Id;
        public InputActionAsset asset => m_Asset;
        public ReadOnlyArray<InputAction> actions => new ReadOnlyArray<InputAction>(m_Actions.ToArray());
        public ReadOnlyArray<InputBinding> bindings => new ReadOnlyArray<InputBinding>(m_Bindings.ToArray());
        IEnumerable<InputBinding> IInputActionCollection2.bindings => m_Bindings.ToArray();
        public bool enabled => m_Actions.Any(a => a.enabled);
        /// <summary>
        /// The mask is only stored in this stub and changes nothing else here; in the Input System,
        /// a binding mask set on a map limits which of its bindings resolve to controls.
        /// </summary>
        public InputBinding? bindingMask { get; set; }

        public ReadOnlyArray<InputDevice>? devices
        {
            get => m_Devices ?? m_Asset?.devices;
            set => m_Devices = value;
        }

        public ReadOnlyArray<InputControlScheme> controlSchemes =>
            m_Asset != null ? m_Asset.controlSchemes : new ReadOnlyArray<InputControlScheme>(Array.Empty<InputControlScheme>());

        public event Action<InputAction.CallbackContext> actionTriggered
        {
            add => m_ActionTriggered += value;
            remove => m_ActionTriggered -= value;
        }

        public InputAction this[string actionNameOrId] =>
            FindAction(actionNameOrId) ?? throw new KeyNotFoundException($"Cannot find action '{actionNameOrId}' in '{this}'");

        public void Enable()
        {
            foreach (InputAction action in m_Actions.ToArray()) action.Enable();
            InputSystem.RaiseActionChange(this, InputActionChange.ActionMapEnabled);
        }

        public void Disable()
        {
            foreach (InputAction action in m_Actions.ToArray()) action.Disable();
            InputSystem.RaiseActionChange(this, InputActionChange.ActionMapDisabled);
        }

        public InputAction FindAction(string actionNameOrId, bool throwIfNotFound = false)
        {
            InputAction found = null;
            if (!string.IsNullOrEmpty(actionNameOrId))
            {
                string key = actionNameOrId;
                int slash = key.IndexOf('/');
                if (slash >= 0 && InputControl.Same(key.Substring(0, slash), m_Name)) key = key.Substring(slash + 1);
                found = m_Actions.FirstOrDefault(a => InputControl.Same(a.name, key))
                    ?? (TryParseId(key, out Guid id) ? m_Actions.FirstOrDefault(a => a.id == id) : null);
            }
            if (found == null && throwIfNotFound)
                throw new ArgumentException($"No action '{actionNameOrId}' in '{this}'", nameof(actionNameOrId));
            return found;
        }

        public int FindBinding(InputBinding mask, out InputAction action)
        {
            foreach (InputAction candidate in m_Actions)
            {
                int index = candidate.bindings.IndexOf(b => mask.Matches(b));
                if (index >= 0) { action = candidate; return index; }
            }
            action = null;
            return -1;
        }

        public bool Contains(InputAction action) => action != null && m_Actions.Contains(action);
        public IEnumerator<InputAction> GetEnumerator() => m_Actions.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public void Dispose() => Disable();
        public override string ToString() => m_Asset != null ? $"{m_Asset.name}:{m_Name}" : m_Name ?? "<Unnamed Action Map>";

        internal static bool TryParseId(string text, out Guid id) => Guid.TryParse(text.Trim('{', '}'), out id);

        internal InputAction AddAction(string name, InputActionType type, Guid id)
        {
            var action = new InputAction(this, name, type, id);
            m_Actions.Add(action);
            return action;
        }
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class InputActionAsset : ScriptableObject, IInputActionCollection2
    {
        internal readonly List<InputActionMap> m_Maps = new List<InputActionMap>();
        internal readonly List<InputControlScheme> m_Schemes = new List<InputControlScheme>();

        public ReadOnlyArray<InputActionMap> actionMaps => new ReadOnlyArray<InputActionMap>(m_Maps.ToArray());
        public ReadOnlyArray<InputControlScheme> controlSchemes => new ReadOnlyArray<InputControlScheme>(m_Schemes.ToArray());
        /// <summary>
        /// This mask is only stored in this stub; the asset's maps never read it. In the Input
        /// System, a binding mask set on an asset limits which bindings resolve in all of its maps.
        /// </summary>
        public InputBinding? bindingMask { get; set; }
        public ReadOnlyArray<InputDevice>? devices { get; set; }
        public bool enabled => m_Maps.Any(m => m.enabled);
        public IEnumerable<InputBinding> bindings => m_Maps.SelectMany(m => m.m_Bindings).ToArray();

        public InputAction this[string actionNameOrId] =>
            FindAction(actionNameOrId) ?? throw new KeyNotFoundException($"Cannot find action '{actionNameOrId}' in '{name}'");

        public InputActionMap FindActionMap(string nameOrId, bool throwIfNotFound = false)
        {
            InputActionMap found = string.IsNullOrEmpty(nameOrId) ? null
                : m_Maps.FirstOrDefault(m => InputControl.Same(m.name, nameOrId))
                  ?? (InputActionMap.TryParseId(nameOrId, out Guid id) ? m_Maps.FirstOrDefault(m => m.id == id) : null);
            if (found == null && throwIfNotFound)
                throw new ArgumentException($"Cannot find action map '{nameOrId}' in '{name}'", nameof(nameOrId));
            return found;
        }

        /// <summary>Finds "Map/Action", an action name in any map, or an action id.</summary>
        public InputAction FindAction(string actionNameOrId, bool throwIfNotFound = false)
        {
            InputAction found = null;
            if (!string.IsNullOrEmpty(actionNameOrId))
            {
                int slash = actionNameOrId.IndexOf('/');
                if (slash >= 0)
                    found = FindActionMap(actionNameOrId.Substring(0, slash))?.FindAction(actionNameOrId.Substring(slash + 1));
                found ??= m_Maps.Select(m => m.FindAction(actionNameOrId)).FirstOrDefault(a => a != null);
            }
            if (found == null && throwIfNotFound)
                throw new ArgumentException($"No action '{actionNameOrId}' in '{name}'", nameof(actionNameOrId));
            return found;
        }

        public int FindBinding(InputBinding mask, out InputAction action)
        {
            foreach (InputActionMap map in m_Maps)
            {
                int index = map.FindBinding(mask, out action);
                if (index >= 0) return index;
            }
            action = null;
            return -1;
        }

        public int FindControlSchemeIndex(string name) => m_Schemes.FindIndex(s => InputControl.Same(s.name, name));

        public InputControlScheme? FindControlScheme(string name)
        {
            int index = FindControlSchemeIndex(name);
            return index < 0 ? (InputControlScheme?)null : m_Schemes[index];
        }

        public bool Contains(InputAction action) => action != null && m_Maps.Any(m => m.Contains(action));
        public IEnumerator<InputAction> GetEnumerator() => m_Maps.SelectMany(m => m.m_Actions).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public void Enable()
        {
            foreach (InputActionMap map in m_Maps.ToArray()) map.Enable();
        }

        public void Disable()
        {
            foreach (InputActionMap map in m_Maps.ToArray()) map.Disable();
        }

        // An .inputactions JSON file read into an asset by Newtonsoft (Resources.Load) lands here, then loads.
        [JsonProperty("name")] private string JsonName { get => name; set => name = value; }
        [JsonProperty("maps")] private JArray JsonMaps { get => null; set => m_JsonMaps = value; }
        [JsonProperty("controlSchemes")] private JArray JsonSchemes { get => null; set => m_JsonSchemes = value; }
        private JArray m_JsonMaps, m_JsonSchemes;

        [System.Runtime.Serialization.OnDeserialized]
        private void OnJsonRead(System.Runtime.Serialization.StreamingContext context)
        {
            if (m_JsonMaps == null && m_JsonSchemes == null) return;
            var root = new JObject { ["maps"] = m_JsonMaps ?? new JArray(), ["controlSchemes"] = m_JsonSchemes ?? new JArray() };
            m_JsonMaps = m_JsonSchemes = null;
            string keepName = name;
            LoadFromJson(root.ToString());
            name = keepName;
        }

        public static InputActionAsset FromJson(string json)
        {
            var asset = CreateInstance<InputActionAsset>();
            asset.LoadFromJson(json);
            return asset;
        }

        /// <summary>Replaces the asset's maps and control schemes with those of the JSON text.</summary>
        public void LoadFromJson(string json)
        {
            Disable();
            m_Maps.Clear();
            m_Schemes.Clear();
            JObject root = JObject.Parse(json);
            if (root["name"] != null) name = (string)root["name"];
            foreach (JToken jm in Items(root, "maps"))
            {
                var map = new InputActionMap((string)jm["name"]) { m_Asset = this };
                if (InputActionMap.TryParseId((string)jm["id"] ?? "", out Guid mapId)) map.m_Id = mapId;
                foreach (JToken ja in Items(jm, "actions"))
                {
                    Enum.TryParse((string)ja["type"] ?? "Value", true, out InputActionType type);
                    InputActionMap.TryParseId((string)ja["id"] ?? "", out Guid actionId);
                    InputAction action = map.AddAction((string)ja["name"], type, actionId);
                    action.expectedControlType = Text(ja, "expectedControlType");
                    action.processors = Text(ja, "processors");
                    action.interactions = Text(ja, "interactions");
                    action.wantsInitialStateCheck = (bool?)ja["initialStateCheck"] ?? false;
                }
                foreach (JToken jb in Items(jm, "bindings"))
                {
                    var binding = new InputBinding((string)jb["path"] ?? "", Text(jb, "action"), Text(jb, "groups"),
                        Text(jb, "processors"), Text(jb, "interactions"), Text(jb, "name"))
                    {
                        isComposite = (bool?)jb["isComposite"] ?? false,
                        isPartOfComposite = (bool?)jb["isPartOfComposite"] ?? false,
                    };
                    binding.id = InputActionMap.TryParseId((string)jb["id"] ?? "", out Guid bindingId) ? bindingId : Guid.NewGuid();
                    map.m_Bindings.Add(binding);
                }
                m_Maps.Add(map);
            }
            foreach (JToken js in Items(root, "controlSchemes"))
            {
                var requirements = Items(js, "devices").Select(jd => new InputControlScheme.DeviceRequirement
                {
                    controlPath = (string)jd["devicePath"],
                    isOptional = (bool?)jd["isOptional"] ?? false,
                    isOR = (bool?)jd["isOR"] ?? false,
                });
                m_Schemes.Add(new InputControlScheme((string)js["name"], requirements, (string)js["bindingGroup"]));
            }
        }

        public string ToJson()
        {
            var root = new JObject
            {
                ["name"] = name,
                ["maps"] = new JArray(m_Maps.Select(map => new JObject
                {
                    ["name"] = map.name,
                    ["id"] = map.id.ToString(),
                    ["actions"] = new JArray(map.m_Actions.Select(a => new JObject
                    {
                        ["name"] = a.name,
                        ["type"] = a.type.ToString(),
                        ["id"] = a.id.ToString(),
                        ["expectedControlType"] = a.expectedControlType ?? "",
                        ["processors"] = a.processors ?? "",
                        ["interactions"] = a.interactions ?? "",
                        ["initialStateCheck"] = a.wantsInitialStateCheck,
                    })),
                    ["bindings"] = new JArray(map.m_Bindings.Select(b => new JObject
                    {
                        ["name"] = b.name ?? "",
                        ["id"] = b.id.ToString(),
                        ["path"] = b.path ?? "",
                        ["interactions"] = b.interactions ?? "",
                        ["processors"] = b.processors ?? "",
                        ["groups"] = b.groups ?? "",
                        ["action"] = b.action ?? "",
                        ["isComposite"] = b.isComposite,
                        ["isPartOfComposite"] = b.isPartOfComposite,
                    })),
                })),
                ["controlSchemes"] = new JArray(m_Schemes.Select(s => new JObject
                {
                    ["name"] = s.name,
                    ["bindingGroup"] = s.bindingGroup,
                    ["devices"] = new JArray(s.deviceRequirements.Select(d => new JObject
                    {
                        ["devicePath"] = d.controlPath,
                        ["isOptional"] = d.isOptional,
                        ["isOR"] = d.isOR,
                    })),
                })),
            };
            return root.ToString(Formatting.Indented);
        }

        private static IEnumerable<JToken> Items(JToken token, string key) => token[key] as JArray ?? new JArray();

        private static string Text(JToken token, string key)
        {
            string value = (string)token[key];
            return string.IsNullOrEmpty(value) ? null : value;
        }
    }

    public class InputActionReference : ScriptableObject
    {
        private InputActionAsset m_Asset;
        private InputAction m_Action;

        public InputActionAsset asset => m_Asset;
        public InputAction action => m_Action;

        /// <summary>
        /// This stub accepts an action whose map has no asset and leaves the reference's asset
        /// null. The Input System throws InvalidOperationException for an action that is not part
        /// of an InputActionAsset. A null action clears the reference in both.
        /// </summary>
        public void Set(InputAction action)
        {
            m_Action = action;
            m_Asset = action?.actionMap?.asset;
            name = action?.ToString() ?? "";
        }

        public static InputActionReference Create(InputAction action)
        {
            if (action == null) return null;
            var reference = CreateInstance<InputActionReference>();
            reference.Set(action);
            return reference;
        }

        public static implicit operator InputAction(InputActionReference reference) => reference?.action;
        public override string ToString() => m_Action != null ? m_Action.ToString() : base.ToString();
    }
}
