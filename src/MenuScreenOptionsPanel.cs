/*
 * Builds one tab of the options menu. Initialise picks the Switch or PC settings asset and spawns
 * a slider, toggle, selector, button or layout row for each entry into a single column. Start then
 * links the selectable controls into a wrapping up/down chain. Each control reports to a handler
 * that writes its value straight into GameDataManager.prefs and calls TrySetDirty; that call is
 * ignored while _setupPhase is set, both during spawning and during LoadValues. ApplyChanges saves
 * the prefs, RevertChanges reads the saved ones back, and RevertToDefault shows the defaults.
 * Select and TryDeselect show and hide the panel, and Select moves focus to its topmost control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuScreenOptionsPanel : MonoBehaviour
{
    [SerializeField] public SliderUIPrefab _sliderPrefab;
    [SerializeField] public ToggleUIPrefab _togglePrefab;
    [SerializeField] public StringListSelectorPrefab _stringListPrefab;
    [SerializeField] public ButtonUIPrefab _buttonPrefab;
    [SerializeField] public GameObject _spacerPrefab;
    [SerializeField] public GameObject _subHeaderPrefab;
    /// <summary>
    /// Every spawned row becomes the last child of this object's transform, so the column shows the
    /// rows in the order of the information asset's entries.
    /// </summary>
    [SerializeField] public GameObject _settingsColumn;
    /// <summary>
    /// Initialise uses this asset on every platform except Switch; if the chosen asset is null, no
    /// controls are spawned and _navList stays empty.
    /// </summary>
    [SerializeField] public OptionsMenuPanelInformation _PCSettingsInformation;
    [SerializeField] public OptionsMenuPanelInformation _SwitchSettingsInformation;

    /// <summary>
    /// Set only from ApplyChanges, using the saved crt pref, so flipping the CRT toggle has no
    /// visible effect until changes are applied.
    /// </summary>
    [SerializeField] public CRTEffectController _crtEffect;
    /// <summary>
    /// While a control is selected, it shows the tip for the control's key and for that key with
    /// "_Tip" appended; it is reset when the control is left and when the panel is deselected.
    /// </summary>
    [SerializeField] public OptionsMenuTipWindow _TipWindow;
    /// <summary>
    /// Initialise shows or hides this button to match whether the panel is enabled on this
    /// platform.
    /// </summary>
    public MenuButtonHolder _tabButton;
    public MenuButtonHolder _applyButton;
    public MenuButtonHolder _revertToDefaultsButton;

    /// <summary>
    /// Spacer and subheading rows are kept here, not in _navList, so navigation never stops on
    /// them.
    /// </summary>
    public List<GameObject> _spacerPrefabs;
    public List<GameObject> _subHeaderPrefabs;
    /// <summary>
    /// Holds the selectable part of each spawned control in spawn order; index 0 is the topmost
    /// control, which the panel focuses first and which the wrap-around links join to the last one.
    /// </summary>
    public List<Selectable> _navList;

    /// <summary>
    /// Raised at the very end of Initialise, after the column is spawned and the panel is hidden.
    /// </summary>
    public event System.Action Initialised;

    /// <summary>
    /// Set by any control handler outside the setup phase; ApplyChanges and RevertChanges do
    /// nothing while it is false (unless forced) and both clear it.
    /// </summary>
    public bool _isDirty;
    /// <summary>
    /// True while controls are being spawned or filled from prefs, so the change callbacks those
    /// steps may fire still write the prefs but do not count as user edits.
    /// </summary>
    public bool _setupPhase = false;

    /// <summary>
    /// Indexed by the language selector's position, while the selector itself displays
    /// _possibleLanguagesKeys; both arrays need the same length and order.
    /// </summary>
    public string[] _possibleLanguages;
    public string[] _possibleLanguagesKeys;
    /// <summary>
    /// Shown as localisation keys; the selected index, not the string, is what is stored in
    /// joystickResponseCurve.
    /// </summary>
    public string[] _possibleJoystickCurves;
    /// <summary>
    /// Each entry is shown as "width x height" and chosen by index; for example, a 1920×1080 entry
    /// shows as "1920 x 1080".
    /// </summary>
    public List<Resolution> _possibleResolutions;
    /// <summary>
    /// The selector shows these as plain numbers, but the pref stores the cap value itself, not its
    /// index.
    /// </summary>
    public List<int> _possibleFrameCaps;
    public string[] _gyroAxisKeys;
    public string[] _gyroJoyConSides;

    public MaterialHelper[] pauseBGMatHelper;

    /// <summary>
    /// Both checks scan the static arrays below linearly.
    /// </summary>
    public static bool IsMenuSettingSliderBased(OptionMenuSetting setting) => SliderBasedOptionMenuSettings.Contains(setting);
    public static bool IsMenuSettingTextBased(OptionMenuSetting setting) => TextBasedOptionMenuSettings.Contains(setting);
    public bool IsDirty => _isDirty;


    public static readonly OptionMenuSetting[] SliderBasedOptionMenuSettings = new OptionMenuSetting[]
    {
        OptionMenuSetting.MouseSensitivity,
        OptionMenuSetting.GamepadSensitivityHorizontal,
        OptionMenuSetting.GamepadSensitivityVertical,
        OptionMenuSetting.FieldofView,
        OptionMenuSetting.MusicVolume,
        OptionMenuSetting.MasterVolume,
        OptionMenuSetting.SFXVolume,
    };
    /// <summary>
    /// Each control field stays null unless this platform's column spawns that setting; ShowValues
    /// skips the null ones.
    /// </summary>
    public SliderUIPrefab _aimAssistSlider;
    public SliderUIPrefab _FovSlider;
    public SliderUIPrefab _mouseSensitivitySlider;
    public SliderUIPrefab _gamepadSensitivityHorizontalSlider;
    public SliderUIPrefab _gamepadSensitivityVerticalSlider;
    public SliderUIPrefab _musicVolumeSlider;
    public SliderUIPrefab _masterVolumeSlider;
    public SliderUIPrefab _SFXVolumeSlider;

    public static readonly OptionMenuSetting[] TextBasedOptionMenuSettings = new OptionMenuSetting[]
    {
        OptionMenuSetting.Resolution,
        OptionMenuSetting.Language,
        OptionMenuSetting.FrameCap,
        OptionMenuSetting.AntiAliasing
    };
    public ToggleUIPrefab _ambientOcclusionToggle;
    public StringListSelectorPrefab _antiAliasingSelector;
    public ToggleUIPrefab _crtEffectToggle;
    public StringListSelectorPrefab _fullscreenSelector;
    public ToggleUIPrefab _lockOnToggle;
    public ToggleUIPrefab _invertYAxisToggle;
    public ToggleUIPrefab _mouseSmoothingToggle;
    public ToggleUIPrefab _vSyncToggle;

    public StringListSelectorPrefab _frameCapSelector;
    public StringListSelectorPrefab _shadowQualitySelector;
    public StringListSelectorPrefab _resolutionSelector;
    public StringListSelectorPrefab _languageSelector;
    public StringListSelectorPrefab _responseCurveSelector;
    public ButtonUIPrefab _rebindControlsButton;
    public ToggleUIPrefab _gyroEnabledToggle;
    public SliderUIPrefab _gyroSensitivityHorizontalSlider;
    public SliderUIPrefab _gyroSensitivityVerticalSlider;
    public StringListSelectorPrefab _gyroAxisSelector;
    public SliderUIPrefab _gyroDetachedSensitivityHorizontalSlider;
    public SliderUIPrefab _gyroDetachedSensitivityVerticalSlider;
    public StringListSelectorPrefab _gyroDetachedAxisSelector;
    public StringListSelectorPrefab _gyroJoyConSelector;
    public bool _wasDirty;
    public bool _tabButtonHasAssignedAction = false;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetVisible() {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetInvisible() {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start()
    {
        SetupNavigation();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnEnable() {}
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDisable() {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SpawnColumnSettings(List<OptionsMenuPanelInformation.OptionEntry> settings, Transform parentTransform)
    {
        // One control a setting, in the column's order, from the panel's prefabs: each is kept in its
        // setting's field, reports to its OnUpdate handler, and shows the setting's tip while selected.
        foreach (OptionsMenuPanelInformation.OptionEntry entry in settings)
        {
            // The key serves as the control's title and as the base of its tip key; for a key K,
            // the tip window gets K and K_Tip.
            string key = entry.TextLocalisationKey;
            // The key is declared inside the loop, so each lambda keeps its own entry's key rather
            // than the last one.
            System.Action onSelect = () => _TipWindow.SetWindowTip(key, key + "_Tip");
            System.Action onExit = () => _TipWindow.ResetWindow();
            switch (entry.SettingType)
            {
                case OptionMenuSetting.Spacer:
                    // Spacers carry no selectable part and get no tip callbacks.
                    _spacerPrefabs.Add(Instantiate(_spacerPrefab, parentTransform));
                    break;
                case OptionMenuSetting.SubHeading:
                    GameObject subHeader = Instantiate(_subHeaderPrefab, parentTransform);
                    // A subheading only gets its localised title; it is not navigable.
                    subHeader.GetComponentInChildren<TorvaBexLocalizedText>().SetKey(key);
                    _subHeaderPrefabs.Add(subHeader);
                    break;
                case OptionMenuSetting.RebindControlsButton:
                    // The button opens the rebind screen when clicked and has no tip callbacks.
                    _rebindControlsButton = Instantiate(_buttonPrefab, parentTransform);
                    _rebindControlsButton.SetLocalisationKey(key);
                    _rebindControlsButton.OnButtonClicked = OpenOptionsKeyMapper;
                    _navList.Add(_rebindControlsButton.SelectableItem);
                    break;
                // Each slider takes its limits and starting value from its entry and is kept in
                // its field, so ShowValues can reach it later.
                case OptionMenuSetting.FieldofView: _FovSlider = SpawnSlider(entry, parentTransform, OnUpdateFovSlider, onSelect, onExit); break;
                case OptionMenuSetting.MouseSensitivity: _mouseSensitivitySlider = SpawnSlider(entry, parentTransform, OnUpdateMouseSensitivitySlider, onSelect, onExit); break;
                case OptionMenuSetting.GamepadSensitivityHorizontal: _gamepadSensitivityHorizontalSlider = SpawnSlider(entry, parentTransform, OnUpdateGamepadSensitivityHorizontalSlider, onSelect, onExit); break;
                case OptionMenuSetting.GamepadSensitivityVertical: _gamepadSensitivityVerticalSlider = SpawnSlider(entry, parentTransform, OnUpdateGamepadSensitivityVerticalSlider, onSelect, onExit); break;
                case OptionMenuSetting.AimAssist: _aimAssistSlider = SpawnSlider(entry, parentTransform, OnUpdateAimAssistSlider, onSelect, onExit); break;
                case OptionMenuSetting.MusicVolume: _musicVolumeSlider = SpawnSlider(entry, parentTransform, OnUpdateMusicVolumeSlider, onSelect, onExit); break;
                case OptionMenuSetting.MasterVolume: _masterVolumeSlider = SpawnSlider(entry, parentTransform, OnUpdateMasterVolumeSlider, onSelect, onExit); break;
                case OptionMenuSetting.SFXVolume: _SFXVolumeSlider = SpawnSlider(entry, parentTransform, OnUpdateSFXVolumeSlider, onSelect, onExit); break;
                case OptionMenuSetting.MouseSmoothing: _mouseSmoothingToggle = SpawnToggle(key, parentTransform, OnUpdateMouseSmoothingToggle, onSelect, onExit); break;
                case OptionMenuSetting.InvertYAxis: _invertYAxisToggle = SpawnToggle(key, parentTransform, OnUpdateInvertYAxisToggle, onSelect, onExit); break;
                case OptionMenuSetting.VSync: _vSyncToggle = SpawnToggle(key, parentTransform, OnUpdateVSyncToggle, onSelect, onExit); break;
                case OptionMenuSetting.AmbientOcclusion: _ambientOcclusionToggle = SpawnToggle(key, parentTransform, OnUpdateAmbientOcclusionToggle, onSelect, onExit); break;
                case OptionMenuSetting.CRTEffect: _crtEffectToggle = SpawnToggle(key, parentTransform, OnUpdateCrtEffectToggle, onSelect, onExit); break;
                case OptionMenuSetting.LockOn: _lockOnToggle = SpawnToggle(key, parentTransform, OnUpdateLockOnToggle, onSelect, onExit); break;
                // The bool says whether the strings are localisation keys: curves and languages
                // are keys, while frame caps and resolutions are literal text.
                case OptionMenuSetting.GamepadResponseCurve: _responseCurveSelector = SpawnSelector(key, parentTransform, _possibleJoystickCurves.ToList(), true, OnUpdateResponseCurveSelector, onSelect, onExit); break;
                case OptionMenuSetting.FrameCap: _frameCapSelector = SpawnSelector(key, parentTransform, _possibleFrameCaps.Select(cap => cap.ToString()).ToList(), false, OnUpdateFrameCapSelector, onSelect, onExit); break;
                // If two resolutions share the same width and height, both are listed, but
                // LoadValues only ever selects the first of them.
                case OptionMenuSetting.Resolution: _resolutionSelector = SpawnSelector(key, parentTransform, _possibleResolutions.Select(r => r.width + " x " + r.height).ToList(), false, OnUpdateResolutionSelector, onSelect, onExit); break;
                case OptionMenuSetting.Language: _languageSelector = SpawnSelector(key, parentTransform, _possibleLanguagesKeys.ToList(), true, OnUpdateLanguageSelector, onSelect, onExit); break;
            }
        }
    }

    /// <summary>
    /// Starts at the entry's SliderMinimum. The handler is attached after Initialise, so it only
    /// sees later changes.
    /// </summary>
    SliderUIPrefab SpawnSlider(OptionsMenuPanelInformation.OptionEntry entry, Transform parent, Action<float> onChanged, Action onSelect, Action onExit)
    {
        SliderUIPrefab slider = Instantiate(_sliderPrefab, parent);
        slider.Initialise(entry.SliderMinimum, entry.TextLocalisationKey, entry, onSelect, onExit);
        slider.OnSliderValueChanged = onChanged;
        _navList.Add(slider.SelectableItem);
        return slider;
    }

    ToggleUIPrefab SpawnToggle(string key, Transform parent, Action<bool> onChanged, Action onSelect, Action onExit)
    {
        ToggleUIPrefab toggle = Instantiate(_togglePrefab, parent);
        // Each toggle starts off; its handler is attached afterwards.
        toggle.Initialise(false, key, onSelect, onExit);
        toggle.OnToggleValueChanged = onChanged;
        _navList.Add(toggle.SelectableItem);
        return toggle;
    }

    StringListSelectorPrefab SpawnSelector(string key, Transform parent, List<string> strings, bool localised, Action onChanged, Action onSelect, Action onExit)
    {
        StringListSelectorPrefab selector = Instantiate(_stringListPrefab, parent);
        // The strings are set before the title and callbacks, so the selector has its options
        // before any change can be reported.
        selector.SetStrings(strings, localised);
        selector.SetTitleKey(key, onSelect, onExit, onChanged);
        _navList.Add(selector.SelectableItem);
        return selector;
    }

    /// <summary>
    /// Runs once, from Start, so only controls already in _navList at that time are linked.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetupNavigation()
    {
        // The controls link up and down in the column's order, wrapping around.
        int count = _navList.Count;
        // With 3 controls, index 0 goes up to 2 and down to 1, and index 2 goes down to 0. A
        // single control links to itself, and an empty list links nothing.
        for (int i = 0; i < count; i++)
        {
            // Navigation is a struct: it is copied, changed, then assigned back, or the change is
            // lost.
            Navigation navigation = _navList[i].navigation;
            navigation.mode = Navigation.Mode.Explicit;
            // Adding count first keeps the index from going negative, since -1 % 3 is -1 in C#.
            navigation.selectOnUp = _navList[(i + count - 1) % count];
            navigation.selectOnDown = _navList[(i + 1) % count];
            _navList[i].navigation = navigation;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetupMainButtonNavigation() {}

    /// <summary>
    /// Passing forceApply runs every step even when nothing was edited.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ApplyChanges(bool forceApply = false)
    {
        // The sliders and toggles already wrote the prefs; apply keeps them in prefs.dat.
        if (!_isDirty && !forceApply)
            return;
        // Saves first, then calls UpdateManager.UpdateSettings, then sets the CRT effect from the
        // crt pref it just saved.
        GameDataManager.SavePrefs();
        UpdateManager.UpdateSettings();
        ApplyCRTEffect(GameDataManager.prefs.crt);
        _isDirty = false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void TrySetDirty()
    {
        if (!_setupPhase)
            _isDirty = true;
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateAimAssistSlider(float val)
    {
        // The handlers below all share one pattern: the value goes straight into the live prefs,
        // and nothing is written to disk until ApplyChanges.
        GameDataManager.prefs.aimAssist = val;
        TrySetDirty();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateFovSlider(float val)
    {
        GameDataManager.prefs.fieldOfView = val;
        TrySetDirty();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateMouseSensitivitySlider(float val)
    {
        GameDataManager.prefs.mouseSensitivity = val;
        TrySetDirty();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateGamepadSensitivityHorizontalSlider(float val)
    {
        GameDataManager.prefs.joystickSensitivityX = val;
        TrySetDirty();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateGamepadSensitivityVerticalSlider(float val)
    {
        GameDataManager.prefs.joystickSensitivityY = val;
        TrySetDirty();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateMusicVolumeSlider(float val)
    {
        GameDataManager.prefs.volMusic = val;
        TrySetDirty();
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateMasterVolumeSlider(float val)
    {
        GameDataManager.prefs.volMaster = val;
        TrySetDirty();
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateSFXVolumeSlider(float val)
    {
        GameDataManager.prefs.volSFX = val;
        TrySetDirty();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateAmbientOcclusionToggle(bool val)
    {
        GameDataManager.prefs.ao = val;
        TrySetDirty();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateAntiAliasingSelector()
    {
        // Stores the selector's index as-is in aa2.
        GameDataManager.prefs.aa2 = _antiAliasingSelector.GetCurrentSelectionIndex();
        TrySetDirty();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateCrtEffectToggle(bool val)
    {
        GameDataManager.prefs.crt = val;
        TrySetDirty();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateFullscreenToggle()
    {
        // Fullscreen is stored as the selector's index, not as a bool.
        GameDataManager.prefs.fullscreen = _fullscreenSelector.GetCurrentSelectionIndex();
        TrySetDirty();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateLockOnToggle(bool val)
    {
        GameDataManager.prefs.lockOnEnabled = val;
        TrySetDirty();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateInvertYAxisToggle(bool val)
    {
        GameDataManager.prefs.invertY = val;
        TrySetDirty();
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateMouseSmoothingToggle(bool val)
    {
        GameDataManager.prefs.mouseSmoothing = val;
        TrySetDirty();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateVSyncToggle(bool val)
    {
        GameDataManager.prefs.vSync = val;
        TrySetDirty();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateFrameCapSelector()
    {
        // Maps the index back to a cap value; for example, index 1 in a [30, 60] list stores 60,
        // and LoadValues turns 60 back into index 1 with IndexOf.
        GameDataManager.prefs.frameRateCap = _possibleFrameCaps[_frameCapSelector.GetCurrentSelectionIndex()];
        TrySetDirty();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateShadowQualitySelector()
    {
        GameDataManager.prefs.shadowQuality = _shadowQualitySelector.GetCurrentSelectionIndex();
        TrySetDirty();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateResolutionSelector()
    {
        // Both width and height go into the prefs; LoadValues looks up the first entry matching
        // the pair.
        Resolution resolution = _possibleResolutions[_resolutionSelector.GetCurrentSelectionIndex()];
        GameDataManager.prefs.resWidth = resolution.width;
        GameDataManager.prefs.resHeight = resolution.height;
        TrySetDirty();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CalculateResolutionsAvailable() {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateLanguageSelector()
    {
        // The selector lists the languages in _possibleLanguages' order; every registered label follows.
        TorvaBexLocalizedTextLord lord = TorvaBexLocalizedTextLord.i;
        lord.currentLanguage = _possibleLanguages[_languageSelector.GetCurrentSelectionIndex()];
        // langIndex is derived from the name just set, so the two fields stay consistent before
        // OnLanguageSet runs.
        lord.langIndex = lord.GetLangIndex(lord.currentLanguage);
        lord.OnLanguageSet();
        // Kept in the prefs (saved on apply); the sliders show their values again under the new titles.
        GameDataManager.prefs.language = lord.currentLanguage;
        TrySetDirty();
        // Passing true includes inactive children, so sliders on hidden rows are refreshed too.
        foreach (SliderUIPrefab slider in GetComponentsInChildren<SliderUIPrefab>(true))
            slider.UpdateText();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateResponseCurveSelector()
    {
        GameDataManager.prefs.joystickResponseCurve = _responseCurveSelector.GetCurrentSelectionIndex();
        TrySetDirty();
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateGyroEnabledToggle(bool val)
    {
        GameDataManager.prefs.gyroEnabled = val;
        TrySetDirty();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateGyroSensitivityHorizontalSlider(float val)
    {
        GameDataManager.prefs.gyroSensitivityX = val;
        TrySetDirty();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateGyroSensitivityVerticalSlider(float val)
    {
        GameDataManager.prefs.gyroSensitivityY = val;
        TrySetDirty();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateGyroAxisSelector()
    {
        GameDataManager.prefs.gyroAxis = _gyroAxisSelector.GetCurrentSelectionIndex();
        TrySetDirty();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateGyroDetachedSensitivityHorizontalSlider(float val)
    {
        GameDataManager.prefs.gyroDetachedSensitivityX = val;
        TrySetDirty();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateGyroDetachedSensitivityVerticalSlider(float val)
    {
        GameDataManager.prefs.gyroDetachedSensitivityY = val;
        TrySetDirty();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateGyroDetachedAxisSelector()
    {
        GameDataManager.prefs.gyroDetachedAxis = _gyroDetachedAxisSelector.GetCurrentSelectionIndex();
        TrySetDirty();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateGyroJoyConSelector()
    {
        GameDataManager.prefs.gyroJoyCon = _gyroJoyConSelector.GetCurrentSelectionIndex();
        TrySetDirty();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update() {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Refresh()
    {
        LoadValues();
    }

    /// <summary>
    /// Refresh only forwards to this method.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void LoadValues()
    {
        // Shows the prefs on the controls without marking the panel dirty.
        _setupPhase = true;
        ShowValues(GameDataManager.prefs);
        // The language comes from the localisation manager's current language, not from the prefs;
        // a name not found gives -1, which is clamped to 0, the first language.
        if (_languageSelector != null)
            _languageSelector.SetSelectionIndex(Mathf.Max(0, Array.IndexOf(_possibleLanguages, TorvaBexLocalizedTextLord.i.currentLanguage)));
        // Cleared only after every control is set, so callbacks fired by the updates above leave
        // _isDirty untouched.
        _setupPhase = false;
    }

    // Puts the given prefs on every control the panel holds; each control reports back to its handler.
    void ShowValues(PlayerSavePrefs prefs)
    {
        // Only controls spawned for this platform are set; the language is never touched here.
        if (_musicVolumeSlider != null)
            _musicVolumeSlider.Value = prefs.volMusic;
        if (_masterVolumeSlider != null) _masterVolumeSlider.Value = prefs.volMaster;
        if (_SFXVolumeSlider != null) _SFXVolumeSlider.Value = prefs.volSFX;
        if (_FovSlider != null) _FovSlider.Value = prefs.fieldOfView;
        if (_mouseSensitivitySlider != null) _mouseSensitivitySlider.Value = prefs.mouseSensitivity;
        if (_gamepadSensitivityHorizontalSlider != null) _gamepadSensitivityHorizontalSlider.Value = prefs.joystickSensitivityX;
        if (_gamepadSensitivityVerticalSlider != null) _gamepadSensitivityVerticalSlider.Value = prefs.joystickSensitivityY;
        if (_aimAssistSlider != null) _aimAssistSlider.Value = prefs.aimAssist;
        if (_mouseSmoothingToggle != null) _mouseSmoothingToggle.Value = prefs.mouseSmoothing;
        if (_invertYAxisToggle != null) _invertYAxisToggle.Value = prefs.invertY;
        if (_vSyncToggle != null) _vSyncToggle.Value = prefs.vSync;
        if (_ambientOcclusionToggle != null) _ambientOcclusionToggle.Value = prefs.ao;
        if (_crtEffectToggle != null) _crtEffectToggle.Value = prefs.crt;
        if (_lockOnToggle != null) _lockOnToggle.Value = prefs.lockOnEnabled;
        if (_responseCurveSelector != null) _responseCurveSelector.SetSelectionIndex(prefs.joystickResponseCurve);
        // A saved cap missing from the list gives IndexOf -1, so the first cap is selected
        // instead; for example, 144 against [30, 60] shows 30.
        if (_frameCapSelector != null) _frameCapSelector.SetSelectionIndex(Mathf.Max(0, _possibleFrameCaps.IndexOf(prefs.frameRateCap)));
        // A saved resolution that matches no entry selects the first one in the same way.
        if (_resolutionSelector != null) _resolutionSelector.SetSelectionIndex(Mathf.Max(0, _possibleResolutions.FindIndex(r => r.width == prefs.resWidth && r.height == prefs.resHeight)));
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RevertChanges()
    {
        // Reads the prefs back from prefs.dat (or the shipped defaults) and shows them again, in their language.
        if (!_isDirty)
            return;
        // The language is applied before LoadValues, so LoadValues' language selector finds the
        // restored language.
        GameDataManager.ReadPlayerSavePrefs((string result) => { GameDataManager.DeserializePlayerSavePrefs(result, () => { GameDataManager.ApplyLanguagePrefs(); LoadValues(); }); });
        // Cleared right after the read is started; LoadValues in the callback runs in the setup
        // phase, so it does not set the flag again.
        _isDirty = false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RevertToDefault()
    {
        // The shipped defaults go on the controls, which write them to the prefs and mark the panel dirty.
        PlayerSavePrefs defaults = new PlayerSavePrefs();
        TextAsset defaultsAsset = Resources.Load<TextAsset>("GameData/prefs");
        if (defaultsAsset)
            Newtonsoft.Json.JsonConvert.PopulateObject(defaultsAsset.text, defaults);
        // Runs outside the setup phase, so changes count as edits; the language is left as it is.
        ShowValues(defaults);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OpenOptionsKeyMapper()
    {
        // Hands the screen over to the main menu's rebind state.
        MainMenu.Instance().SetState(MainMenu.State.OptionsRebind);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ApplyCRTEffect(bool enabled)
    {
        _crtEffect.SetCRT(enabled);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void TabButtonLoad() {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void TabButtonAssignAction(Action onClickAction) {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnPanelSelected()
    {
        // The topmost control takes the selection (and shows its tip).
        Selectable top = GetTopmostSelectableControl();
        if (top != null)
            UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(top.gameObject);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnPanelDeselected()
    {
        if (_TipWindow != null)
            _TipWindow.ResetWindow();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Selectable GetTopmostSelectableControl() => _navList.Count > 0 ? _navList[0] : null;

    public bool _isDisabled;
    public bool IsDisabled => _isDisabled;

    // A panel left out on this platform stays disabled: the tab manager skips it when tabbing.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Initialise(bool enabled)
    {
        // Initialise runs for every panel, and this flag records whether the panel is enabled
        // here.
        _isDisabled = !enabled;
        // The platform's column of settings is spawned from its information asset.
        OptionsMenuPanelInformation information = UpdateManager.Platform == UpdateManager.PlatformType.Switch ? _SwitchSettingsInformation : _PCSettingsInformation;
        if (information != null)
        {
            // The setup phase covers spawning, so any callbacks spawning triggers write prefs
            // without marking the panel dirty.
            _setupPhase = true;
            SpawnColumnSettings(information.ColumnSettings, _settingsColumn.transform);
            _setupPhase = false;
        }
        if (_tabButton != null)
            _tabButton.gameObject.SetActive(enabled);
        // The panel starts hidden whether enabled or not; Select shows it later.
        gameObject.SetActive(false);
        Initialised?.Invoke();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Select()
    {
        // Activating the panel comes first, so the control it then focuses is active.
        gameObject.SetActive(true);
        OnPanelSelected();
    }

    // Hides the panel if it is showing; answers whether it was.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool TryDeselect()
    {
        if (!gameObject.activeSelf)
            return false;
        // The tip is reset while the panel is still active, before it is hidden.
        OnPanelDeselected();
        gameObject.SetActive(false);
        return true;
    }
}
