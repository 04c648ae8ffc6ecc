// The rebind screen's part of the menu scene: the control mapper over the scene's PlayerInput actions,
// its heading and binding columns, the label prefabs it fills them from, the rebind popup with its
// buttons, and the data assets in src/Resources/Options that label the grid.
using UnityEngine;
using UnityEngine.UI;

public static partial class Boot
{
    static void BuildRebindScreen(MainMenu menu, UnityEngine.InputSystem.PlayerInput playerInput)
    {
        UI.ControlMapper mapper = Child<UI.ControlMapper>(menu._screenOptionsRebind.transform, "ControlMapper");
        menu._screenOptionsRebind.ControlMapper = mapper;
        mapper.InputActionAsset = playerInput.actions;
        mapper.LocalisationData = Resources.Load<ControlMapperRebindLocalisationData>("Options/ControlMapperRebindLocalisationData");
        mapper.PreferredBindingData = Resources.Load<InputActionPreferredBindingData>("Options/InputActionPreferredBindingData");
        mapper.ActionsHeader = Child<RectTransform>(mapper.transform, "ActionsHeader");
        mapper.ActionLabelColumn = Child<RectTransform>(mapper.transform, "Actions");
        mapper.KeyboardHeader = Child<RectTransform>(mapper.transform, "KeyboardHeader");
        mapper.KeyboardLabelColumn = Child<RectTransform>(mapper.transform, "Keyboard");
        mapper.MouseHeader = Child<RectTransform>(mapper.transform, "MouseHeader");
        mapper.MouseLabelColumn = Child<RectTransform>(mapper.transform, "Mouse");
        mapper.GamepadHeader = Child<RectTransform>(mapper.transform, "GamepadHeader");
        mapper.GamepadLabelColumn = Child<RectTransform>(mapper.transform, "Gamepad");
        ButtonLabel(mapper.m_applyChangesButton, "REBIND_APPLY");
        ButtonLabel(mapper.m_returnToDefaultsButton, "REBIND_DEFAULTS");

        // The label prefabs sit under an inactive holder, as assets outside the scene would.
        Transform prefabs = new GameObject("Prefabs").transform;
        prefabs.SetParent(mapper.transform, false);
        prefabs.gameObject.SetActive(false);
        mapper.InputGridLabel = Label(prefabs, "ActionLabel");
        mapper.InputGridHeaderLabel = Label(prefabs, "HeaderLabel");
        mapper.InputGridBindLabel = Child<UI.RebindAction>(prefabs, "Binding");

        UI.RebindPopup popup = Child<UI.RebindPopup>(mapper.transform, "RebindPopup");
        popup.m_Title = Label(popup.transform, "Title");
        popup.m_RebindPrompt = Label(popup.transform, "Prompt");
        ButtonLabel(popup.m_ReplaceButton, "REBIND_REPLACE");
        ButtonLabel(popup.m_ClearButton, "REBIND_CLEAR");
        ButtonLabel(popup.m_ResetButton, "REBIND_RESET");
        ButtonLabel(popup.m_CancelButton, "REBIND_CANCEL");
        popup.gameObject.SetActive(false);
        mapper.RebindPopup = popup;
    }

    static void ButtonLabel(Button button, string key) =>
        Localized(Child<TMPro.TextMeshProUGUI>(button.transform, "Text"), key);
}
