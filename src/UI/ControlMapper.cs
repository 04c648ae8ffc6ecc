/*
 * Builds and runs a control rebinding grid, with a row for each binding of each gameplay action
 * and a column for each device class. Open looks up the action maps, builds the grid on the first
 * call and shows the canvas group. It also remembers the current selection, which Close restores.
 * Each cell is a RebindAction that shares one popup and calls back into OnRebindSuccess, which
 * marks the rebinds dirty and refreshes every label. ApplyChanges stores the overrides and clears
 * the dirty flag. ReturnToDefaults drops every override but leaves the flag set until the defaults
 * are applied.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.EventSystems;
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
        /// <summary>
        /// Set by a successful rebind or by ReturnToDefaults, and cleared only by ApplyChanges.
        /// </summary>
        public bool m_isRebindsDirty;        
        public List<RebindAction> rebindActions = new List<RebindAction>();
        [SerializeField]
        public Button m_returnToDefaultsButton;
        [SerializeField]
        public Button m_applyChangesButton;
        public GameObject m_previousSelection;
        /// <summary>
        /// Guards CreateControls, so reopening adds no duplicate cells, headers or button
        /// listeners.
        /// </summary>
        public bool m_controlsCreated;
        public InputDevice inputDeviceUsedToOpenMenu;
        /// <summary>
        /// Sets the column order of headers and cells. RebindAction also uses it to shut out every
        /// other device while a rebind runs.
        /// </summary>
        public static readonly InputDeviceClass[] AvailableColumns = { InputDeviceClass.Keyboard, InputDeviceClass.Mouse, InputDeviceClass.Gamepad };
        /// <summary>
        /// Actions with these two names get no row in the grid.
        /// </summary>
        public const string m_gyroActionName = "GyroOrientation";
        public const string m_gyroDisableActionName = "GyroDisable";
        public InputActionMap cachedGameplayActionMap;
        public InputActionMap cachedUIActionMap;
        public InputActionMap gameplayActionMap;
        public InputActionMap uiActionMap;
        public bool IsOpen => m_isOpen;
        public bool IsRebindsDirty => m_isRebindsDirty;
        public bool IsRebindPopupOpen => RebindPopup.gameObject.activeSelf;

        // Opens the grid: the controls are made the first time, every binding label is refreshed and the
        // first binding takes the selection.
        public void Open()
        {
            // CreateControls walks gameplayActionMap, so the map has to be looked up before the
            // grid is built.
            gameplayActionMap = InputActionAsset.FindActionMap("Gameplay");
            uiActionMap = InputActionAsset.FindActionMap("UI");
            if (!m_controlsCreated)
                CreateControls();
            // Captured before the first cell takes the selection, so Close can hand focus back to
            // whatever had it.
            m_previousSelection = EventSystem.current.currentSelectedGameObject;
            m_isOpen = true;
            CanvasGroup.alpha = 1f;
            CanvasGroup.interactable = CanvasGroup.blocksRaycasts = true;
            RefreshBindings();
            if (rebindActions.Count > 0)
                EventSystem.current.SetSelectedGameObject(rebindActions[0].gameObject);
        }

        public void Close()
        {
            // An open popup is told to cancel first, so the grid does not close with a rebind left
            // pending.
            if (IsRebindPopupOpen)
                RebindPopup.OnCancelButton();
            m_isOpen = false;
            CanvasGroup.alpha = 0f;
            CanvasGroup.interactable = CanvasGroup.blocksRaycasts = false;
            EventSystem.current.SetSelectedGameObject(m_previousSelection);
        }

        // The grid: a heading a column, and a row a binding of each gameplay action (the parts of a
        // composite a row each), its label in the actions column and its binding in each device's column.
        public void CreateControls()
        {
            Instantiate(InputGridHeaderLabel, ActionsHeader).SetKey(LocalisationData.ActionsColumnKey);
            foreach (InputDeviceClass device in AvailableColumns)
                Instantiate(InputGridHeaderLabel, GetHeader(device)).SetKey(LocalisationData.GetColumnKey(device));
            foreach (InputAction action in gameplayActionMap.actions)
            {
                if (action.name == m_gyroActionName || action.name == m_gyroDisableActionName)
                    continue;
                // For a composite, each row gets its own sub-binding label, keyed by the row
                // index, instead of the plain action name.
                bool composite = action.bindings.Any(binding => binding.isComposite);
                // The row count is the largest count of bindings over the devices. For example, 4
                // keyboard parts, 0 mouse bindings and 1 gamepad binding give 4 rows.
                int rows = AvailableColumns.Max(device => GetBindingIndices(action, device).Count);
                for (int row = 0; row < rows; row++)
                {
                    Instantiate(InputGridLabel, ActionLabelColumn).SetKey(composite ? LocalisationData.GetActionSubBindingKey(action.name, row) : LocalisationData.GetActionKey(action.name));
                    foreach (InputDeviceClass device in AvailableColumns)
                    {
                        List<int> indices = GetBindingIndices(action, device);
                        RebindAction cell = Instantiate(InputGridBindLabel, GetColumn(device));
                        cell.m_Action = InputActionReference.Create(action);
                        // A row past this device's bindings gets an empty id. Such a cell resolves
                        // to nothing, shows "---" and ignores clicks. In the 4-row example, every
                        // mouse cell and gamepad rows 1 to 3 are empty.
                        cell.m_BindingId = row < indices.Count ? action.bindings[indices[row]].id.ToString() : "";
                        cell.m_deviceClass = device;
                        cell.m_PreferredBinding = PreferredBindingData.GetPreferredBindingEntry(device, action.name);
                        cell.m_RebindOverlay = RebindPopup;
                        cell.LocalisationData = LocalisationData;
                        cell.m_SuccessRebindEvent.AddListener(OnRebindSuccess);
                        // Cells are added row by row in column order, so index 0 is the first
                        // row's keyboard cell, which Open selects.
                        rebindActions.Add(cell);
                    }
                }
            }
            // Added only once, because CreateControls runs only while m_controlsCreated is false.
            m_returnToDefaultsButton.onClick.AddListener(ReturnToDefaults);
            m_applyChangesButton.onClick.AddListener(ApplyChanges);
            m_controlsCreated = true;
        }

        // The action's own bindings (not composite heads) in the device's control group.
        public static List<int> GetBindingIndices(InputAction action, InputDeviceClass device)
        {
            List<int> indices = new List<int>();
            for (int i = 0; i < action.bindings.Count; i++)
                if (!action.bindings[i].isComposite && (action.bindings[i].groups ?? "").Split(';').Contains(device.ToString()))
                    indices.Add(i);
            return indices;
        }

        /// <summary>
        /// Any class other than Keyboard or Mouse falls through to the gamepad column, and
        /// GetHeader does the same.
        /// </summary>
        public RectTransform GetColumn(InputDeviceClass device) =>
            device == InputDeviceClass.Keyboard ? KeyboardLabelColumn : device == InputDeviceClass.Mouse ? MouseLabelColumn : GamepadLabelColumn;

        public RectTransform GetHeader(InputDeviceClass device) =>
            device == InputDeviceClass.Keyboard ? KeyboardHeader : device == InputDeviceClass.Mouse ? MouseHeader : GamepadHeader;

        public void RefreshBindings()
        {
            foreach (RebindAction rebindAction in rebindActions)
                rebindAction.UpdateBindingDisplay();
        }

        // A binding changed (a key taken from another action changes that one too): every label follows.
        public void OnRebindSuccess(RebindAction rebindAction)
        {
            m_isRebindsDirty = true;
            RefreshBindings();
        }

        // Keeps the rebinds in the prefs (controlOverrideJson), saved in prefs.dat and loaded at the next start.
        public void ApplyChanges()
        {
            // Only the overrides are serialised, so bindings left at their defaults add nothing to
            // the stored JSON.
            GameDataManager.prefs.controlOverrideJson = InputActionAsset.SaveBindingOverridesAsJson();
            GameDataManager.SavePrefs();
            m_isRebindsDirty = false;
        }

        public void ReturnToDefaults()
        {
            // The flag is set rather than cleared, because the saved prefs still hold the old
            // overrides until ApplyChanges runs.
            InputActionAsset.RemoveAllBindingOverrides();
            m_isRebindsDirty = true;
            RefreshBindings();
        }
    }
}
