using System.Collections.Generic;

using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Controls;
using UnityEngine.UI;

using GameInput;

namespace UI
{
    public class ControlMapper : MonoBehaviour
    {
        public InputActionAsset InputActionAsset;
        public RectTransform ActionLabelColumn;
        public RectTransform KeyboardLabelColumn;
        public RectTransform MouseLabelColumn;
        public RectTransform GamepadLabelColumn;
        public TorvaBexLocalizedText InputGridLabel;
        public RebindAction InputGridBindLabel;
        public RectTransform ActionsHeader;
        public RectTransform KeyboardHeader;
        public RectTransform MouseHeader;
        public RectTransform GamepadHeader;
        public RebindPopup RebindPopup;
        public TorvaBexLocalizedText InputGridHeaderLabel;
        public InputActionPreferredBindingData PreferredBindingData;
        public ControlMapperRebindLocalisationData LocalisationData;
        public CanvasGroup CanvasGroup;        
        public bool m_isOpen;        
        public bool m_isRebindsDirty;        
        public List<RebindAction> rebindActions = new List<RebindAction>();
        [SerializeField]
        public Button m_returnToDefaultsButton;
        [SerializeField]
        public Button m_applyChangesButton;
        public GameObject m_previousSelection;
        public bool m_controlsCreated;
        public InputDevice inputDeviceUsedToOpenMenu;
        public static readonly InputDeviceClass[] AvailableColumns;
        public const string m_gyroActionName = "GyroOrientation";
        public const string m_gyroDisableActionName = "GyroDisable";
        public InputActionMap cachedGameplayActionMap;
        public InputActionMap cachedUIActionMap;
        public InputActionMap gameplayActionMap;
        public InputActionMap uiActionMap;
        public bool IsOpen => m_isOpen;
        public bool IsRebindsDirty => m_isRebindsDirty;
        public bool IsRebindPopupOpen => RebindPopup.gameObject.activeSelf;
    }
}
