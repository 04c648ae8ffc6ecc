// Job "options": the options screen opens from the title, a tab key shows the panel, its music slider
// changes the prefs, apply keeps them in prefs.dat and revert reads the saved ones back.
using System.IO;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

public class OptionsTests : EngineTest
{
    [Fact]
    public void TheMusicSliderChangesThePrefsApplySavesThemAndRevertRestoresThem()
    {
        Boot.Start();
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        EngineLoop.Frames(120);
        MainMenu menu = MainMenu.Instance();
        menu.OnPressButtonOptions();
        EngineLoop.Frames(30);
        MenuScreenOptionsPanel panel = menu._screenOptions.GetComponentInChildren<MenuScreenOptionsPanel>(true);
        Assert.False(panel.gameObject.activeSelf);

        // The tab-right key (the UI map's MenuTabRight) shows the panel with the prefs' value.
        InputDriver.Tap("e");
        EngineLoop.Frames(2);
        Assert.True(panel.gameObject.activeSelf);
        SliderUIPrefab music = panel._musicVolumeSlider;
        Assert.Equal(GameDataManager.prefs.volMusic, music.Value);
        Assert.False(panel.IsDirty);

        music.OnSliderChanged(0.25f);
        Assert.Equal(0.25f, GameDataManager.prefs.volMusic);
        Assert.True(menu._screenOptions.GetIsDirty());
        menu._screenOptions.OnApplyChanges();
        Assert.False(panel.IsDirty);
        string saved = StringCipher.Decrypt(File.ReadAllText(GameDataManager.GetPlayerSavePrefsPath()), StringCipher.SaveDataEncryptionKey);
        Assert.Equal(0.25f, JsonConvert.DeserializeObject<PlayerSavePrefs>(saved).volMusic);

        music.OnSliderChanged(0.75f);
        panel.RevertChanges();
        Assert.Equal(0.25f, GameDataManager.prefs.volMusic);
        Assert.Equal(0.25f, music.Value);
        Assert.False(panel.IsDirty);
    }

