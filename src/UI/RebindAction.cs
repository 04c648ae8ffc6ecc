/*
 * Runs one grid cell, tied to one binding id of one action for one device class. A click starts an
 * interactive rebind that accepts only that device's controls. The chosen control is applied at
 * once, unless another enabled cell of the same device already has that effective path. In that
 * case the popup waits for replace, which takes the control from the other cell, or for cancel.
 * Enabled cells register in a static list that this conflict search reads. Replace, clear, reset
 * and cancel all end in FinishRebind, which disposes the operation, hides the popup, refreshes the
 * label and raises the success event only when a binding changed.
 */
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
        /// <summary>
        /// Shown when the binding id does not resolve or the display string is empty, as it is for
        /// a cleared binding.
        /// </summary>
        public const string LABEL_REBIND_EMPTY = "---";

        [Tooltip("Reference to action that is to be rebound from the UI.")]
        [SerializeField]
        public InputActionReference m_Action;

        /// <summary>
        /// A Guid string. Empty means the cell has no binding, and a malformed value makes new Guid
        /// throw in ResolveActionAndBinding.
        /// </summary>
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

        /// <summary>
        /// Null while no rebind is running. FinishRebind clears it.
        /// </summary>
        public InputActionRebindingExtensions.RebindingOperation m_RebindOperation;
        public int m_CreatedBindingIndex = -1;
        /// <summary>
        /// Shared by every cell, created on the first OnEnable. Only enabled cells are in it, so
        /// only they count as conflicts.
        /// </summary>
        public static List<RebindAction> s_RebindActionUIs;

        public ControlMapperRebindLocalisationData LocalisationData { get; set; }

        public event Action RebindInitialized;

        // The key chosen while it is bound to another action: the popup's replace takes it from that one.
        public string m_PendingPath;
        public RebindAction m_PendingOwner;

        public void OnEnable()
        {
            if (s_RebindActionUIs == null)
                s_RebindActionUIs = new List<RebindAction>();
            s_RebindActionUIs.Add(this);
            RebindInitialized?.Invoke();
        }

        public void OnDisable()
        {
            s_RebindActionUIs.Remove(this);
        }

        // The action and the index of the binding with m_BindingId among its bindings (-1 when none).
        public bool ResolveActionAndBinding(out InputAction action, out int bindingIndex)
        {
            action = m_Action != null ? m_Action.action : null;
            bindingIndex = -1;
            if (action == null || string.IsNullOrEmpty(m_BindingId))
                return false;
            // With duplicate ids the loop keeps the last match, since it does not stop early.
            Guid bindingId = new Guid(m_BindingId);
            for (int i = 0; i < action.bindings.Count; i++)
                if (action.bindings[i].id == bindingId)
                    bindingIndex = i;
            return bindingIndex >= 0;
        }

        public void UpdateBindingDisplay()
        {
            string displayString = "";
            string deviceLayoutName = null;
            string controlPath = null;
            if (ResolveActionAndBinding(out InputAction action, out int bindingIndex))
                displayString = action.GetBindingDisplayString(bindingIndex, out deviceLayoutName, out controlPath, m_DisplayStringOptions);
            // A binding overridden with an empty path gives an empty display string, so cleared
            // bindings show "---".
            if (string.IsNullOrEmpty(displayString))
                displayString = LABEL_REBIND_EMPTY;
            m_BindingText.text = displayString;
            // The layout and path stay null when the binding did not resolve.
            m_UpdateBindingUIEvent?.Invoke(this, displayString, deviceLayoutName, controlPath);
        }

        // The click on the binding: the popup asks for the device's next control, with its countdown and
        // the clear, reset and cancel buttons, and the popup's events act on this binding.
        public void StartInteractiveRebind()
        {
            if (!ResolveActionAndBinding(out InputAction action, out int bindingIndex))
                return;
            InputBinding binding = action.bindings[bindingIndex];
            // An empty effective path means the binding is unbound or was cleared with an empty
            // override.
            m_RebindOverlay.BindingExists = !string.IsNullOrEmpty(binding.effectivePath);
            m_RebindOverlay.IsDefaultBinding = !binding.hasOverrides;
            // A composite part's label uses its position among this device's binding indices, the
            // same row index CreateControls used. Keyboard indices [2,3,4,5] with bindingIndex 4
            // give sub-binding 2.
            m_RebindOverlay.Title.SetKey(binding.isPartOfComposite ? LocalisationData.GetActionSubBindingKey(action.name, ControlMapper.GetBindingIndices(action, m_deviceClass).IndexOf(bindingIndex)) : LocalisationData.GetActionKey(action.name));
            m_RebindOverlay.RebindPrompt.SetKey(m_PreferredBinding != null && m_PreferredBinding.IsBindingTypeCompositable()
                ? LocalisationData.GetAxisOnlyRebindMessageKey(m_deviceClass) : LocalisationData.GetRebindMessageKey(m_deviceClass));
            // The popup is shared by every cell, so earlier listeners are removed. Otherwise a
            // previous cell's handlers would also act on this popup's buttons.
            m_RebindOverlay.rebindReplaceEvent.RemoveAllListeners();
            m_RebindOverlay.rebindReplaceEvent.AddListener(ReplaceBinding);
            m_RebindOverlay.rebindClearEvent.RemoveAllListeners();
            m_RebindOverlay.rebindClearEvent.AddListener(ClearBinding);
            m_RebindOverlay.resetBindEvent.RemoveAllListeners();
            m_RebindOverlay.resetBindEvent.AddListener(ResetToDefault);
            m_RebindOverlay.cancelRebindEvent.RemoveAllListeners();
            m_RebindOverlay.cancelRebindEvent.AddListener(CancelRebind);
            // Clears any path left over, so pressing replace before a control is chosen does
            // nothing.
            m_PendingPath = null;
            m_RebindOverlay.ShowPopup();
            m_RebindOverlay.ResetTimer();

            // OnApplyBinding replaces the operation's own applying, so OnControlChosen decides
            // whether and where the path is written. Escape cancels through OnCancel, which
            // finishes without a change.
            m_RebindOperation = action.PerformInteractiveRebinding(bindingIndex)
                .WithCancelingThrough("<Keyboard>/escape")
                .OnApplyBinding((operation, path) => OnControlChosen(path))
                .OnCancel(operation => FinishRebind(false));
            // Every other device's layout is excluded. A Mouse cell, for example, ignores
            // "<Keyboard>" and "<Gamepad>".
            foreach (InputDeviceClass other in ControlMapper.AvailableColumns)
                if (other != m_deviceClass)
                    m_RebindOperation.WithControlsExcluding("<" + other + ">");
            // Raised before Start, so listeners can still adjust the operation.
            m_RebindStartEvent?.Invoke(this, m_RebindOperation);
            m_RebindOperation.Start();
        }

        // A control not bound elsewhere on this device becomes the binding; one bound to another action
        // waits for the popup: replace takes it from that action, cancel (or the countdown) refuses it.
        public void OnControlChosen(string path)
        {
            // Compares by exact string equality against the effective path of every other
            // registered cell of the same device class.
            m_PendingOwner = s_RebindActionUIs.Find(other => other != this && other.m_deviceClass == m_deviceClass && other.GetEffectivePath() == path);
            m_PendingPath = path;
            if (m_PendingOwner == null)
            {
                // With no conflict the path is applied at once, and ReplaceBinding then finishes
                // the rebind.
                ReplaceBinding();
                return;
            }
            // With a conflict the popup switches to replace mode, and its countdown restarts for
            // the choice.
            m_RebindOverlay.RebindReplaceActive = true;
            m_RebindOverlay.ResetTimer();
        }

        public string GetEffectivePath()
        {
            // Null for an unresolved cell, so empty cells never match a chosen path.
            return ResolveActionAndBinding(out InputAction action, out int bindingIndex) ? action.bindings[bindingIndex].effectivePath : null;
        }

        public void ReplaceBinding()
        {
            // With no chosen path, or no binding of its own to write to, the cell does nothing and
            // the popup stays open.
            if (m_PendingPath == null || !ResolveActionAndBinding(out InputAction action, out int bindingIndex))
                return;
            if (m_PendingOwner != null && m_PendingOwner.ResolveActionAndBinding(out InputAction otherAction, out int otherIndex))
                otherAction.ApplyBindingOverride(otherIndex, "");
            action.ApplyBindingOverride(bindingIndex, m_PendingPath);
            FinishRebind(true);
        }

        public void ClearBinding()
        {
            if (ResolveActionAndBinding(out InputAction action, out int bindingIndex))
                action.ApplyBindingOverride(bindingIndex, "");
            FinishRebind(true);
        }

        public void ResetToDefault()
        {
            if (ResolveActionAndBinding(out InputAction action, out int bindingIndex))
                action.RemoveBindingOverride(bindingIndex);
            FinishRebind(true);
        }

        public void CancelRebind()
        {
            // A running operation is cancelled, and its OnCancel then calls FinishRebind(false).
            // When the operation is absent or has already finished, as while waiting on the
            // replace choice, the cell finishes directly.
            if (m_RebindOperation != null && !m_RebindOperation.completed && !m_RebindOperation.canceled)
                m_RebindOperation.Cancel();
            else
                FinishRebind(false);
        }

        public void FinishRebind(bool changed)
        {
            // The field is cleared before the events run, so the cell reports no rebind in
            // progress by the time listeners are called.
            InputActionRebindingExtensions.RebindingOperation operation = m_RebindOperation;
            m_RebindOperation = null;
            operation?.Dispose();
            m_PendingPath = null;
            m_PendingOwner = null;
            m_RebindOverlay.RebindReplaceActive = false;
            // HidePopup is called only while the popup is still shown.
            if (m_RebindOverlay.gameObject.activeSelf)
                m_RebindOverlay.HidePopup();
            UpdateBindingDisplay();
            // Only a real change raises the success event, which the grid uses to mark rebinds
            // dirty and refresh every label.
            if (changed)
                m_SuccessRebindEvent?.Invoke(this);
            m_RebindStopEvent?.Invoke(this, operation);
        }
    }
}
