/*
 * Shows a timed popup for changing an input binding. While it is enabled and m_RebindTime is
 * nonzero, it counts down each frame and invokes the cancel event when time runs out. The buttons
 * only forward clicks to their serialized events. UpdateButtons picks the visible buttons in the
 * fixed order clear, replace, reset, cancel, and links them up and down with wrap-around.
 * ResetTimer starts a countdown and focuses the first button, and ShowPopup and HidePopup report
 * visibility to subscribers.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace UI
{
    public partial class RebindPopup : MonoBehaviour
    {
        [SerializeField] public TorvaBexLocalizedText m_Title;
        [SerializeField] public TorvaBexLocalizedText m_RebindPrompt;
        [SerializeField] public TextMeshProUGUI m_CountdownDisplay;
        /// <summary>
        /// Seconds allowed to choose a button; exactly 0 turns off the countdown and the timed
        /// cancel in Update.
        /// </summary>
        [SerializeField] public float m_RebindTime = 10.0f;
        [SerializeField] public Button m_ReplaceButton;
        [SerializeField] public Button m_ClearButton;
        [SerializeField] public Button m_ResetButton;
        [SerializeField] public Button m_CancelButton;

        public bool _bindingExists;
        public bool _isDefaultBinding;

        public GameObject SelectionTarget => gameObject;
        public TorvaBexLocalizedText Title => m_Title;
        public TorvaBexLocalizedText RebindPrompt => m_RebindPrompt;

        public bool BindingExists
        {
            get => _bindingExists;
            set => _bindingExists = value;
        }

        public bool IsDefaultBinding
        {
            get => _isDefaultBinding;
            set => _isDefaultBinding = value;
        }

        /// <summary>
        /// Hidden behind custom add and remove accessors, so outside code can subscribe but only
        /// ShowPopup and HidePopup raise it.
        /// </summary>
        private Action<bool> _onPopupVisibleStatusChanged;

        public event Action<bool> OnPopupVisibleStatusChanged
        {
            add => _onPopupVisibleStatusChanged += value;
            remove => _onPopupVisibleStatusChanged -= value;
        }

        // Use by external methods to signal
        // that we're using a replace and that means that
        // we shouldn't exit on the first input because it's
        // the same input we initiated the process with.
        public bool _replaceActive;
        public bool RebindReplaceActive
        {
            get => _replaceActive;
            set => _replaceActive = value;
        }

        // This special value is for the remaining time on the rebind
        public float _remainingRebindTime;

        // This will be needed to enable and disable selection targets for
        // the purposes of input.
        public List<Button> _activeButtons;

        // Each of these events is hooked up to
        // anything that needs to perform logic using this object. This object's role is merely to provide
        // for the popup and to inform other subscribers of the following events:
        [SerializeField]
        public InteractiveRebindReplaceEvent m_RebindReplaceEvent;
        [SerializeField]
        public InteractiveRebindClearEvent m_RebindClearEvent;
        [SerializeField]
        public InteractiveRebindCanceledEvent m_RebindCancelEvent;
        /// <summary>
        /// Keeps values that scenes or prefabs saved under the old field name.
        /// </summary>
        [SerializeField][FormerlySerializedAs("m_RemoveBindEventEvent")]
        public InteractiveResetRemoveEvent m_ResetBindEventEvent;
        public InteractiveRebindReplaceEvent rebindReplaceEvent => m_RebindReplaceEvent;
        public InteractiveRebindClearEvent rebindClearEvent => m_RebindClearEvent;
        public InteractiveRebindCanceledEvent cancelRebindEvent => m_RebindCancelEvent;
        public InteractiveResetRemoveEvent resetBindEvent => m_ResetBindEventEvent;

        // Methods for cancel button
        public void OnCancelButton()
        {
            m_RebindCancelEvent?.Invoke();
        }

        public void OnResetButton()
        {
            m_ResetBindEventEvent?.Invoke();
        }

        public void OnReplaceButton()
        {
            m_RebindReplaceEvent?.Invoke();
        }

        public void OnClearButton()
        {
            m_RebindClearEvent?.Invoke();
        }

        //Resets the timer and determines which button will be used as default
        public void ResetTimer()
        {
            // Rebuilds the list before selecting, so focus reflects the current flags; a lone
            // cancel button has already reset the timer inside UpdateButtonNavigation.
            UpdateButtons();
            _remainingRebindTime = m_RebindTime;

            // Focus goes to clear if shown, otherwise replace, then reset, then cancel.
            if(_activeButtons.Count > 0 && _activeButtons[0] != null)
            {
                _activeButtons[0].Select();
            }
        }

        // Some events will require that we turn on or off
        // the popup when certain things occur, such as
        // timers, etc.:
        public void ShowPopup()
        {
            // Activating the object runs OnEnable, which rebuilds the buttons before subscribers
            // hear true; deactivating stops Update, so the remaining time is kept.
            SelectionTarget.SetActive(true);

            _onPopupVisibleStatusChanged?.Invoke(true);
        }

        public void HidePopup()
        {
            SelectionTarget.SetActive(false);

            _onPopupVisibleStatusChanged?.Invoke(false);
        }

        // Functions that allow the hiding and showing of the control fields
        // based on if we have a control or if we're doing something like just
        // doing a replacement for an existing binding. The values can be modified
        // by the rebind tool:
        public void OnEnable()
        {
            UpdateButtons();
        }

        public void Update()
        {
            // With m_RebindTime at 0 the text is never updated and cancel is never raised from
            // here.
            if(m_RebindTime != 0.0f)
            {
                // Deduct the time remaining from before we last ran.
                _remainingRebindTime -= Time.deltaTime;

                // If we hit 0 then it's time to cancel the rebind.
                if(_remainingRebindTime <= 0.0f)
                {
                    // Raised on every frame where the remaining time is at or below zero, until
                    // the object is disabled or the time is reset.
                    m_RebindCancelEvent?.Invoke();
                }

                // The cast truncates toward zero, so 3.7 shows 3 and -0.4 after expiry shows 0.
                m_CountdownDisplay.text = ((int)_remainingRebindTime).ToString();
            }
        }

        public void UpdateButtons()
        {
            // Overwrites anything set through RebindReplaceActive; more than one input frame
            // counts as a replace, which hides reset or clear.
            _replaceActive = Global.ReqManager.InputFrames > 1;

            // A default binding can only be reset and a non-default one only cleared. Each branch
            // touches just one button, so the other keeps its earlier state, and the replace
            // button is never toggled here.
            if(IsDefaultBinding)
            {
                m_ResetButton.gameObject.SetActive(!_replaceActive);
            }
            else if(BindingExists && !IsDefaultBinding)
            {
                m_ClearButton.gameObject.SetActive(!_replaceActive);
            }

            // A fresh list on each call; this order sets both the initial focus and the navigation
            // cycle.
            _activeButtons = new List<Button>();

            if(m_ClearButton.gameObject.activeSelf)
            {
                _activeButtons.Add(m_ClearButton);
            }

            if(m_ReplaceButton.gameObject.activeSelf)
            {
                _activeButtons.Add(m_ReplaceButton);
            }

            if(m_ResetButton.gameObject.activeSelf)
            {
                _activeButtons.Add(m_ResetButton);
            }

            // The cancel button should always be active
            _activeButtons.Add(m_CancelButton);

            UpdateButtonNavigation();
        }

        // The following will add and remove buttons based
        // on whether or not their associated functions
        // are available. It will also adjust the auto-navigation to
        // reflext the change in buttons if necessary.
        public void UpdateButtonNavigation()
        {
            // With clear, replace and cancel (count 3), index 0 gets down = 1 (replace) and up =
            // (0+3-1)%3 = 2 (cancel), so navigation wraps; adding buttonCount keeps the index
            // non-negative.
            int buttonCount = _activeButtons.Count;

            for(int index = 0; index < buttonCount; index++)
            {
                Navigation targetNavigation = _activeButtons[index].navigation;

                targetNavigation.mode = Navigation.Mode.Explicit;

                if(_activeButtons[(index + 1) % buttonCount] != null)
                {
                    targetNavigation.selectOnDown = _activeButtons[(index + 1) % buttonCount];
                }
                else
                {
                    targetNavigation.selectOnDown = null;
                }

                if(_activeButtons[(index + buttonCount - 1) % buttonCount] != null)
                {
                    targetNavigation.selectOnUp = _activeButtons[(index + buttonCount - 1) % buttonCount];
                }
                else
                {
                    targetNavigation.selectOnUp = null;
                }

                // Navigation is a struct, so the edited copy must be assigned back to take effect.
                _activeButtons[index].navigation = targetNavigation;
            }

            // Return the count to the single cancel button for the reset only if
            // there's no default and no mapping.
            if(buttonCount == 1)
            {
                // A lone cancel button links to itself up and down, and the countdown restarts
                // from m_RebindTime.
                _remainingRebindTime = m_RebindTime;
            }

        }
    }
}