    // Tabbing skips a panel of another platform (a Switch-only one on PC) and wraps around both ways.
    [Fact]
    public void TabbingSkipsThePanelOfAnotherPlatformAndWraps()
    {
        OptionsMenuTabManager options = null;
        var panels = new System.Collections.Generic.List<OptionsMenuTabManager.OptionsMenuPanel>();
        EngineLoop.Build(() =>
        {
            var input = new GameObject("EventSystem").AddComponent<UnityEngine.InputSystem.PlayerInput>();
            input.defaultActionMap = "UI";
            input.actions = new NWControls().asset;
            options = new GameObject("Options").AddComponent<OptionsMenuTabManager>();
            for (int i = 0; i < 3; i++)
            {
                var panel = new GameObject("Panel" + i).AddComponent<MenuScreenOptionsPanel>();
                panel.transform.SetParent(options.transform, false);
                panels.Add(new OptionsMenuTabManager.OptionsMenuPanel { panel = panel, switchOnly = i == 1 });
            }
            typeof(OptionsMenuTabManager).GetField("_panels", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(options, panels);
        });
        EngineLoop.Frame();
        Assert.True(panels[1].panel.IsDisabled);
        options.OnSetVisible(false);

        InputDriver.Tap("e");
        EngineLoop.Frame();
        Assert.True(panels[2].panel.gameObject.activeSelf);
        Assert.False(panels[1].panel.gameObject.activeSelf);
        options.OnRightTabButton();
        Assert.True(panels[0].panel.gameObject.activeSelf);
        Assert.False(panels[2].panel.gameObject.activeSelf);
        options.OnLeftTabButton();
        Assert.True(panels[2].panel.gameObject.activeSelf);
        options.OnLeftTabButton();
        Assert.True(panels[0].panel.gameObject.activeSelf);
        Assert.False(panels[1].panel.gameObject.activeSelf);
    }

    // The Gameplay and Video panels spawn their columns from Resources/Options: the top control's tip
    // shows, a slider, toggle and selector change the prefs, apply saves them and sets the player
    // camera's field of view and the CRT effect, and the pause key's revert-to-defaults button puts the
    // defaults back (dirty).
    [Fact]
    public void ThePanelsSpawnedFromTheirColumnsChangeApplyAndRevertToDefaults()
    {
        Boot.Start();
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        EngineLoop.Frames(120);
        PlayerCamera camera = null;
        EngineLoop.Build(() =>
        {
            camera = new GameObject("PlayerCamera").AddComponent<PlayerCamera>();
            camera.cam = camera.gameObject.AddComponent<Camera>();
            // The level's camera rig: its FOV manager sets the camera's field of view each frame.
            new GameObject("GameManager").AddComponent<GameManager>().p_CameraTransform = camera.transform;
            camera.gameObject.AddComponent<VelocityFX>();
            camera.camFOVManager = camera.gameObject.AddComponent<CameraFOVManager>();
            camera.camFOVManager._cam = camera.cam;
        });
        MainMenu.Instance().OnPressButtonOptions();
        EngineLoop.Frames(30);
        OptionsMenuTabManager options = MainMenu.Instance()._screenOptions;
        options.OnSelectPanel(0);
        EngineLoop.Frames(2);
        MenuScreenOptionsPanel gameplay = options.transform.Find("Gameplay").GetComponent<MenuScreenOptionsPanel>();
        Assert.Equal("Field of View 90", gameplay._FovSlider.GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
        Assert.Equal("How wide the camera sees.", gameplay._TipWindow.textWindowDescription.textMeshProUGUI.text);

        gameplay._FovSlider.OnSliderChanged(4);
        Assert.Equal(80f, GameDataManager.prefs.fieldOfView);
        Assert.True(options.GetIsDirty());
        options.OnApplyChanges();
        EngineLoop.Frames(2);
        Assert.Equal(80f, camera.cam.fieldOfView, 1);
        string saved = StringCipher.Decrypt(File.ReadAllText(GameDataManager.GetPlayerSavePrefsPath()), StringCipher.SaveDataEncryptionKey);
        Assert.Equal(80f, JsonConvert.DeserializeObject<PlayerSavePrefs>(saved).fieldOfView);

        options.OnSelectPanel(2);
        MenuScreenOptionsPanel video = options.transform.Find("Video").GetComponent<MenuScreenOptionsPanel>();
        Assert.False(gameplay.gameObject.activeSelf);
        video._crtEffectToggle.Value = true;
        video._frameCapSelector.OnRightButtonPressed();
        Assert.Equal(144, GameDataManager.prefs.frameRateCap);
        options.OnApplyChanges();
        Assert.True(video._crtEffect._crtOn);
        video._crtEffectToggle.Value = false;
        options.OnApplyChanges();
        Assert.False(video._crtEffect._crtOn);

        InputDriver.Tap("escape");
        EngineLoop.Frames(2);
        Assert.Equal(90f, GameDataManager.prefs.fieldOfView);
        Assert.Equal(60, GameDataManager.prefs.frameRateCap);
        Assert.True(gameplay.IsDirty);
    }

    // Apply puts the volumes on the mixer (in decibels), the mouse sensitivity on the player's mouse
    // looks (0.1 at sensitivity 1) and lock-on on the HUD toggle that target assist loads.
    [Fact]
    public void ApplySetsTheVolumesSensitivityAndLockOnWhereTheyAreRead()
    {
        Singleton<AudioMixController>.applicationIsQuitting = false;
        Boot.Start();
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        EngineLoop.Frames(120);
        MouseLook look = null;
        TargetAssist assist = null;
        EngineLoop.Build(() =>
        {
            look = new GameObject("PlayerView").AddComponent<MouseLook>();
            assist = new GameObject("TargetAssist").AddComponent<TargetAssist>();
            RM.ui = new GameObject("PlayerUI").AddComponent<PlayerUI>();
        });
        MainMenu.Instance().OnPressButtonOptions();
        EngineLoop.Frames(30);
        OptionsMenuTabManager options = MainMenu.Instance()._screenOptions;
        options.OnSelectPanel(1);
        MenuScreenOptionsPanel audio = options.transform.Find("Panel").GetComponent<MenuScreenOptionsPanel>();
        Assert.Equal("Master Volume 1.00", audio._masterVolumeSlider.GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
        audio._masterVolumeSlider.OnSliderChanged(10);
        audio._musicVolumeSlider.OnSliderChanged(0.1f);
        options.OnSelectPanel(0);
        MenuScreenOptionsPanel gameplay = options.transform.Find("Gameplay").GetComponent<MenuScreenOptionsPanel>();
        gameplay._mouseSensitivitySlider.OnSliderChanged(19);
        Assert.False(assist.LockOnToggle);
        options.OnApplyChanges();

        UnityEngine.Audio.AudioMixer mixer = AudioMixController.Instance.m_audioMixer;
        Assert.True(mixer.GetFloat("MasterVolume", out float master));
        Assert.Equal(-6.02f, master, 2);
        mixer.GetFloat("MusicVolume", out float music);
        Assert.Equal(-20f, music, 2);
        mixer.GetFloat("SFXVolume", out float sfx);
        Assert.Equal(0f, sfx, 2);
        Assert.Equal(0.2f, look.sensitivity, 3);
        Assert.True(RM.ui.lockOnTargetToggle.value);
        Assert.True(assist.LockOnToggle);
    }

    // The applied settings take effect at the next start: the mixer has the saved volumes once the game
    // is initialized, the shadow quality is kept, and a level's player (its mouse look, camera and target assist) gets the saved
    // sensitivity, field of view and lock-on when the level is set up.
    [Fact]
    public void TheAppliedSettingsTakeEffectAtTheNextStartAndInANewLevel()
    {
        Singleton<AudioMixController>.applicationIsQuitting = false;
        Boot.Start();
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        MainMenu.Instance().OnPressButtonOptions();
        EngineLoop.Frames(30);
        OptionsMenuTabManager options = MainMenu.Instance()._screenOptions;
        options.OnSelectPanel(1);
        options.transform.Find("Panel").GetComponent<MenuScreenOptionsPanel>()._musicVolumeSlider.OnSliderChanged(0.25f);
        options.OnSelectPanel(0);
        MenuScreenOptionsPanel gameplay = options.transform.Find("Gameplay").GetComponent<MenuScreenOptionsPanel>();
        gameplay._mouseSensitivitySlider.OnSliderChanged(19);
        gameplay._FovSlider.OnSliderChanged(2);
        GameDataManager.prefs.lockOnEnabled = true;
        GameDataManager.prefs.shadowQuality = 1; // prefs that an earlier load has already marked as this version's
        GameDataManager.prefs.b_originalVersion = true;
        options.OnApplyChanges();

        EngineLoop.Reset();
        ResetGameStatics();
        Singleton<AudioMixController>.applicationIsQuitting = false;
        Boot.Start();
        Assert.True(EngineLoop.RunUntil(() => Game.Instance.Initialized, 300));
        EngineLoop.Frame();
        AudioMixController.Instance.m_audioMixer.GetFloat("MusicVolume", out float music);
        Assert.Equal(-12.04f, music, 2);
        Assert.Equal(1, GameDataManager.prefs.shadowQuality);

        MouseLook look = null;
        PlayerCamera camera = null;
        TargetAssist assist = null;
        EngineLoop.Build(() =>
        {
            look = new GameObject("PlayerView").AddComponent<MouseLook>();
            camera = new GameObject("PlayerCamera").AddComponent<PlayerCamera>();
            camera.cam = camera.gameObject.AddComponent<Camera>();
            assist = new GameObject("TargetAssist").AddComponent<TargetAssist>();
            RM.ui = new GameObject("PlayerUI").AddComponent<PlayerUI>();
        });
        Assert.Equal(0.1f, look.sensitivity);
        Game.Instance.PlayLevel("LVL_level_1", true);
        Assert.True(EngineLoop.RunUntil(() => Game.Instance.winAction != null, 600));
        Assert.Equal(0.2f, look.sensitivity, 3);
        Assert.Equal(70f, camera.cam.fieldOfView, 1);
        Assert.True(assist.LockOnToggle);
    }
}
