using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;

using TMPro;
using GameInput;

namespace UI
{
    public partial class RebindAction : MonoBehaviour
    {
        public const string LABEL_REBIND_EMPTY = "---";

        [Tooltip("Reference to action that is to be rebound from the UI.")]
        [SerializeField]
        public InputActionReference m_Action;

        [SerializeField]
        public string m_BindingId;

        public PreferredBindingEntry m_PreferredBinding;

        [SerializeField]
        public InputDeviceClass m_deviceClass = new InputDeviceClass();

        [SerializeField]
        public InputBinding.DisplayStringOptions m_DisplayStringOptions;

        [Tooltip("Text label that will receive the name of the action. Optional. Set to None to have the rebind UI not show a label for the action.")]
        [SerializeField]
        public TextMeshProUGUI m_ActionLabel;
        
        [Tooltip("Text label that will receive the current, formatted binding string.")]
        [SerializeField]
        public TextMeshProUGUI m_BindingText;

        
        [Tooltip("Optional UI that will be shown while a rebind is in progress.")]
        [SerializeField]
        public RebindPopup m_RebindOverlay;

        [Tooltip("Optional text label that will be updated with prompt for user input.")]
        [SerializeField]
        public TorvaBexLocalizedText m_RebindText;
        
        [SerializeField]
        public TorvaBexLocalizedText m_RebindTitle;

        [Tooltip("Event that is triggered when the way the binding is display should be updated. This allows displaying bindings in custom ways, e.g. using images instead of text.")]
        [SerializeField]
        public UpdateBindingUIEvent m_UpdateBindingUIEvent;
        
        [SerializeField]
        public SuccessRebindEvent m_SuccessRebindEvent;

        [Tooltip("Event that is triggered when an interactive rebind is being initiated. This can be used, for example, to implement custom UI behavior while a rebind is in progress. It can also be used to further customize the rebind.")]
        [SerializeField]
        public InteractiveRebindEvent m_RebindStartEvent;
        
        [Tooltip("Event that is triggered when an interactive rebind is complete or has been aborted.")]
        [SerializeField]
        public InteractiveRebindEvent m_RebindStopEvent;

        public InputActionRebindingExtensions.RebindingOperation m_RebindOperation;
        public int m_CreatedBindingIndex = -1;
        public static List<RebindAction> s_RebindActionUIs;

        public ControlMapperRebindLocalisationData LocalisationData { get; set; }

        public event Action RebindInitialized;
    }
}
