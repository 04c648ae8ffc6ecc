// Stand-in for UnityEngine.InputSystem.PlayerInput and UnityEngine.InputSystem.UI.InputSystemUIInputModule
// (Input System): components that hold an actions asset; PlayerInput enables its current action map.
namespace UnityEngine.InputSystem
{
    /// <summary>
    /// Only enables and disables action maps; the library's PlayerInput also sends action messages
    /// or events and pairs devices.
    /// </summary>
    public class PlayerInput : MonoBehaviour
    {
        [SerializeField] private InputActionAsset m_Actions;
        [SerializeField] private string m_DefaultActionMap;
        private InputActionMap m_CurrentActionMap;

        public InputActionAsset actions
        {
            get => m_Actions;
            set
            {
                m_CurrentActionMap?.Disable();
                m_CurrentActionMap = null;
                m_Actions = value;
                if (isActiveAndEnabled) SwitchCurrentActionMap(m_DefaultActionMap);
            }
        }

        public string defaultActionMap { get => m_DefaultActionMap; set => m_DefaultActionMap = value; }

        public InputActionMap currentActionMap
        {
            get => m_CurrentActionMap;
            set
            {
                m_CurrentActionMap?.Disable();
                m_CurrentActionMap = value;
                if (isActiveAndEnabled) m_CurrentActionMap?.Enable();
            }
        }

        public void SwitchCurrentActionMap(string mapNameOrId)
        {
            if (m_Actions == null) return;
            currentActionMap = string.IsNullOrEmpty(mapNameOrId)
                ? (m_Actions.actionMaps.Count > 0 ? m_Actions.actionMaps[0] : null)
                : m_Actions.FindActionMap(mapNameOrId, true);
        }

        public void ActivateInput()
        {
            if (m_CurrentActionMap == null) SwitchCurrentActionMap(m_DefaultActionMap);
            else m_CurrentActionMap.Enable();
        }

        public void DeactivateInput() => m_CurrentActionMap?.Disable();

        private void OnEnable() => ActivateInput();
        private void OnDisable() => DeactivateInput();
    }
}

namespace UnityEngine.InputSystem.UI
{
    /// <summary>
    /// Only stores these values; the library's module is an event-system input module that feeds UI
    /// events from them.
    /// </summary>
    public class InputSystemUIInputModule : MonoBehaviour
    {
        public InputActionAsset actionsAsset { get; set; }
        public InputActionReference point { get; set; }
        public InputActionReference leftClick { get; set; }
        public InputActionReference rightClick { get; set; }
        public InputActionReference middleClick { get; set; }
        public InputActionReference scrollWheel { get; set; }
        public InputActionReference move { get; set; }
        public InputActionReference submit { get; set; }
        public InputActionReference cancel { get; set; }
    }
}
