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
    [SerializeField] public GameObject _settingsColumn;
    [SerializeField] public OptionsMenuPanelInformation _PCSettingsInformation;
    [SerializeField] public OptionsMenuPanelInformation _SwitchSettingsInformation;

    [SerializeField] public CRTEffectController _crtEffect;
    [SerializeField] public OptionsMenuTipWindow _TipWindow;
    public MenuButtonHolder _tabButton;
    public MenuButtonHolder _applyButton;
    public MenuButtonHolder _revertToDefaultsButton;

    public List<GameObject> _spacerPrefabs;
    public List<GameObject> _subHeaderPrefabs;
    public List<Selectable> _navList;

    public event System.Action Initialised;

    public bool _isDirty;
    public bool _setupPhase = false;

    public string[] _possibleLanguages;
    public string[] _possibleLanguagesKeys;
    public string[] _possibleJoystickCurves;
    public List<Resolution> _possibleResolutions;
    public List<int> _possibleFrameCaps;
    public string[] _gyroAxisKeys;
    public string[] _gyroJoyConSides;

    public MaterialHelper[] pauseBGMatHelper;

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
    public void Start() {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnEnable() {}
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDisable() {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SpawnColumnSettings(List<OptionsMenuPanelInformation.OptionEntry> settings, Transform parentTransform) {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetupNavigation() {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetupMainButtonNavigation() {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ApplyChanges(bool forceApply = false)
    {
        // The sliders and toggles already wrote the prefs; apply keeps them in prefs.dat.
        if (!_isDirty && !forceApply)
            return;
        GameDataManager.SavePrefs();
        _isDirty = false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void TrySetDirty()
    {
        if (!_setupPhase)
            _isDirty = true;
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateAimAssistSlider(float val) {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateFovSlider(float val) {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateMouseSensitivitySlider(float val) {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateGamepadSensitivityHorizontalSlider(float val) {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateGamepadSensitivityVerticalSlider(float val) {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateMusicVolumeSlider(float val)
    {
        GameDataManager.prefs.volMusic = val;
        TrySetDirty();
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateMasterVolumeSlider(float val) {}
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateSFXVolumeSlider(float val) {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateAmbientOcclusionToggle(bool val) {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateAntiAliasingSelector() {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateCrtEffectToggle(bool val) {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateFullscreenToggle() {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateLockOnToggle(bool val) {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateInvertYAxisToggle(bool val) {}
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateMouseSmoothingToggle(bool val) {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateVSyncToggle(bool val) {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateFrameCapSelector() {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateShadowQualitySelector() {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateResolutionSelector() {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CalculateResolutionsAvailable() {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateLanguageSelector()
    {
        // The selector lists the languages in _possibleLanguages' order; every registered label follows.
        TorvaBexLocalizedTextLord lord = TorvaBexLocalizedTextLord.i;
        lord.currentLanguage = _possibleLanguages[_languageSelector.GetCurrentSelectionIndex()];
        lord.langIndex = lord.GetLangIndex(lord.currentLanguage);
        lord.OnLanguageSet();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateResponseCurveSelector() {}
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateGyroEnabledToggle(bool val) {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateGyroSensitivityHorizontalSlider(float val) {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateGyroSensitivityVerticalSlider(float val) {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateGyroAxisSelector() {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateGyroDetachedSensitivityHorizontalSlider(float val) {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateGyroDetachedSensitivityVerticalSlider(float val) {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateGyroDetachedAxisSelector() {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUpdateGyroJoyConSelector() {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update() {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Refresh()
    {
        LoadValues();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void LoadValues()
    {
        // Shows the prefs on the controls without marking the panel dirty.
        _setupPhase = true;
        if (_musicVolumeSlider != null)
            _musicVolumeSlider.Value = GameDataManager.prefs.volMusic;
        _setupPhase = false;
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RevertChanges()
    {
        // Reads the prefs back from prefs.dat (or the shipped defaults) and shows them again.
        if (!_isDirty)
            return;
        GameDataManager.ReadPlayerSavePrefs((string result) => { GameDataManager.DeserializePlayerSavePrefs(result, LoadValues); });
        _isDirty = false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RevertToDefault() {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OpenOptionsKeyMapper() {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ApplyCRTEffect(bool enabled) {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void TabButtonLoad() {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void TabButtonAssignAction(Action onClickAction) {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnPanelSelected() {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnPanelDeselected() {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Selectable GetTopmostSelectableControl() => default;

    public bool _isDisabled;
    public bool IsDisabled => _isDisabled;

    // A panel left out on this platform stays disabled: the tab manager skips it when tabbing.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Initialise(bool enabled)
    {
        _isDisabled = !enabled;
        if (_tabButton != null)
            _tabButton.gameObject.SetActive(enabled);
        gameObject.SetActive(false);
        Initialised?.Invoke();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Select()
    {
        gameObject.SetActive(true);
        OnPanelSelected();
    }

    // Hides the panel if it is showing; answers whether it was.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool TryDeselect()
    {
        if (!gameObject.activeSelf)
            return false;
        OnPanelDeselected();
        gameObject.SetActive(false);
        return true;
    }
}
