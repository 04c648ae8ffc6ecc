// The options screen's part of the menu scene: the panel prefabs (slider, toggle, list selector,
// button, spacer, sub-heading), the tip window, the CRT effect on the main camera, and the three panels
// whose settings columns come from the information assets in src/Resources/Options (Gameplay before
// the scene's audio and language panel, Video and Controls after it).
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Boot
{
    static void BuildOptionsPanels(OptionsMenuTabManager options, MenuScreenOptionsPanel audioPanel)
    {
        // The prefabs sit under an inactive holder, as assets outside the scene would.
        Transform prefabs = new GameObject("Prefabs").transform;
        prefabs.SetParent(options.transform, false);
        prefabs.gameObject.SetActive(false);
        SliderUIPrefab slider = Child<SliderUIPrefab>(prefabs, "Slider");
        Set(slider, "_titleText", Label(slider.transform, "Title"));
        Set(slider, "_selectableSpriteDisplay", Child<UISelectableSpriteDisplay>(slider.transform, "Sprites"));
        ToggleUIPrefab toggle = Child<ToggleUIPrefab>(prefabs, "Toggle");
        Set(toggle, "_titleText", Label(toggle.transform, "Title"));
        Set(toggle, "_selectableSpriteDisplay", Child<UISelectableSpriteDisplay>(toggle.transform, "Sprites"));
        StringListSelectorPrefab selector = Child<StringListSelectorPrefab>(prefabs, "Selector");
        Set(selector, "_titleText", Label(selector.transform, "Title"));
        Set(selector, "_selectionText", Label(selector.transform, "Selection"));
        Set(selector, "_selectableSpriteDisplay", Child<UISelectableSpriteDisplay>(selector.transform, "Sprites"));
        foreach (string arrow in new[] { "_leftButton", "_rightButton" })
        {
            UnityEngine.UI.Button arrowButton = Child<UnityEngine.UI.Button>(selector.transform, arrow);
            arrowButton.gameObject.AddComponent<PressableButton>();
            Set(selector, arrow, arrowButton);
        }
        ButtonUIPrefab button = Child<ButtonUIPrefab>(prefabs, "Button");
        button._titleText = Label(button.transform, "Title");
        GameObject subHeader = new GameObject("SubHeader");
        subHeader.transform.SetParent(prefabs, false);
        Label(subHeader.transform, "Text");
        GameObject spacer = new GameObject("Spacer");
        spacer.transform.SetParent(prefabs, false);

        // The tip window beside the panels, and the CRT effect on the scene's main camera.
        OptionsMenuTipWindow tips = Child<OptionsMenuTipWindow>(options.transform, "TipWindow");
        tips.textWindowTitle = Label(tips.transform, "Title");
        tips.textWindowDescription = Label(tips.transform, "Description");
        GlobalScripts scripts = s_Singletons.OfType<GlobalScripts>().FirstOrDefault();
        CRTEffectController crt = (scripts != null ? scripts.mainCamera.gameObject : options.gameObject).AddComponent<CRTEffectController>();

        var panels = (List<OptionsMenuTabManager.OptionsMenuPanel>)typeof(OptionsMenuTabManager)
            .GetField("_panels", AnyField).GetValue(options);
        foreach ((string name, int index) in new[] { ("Gameplay", 0), ("Video", 2), ("Controls", 3) })
        {
            MenuScreenOptionsPanel panel = Child<MenuScreenOptionsPanel>(options.transform, name);
            panel._sliderPrefab = slider;
            panel._togglePrefab = toggle;
            panel._stringListPrefab = selector;
            panel._buttonPrefab = button;
            panel._subHeaderPrefab = subHeader;
            panel._spacerPrefab = spacer;
            panel._PCSettingsInformation = Resources.Load<OptionsMenuPanelInformation>("Options/" + name);
            panel._possibleFrameCaps = new List<int> { 30, 60, 144 };
            panels.Insert(index, new OptionsMenuTabManager.OptionsMenuPanel { panel = panel });
        }
        // The audio and language panel spawns its column (src/Resources/Options/Audio.json) below the scene's
        // language selector and music slider; apply sets the volumes on the mix controller (built here with the boot objects).
        audioPanel._sliderPrefab = slider;
        audioPanel._settingsColumn.transform.SetAsLastSibling();
        audioPanel._PCSettingsInformation = Resources.Load<OptionsMenuPanelInformation>("Options/Audio");
        new GameObject("AudioMixController").AddComponent<AudioMixController>();
        // The footer's revert-to-defaults button (the pause and start actions click it): each panel's defaults.
        MenuButtonHolder revert = Child<MenuButtonHolder>(Child<CanvasGroup>(options.transform, "Footer").transform, "RevertToDefaults");
        revert.ShouldBeInteractable = true;
        Set(options, "_revertToDefaultsButton", revert);
        foreach (OptionsMenuTabManager.OptionsMenuPanel p in panels)
        {
            p.panel._TipWindow = tips;
            p.panel._crtEffect = crt;
            revert.onClickEvent.AddListener(p.panel.RevertToDefault);
        }
    }

    const BindingFlags AnyField = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    // A scene label: a text with its TorvaBexLocalizedText (the key is set by the code that uses it).
    static TorvaBexLocalizedText Label(Transform parent, string name) =>
        Localized(Child<TMPro.TextMeshProUGUI>(parent, name), "").GetComponent<TorvaBexLocalizedText>();
}
