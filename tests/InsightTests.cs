// Job "insight": the level panel's insight and personal ghost switches, gated by the insight level, saved
// with the level; the XP bar on the XPData table; the gems and the eye's results animation to their end.
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InsightTests : EngineTest
{
    public InsightTests()
    {
        // A fresh localisation lord for each test, set before any label is built.
        TorvaBexLocalizedTextLord.i = new TorvaBexLocalizedTextLord();
        Resources.Load<GameData>("GameData/GameData");
        LoadSave();
    }

    static void LoadSave()
    {
        // Clearing the initialised flag and the save forces LoadGame to read the save again, as a
        // restart does.
        GameDataManager.m_initializedSaveData = false;
        GameDataManager.saveData = null;
        GameDataManager.LoadGame(() => { });
    }

    // The bar as its prefab holds it: the eye icon, and the marks template whose first child is one divider.
    static InsightXpBar Bar()
    {
        InsightXpBar bar = new GameObject("InsightXpBar").AddComponent<InsightXpBar>();
        bar.eyeImage = new GameObject("Eye").AddComponent<EvilEye_Icon>();
        bar.marksDividerTemplate = new GameObject("MarksTemplate");
        GameObject divider = new GameObject("Divider");
        divider.transform.SetParent(bar.marksDividerTemplate.transform);
        new GameObject("Line").transform.SetParent(divider.transform);
        // The bar is built without a background divider template.
        bar.marksBGDividerTemplate = null;
        return bar;
    }

    static TorvaBexLocalizedText Label(string name)
    {
        TorvaBexLocalizedText label = new GameObject(name).AddComponent<TorvaBexLocalizedText>();
        // The label writes into a TextMeshProUGUI on its own object.
        label.textMeshProUGUI = label.gameObject.AddComponent<TextMeshProUGUI>();
        return label;
    }

    // The level panel's insight part, its toggles wired to the handlers as the scene wires them.
    static InsightInfo Info()
    {
        InsightInfo info = null;
        EngineLoop.Build(() =>
        {
            info = new GameObject("InsightInfo").AddComponent<InsightInfo>();
            info.insightXpBar = Bar();
            info.insightText_Localized = Label("InsightText");
            info.ghostText_Localized = Label("GhostText");
            info.insightToggle.onValueChanged.AddListener(info.ToggleInsight);
            info.personalGhostToggle.onValueChanged.AddListener(info.TogglePersonalGhost);
        });
        return info;
    }

    [Fact]
    public void ThePersonalGhostSwitchIsSavedWithTheLevelOnceInsightIsReached()
    {
        LevelData level = GameData.instance.GetLevelData("LVL_level_1");
        // 700 xp is past the table's 600 threshold, so the bar's level index is 1, shown as "2".
        level.insightXp = 700;
        InsightInfo info = Info();
        info.SetLevel(level);
        EngineLoop.Frame();
        Assert.True(info.m_active);
        Assert.False(info.locked.activeSelf);
        Assert.Equal("2", info.insightXpBar.level.text);

        // Setting isOn fires onValueChanged, which runs TogglePersonalGhost through the listener
        // wired in Info.
        info.personalGhostToggle.isOn = false;
        Assert.False(level.personalGhostEnabled);
        Assert.Equal("ui.personal_ghost_disable", info.ghostText_Localized.localizationKey);
        info.insightToggle.isOn = false;
        Assert.False(level.insightEnabled);
        // A changed switch marks the level as changed in the expeditions overlay.
        Assert.Contains(level, ExpeditionsOverlay.Instance.changedLevels);

        // A restart reads the switches and the level's insight xp back from the save onto the level.
        level.personalGhostEnabled = level.insightEnabled = true;
        // The in-memory values are changed so that only a reload can bring back the saved ones.
        level.insightXp = 0;
        LoadSave();
        Assert.False(level.personalGhostEnabled);
        Assert.False(level.insightEnabled);
        Assert.Equal(700, level.insightXp);
    }

    [Fact]
    public void BelowTheFirstInsightLevelTheSwitchesStayLocked()
    {
        LevelData level = GameData.instance.GetLevelData("LVL_level_2");
        // 599 xp is one short of the 600 threshold, so the panel stays inactive.
        level.insightXp = 599;
        InsightInfo info = Info();
        info.SetLevel(level);
        EngineLoop.Frame();
        Assert.False(info.m_active);
        Assert.True(info.locked.activeSelf);
        info.personalGhostToggle.isOn = false;
        // A locked panel's toggle leaves the level's switch as it was.
        Assert.True(level.personalGhostEnabled);
    }

    [Fact]
    public void TheBarReadsXPDataAndFillsToTheLevelReached()
    {
        InsightXpBar bar = null;
        EngineLoop.Build(() => bar = Bar());
        // The bar starts at 0 and runs to 1900. It holds the table's ten thresholds with one
        // divider for each, and shows "1" before any filling.
        bar.Init(0, InsightXpBar.InsightXpBarType.Level, 1900);
        Assert.Equal(new[] { 0, 600, 1815, 3060, 4335, 5640, 6975, 8340, 9735, 11160 }, bar.m_xpPerLevel);
        Assert.Equal(10, bar.m_marksDividers.Count);
        Assert.Equal("1", bar.level.text);
        EngineLoop.Frames(300);
        Assert.Equal(1900, bar.GetCurrentXpValue());
        Assert.Equal(2, bar.GetLevel());
        // 1900 lies between 1815 and 3060, so the level index is 2, shown as "3".
        Assert.Equal("3", bar.level.text);
        // The fill is the share of the current level's band: (1900 - 1815) / (3060 - 1815) = 85 /
        // 1245 ≈ 0.068.
        Assert.InRange(bar.xpBar.localScale.y, 0.06f, 0.07f);
    }

    [Fact]
    public void TheGemsCarryTheirXpIntoTheBarAndFinish()
    {
        InsightXpGems gems = null;
        EngineLoop.Build(() =>
        {
            gems = new GameObject("Gems").AddComponent<InsightXpGems>();
            gems.xpBar = Bar();
            gems.insightGem = new GameObject("Gem");
            gems.insightGem.SetActive(false);
        });
        gems.xpBar.Init(0, InsightXpBar.InsightXpBarType.Level, 0);
        // The bar ends at 650, and the 150 xp between 500 and 650 is carried by gems.
        gems.Emit(500, 650);
        EngineLoop.Frames(5);
        Assert.Equal(InsightXpGems.InsightGemsManageState.Spawning, gems.m_state);
        // Five frames in, five gems exist and spawning is still going on.
        Assert.Equal(5, gems.m_insightParticles.Count);
        EngineLoop.Frames(120);
        Assert.True(gems.IsDone());
        Assert.Equal(650, gems.xpBar.GetCurrentXpValue());
        // 650 is past 600 but below 1815, so the level index is 1.
        Assert.Equal(1, gems.xpBar.GetLevel());
        // One gem of 10 xp each, hidden with the gems once they are done.
        Assert.Equal(15, gems.m_insightParticles.Count);
        Assert.False(gems.gameObject.activeSelf);
    }

    [Fact]
    public void TheEyeRunsItsResultsAnimationToTheEnd()
    {
        EvilEye eye = null;
        EngineLoop.Build(() =>
        {
            eye = new GameObject("EvilEye").AddComponent<EvilEye>();
            eye.xpBar = Bar();
            eye.insightGemManager = new GameObject("Gems").AddComponent<InsightXpGems>();
            // The eye and its gem manager share one bar, so the gems' xp lands on the bar the eye
            // reads.
            eye.insightGemManager.xpBar = eye.xpBar;
            eye.timeScaleCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            // The two unlock entries sit at 20 and 40 xp, both inside the 0 to 50 run below.
            eye.m_unlocksDescriptions = new[] { new EvilEye.UnlockPair("Hints", 20, 0), new EvilEye.UnlockPair("Ghost", 40, 1) };
        });
        // The eye starts hidden after it is built.
        Assert.False(eye.gameObject.activeSelf);
        eye.xpBar.Init(0, InsightXpBar.InsightXpBarType.Level, 0);
        eye.Activate(0, 50);
        // Activate leaves the eye waiting first; ten frames later it is moving the medal.
        Assert.Equal(EvilEye.EvilEyeState.Waiting, eye.m_state);
        EngineLoop.Frames(10);
        Assert.Equal(EvilEye.EvilEyeState.MovingMedal, eye.m_state);
        EngineLoop.Frames(60);
        Assert.True(eye.IsDone());
        // After the run the bar is expected at 40.
        Assert.Equal(40, eye.xpBar.GetCurrentXpValue());
        Assert.False(eye.gameObject.activeSelf);
        // The count leaves out two of the eye's children; after the first run two more remain.
        Assert.Equal(2, eye.transform.childCount - 2);
        // Shown twice more, the unlock text ends its ease and is freed, instead of piling up among the eye's children.
        for (int shown = 0; shown < 2; shown++)
        {
            eye.Activate(0, 50);
            // Each repeat gets 70 frames, the same 10 + 60 as the first run.
            EngineLoop.Frames(70);
        }
        Assert.Equal(1, eye.transform.childCount - 2);
    }

    [Fact]
    public void TheInsightEffectsTakeTheActorsColours()
    {
        ActorData actor = ScriptableObject.CreateInstance<ActorData>();
        actor.portalNoiseColor = new Color(1f, 0f, 0f);
        actor.insightBallColor = new Color(0f, 0f, 1f);
        InsightPortalFX portal = new GameObject("Portal").AddComponent<InsightPortalFX>();
        portal.portalRenderer = portal.gameObject.AddComponent<MeshRenderer>();
        portal.SetPortalActor(actor);
        MaterialPropertyBlock block = new MaterialPropertyBlock();
        portal.portalRenderer.GetPropertyBlock(block);
        // The portal's noise colour (1, 0, 0, 1) comes out scaled by 0.3 in every channel, alpha
        // included: (0.3, 0, 0, 0.3).
        Assert.Equal(new Color(0.3f, 0f, 0f, 0.3f), block.GetColor("_ColorA"));
        InsightBallFXUI ball = new GameObject("Ball").AddComponent<InsightBallFXUI>();
        ball.SetActor(actor, InsightBallFXUI.BallMode.Large);
        // The three-channel Color constructor gives alpha 1, so the ball image takes the insight
        // colour exactly.
        Assert.Equal(new Color(0f, 0f, 1f, 1f), ball.uiBallImage.color);
        // Large mode scales the particle image evenly by the large-particle constant.
        Assert.Equal(Vector3.one * InsightBallFXUI.PARTICLE_SCALE_LARGE, ball.uiParticleImage.rectTransform.localScale);
    }
}
