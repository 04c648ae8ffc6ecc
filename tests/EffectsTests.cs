// Job "environment and effects", the parts the start joins: the level's environment shown by the
// EnvironmentManager, the CRT effect following the menu's states; and the effects a level's scene holds.
using UnityEngine;
using UnityEngine.Rendering.Universal;
using Xunit;

public class EffectsTests : EngineTest
{
    public EffectsTests()
    {
        Singleton<EnvironmentManager>.applicationIsQuitting = false;
        Singleton<EnvironmentManager>._instance = null;
        CameraManager.Cameras.Clear();
        PoolFactory._pools.Clear();
    }

    // A level played from the start registers its scene's environment (its Setup) and shows it; the next
    // level's load clears the last one's.
    [Fact]
    public void ALevelFromTheStartShowsItsEnvironment()
    {
        Boot.Start();
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        EnvironmentManager manager = EnvironmentManager.Instance;
        Game.Instance.PlayLevel("LVL_level_1", true);
        Assert.True(EngineLoop.RunUntil(() => Game.Instance._levelSetup && manager._environmentDict.ContainsKey("Level1"), 600));
        Setup first = manager._environmentDict["Level1"];
        Assert.True(first.gameObject.activeInHierarchy);

        Game.Instance.PlayLevel("LVL_level_2", true);
        Assert.True(EngineLoop.RunUntil(() => Game.Instance._currentLevel.levelID == "LVL_level_2" && Game.Instance._levelSetup, 600));
        Assert.Equal(new[] { "Level2" }, manager._environmentDict.Keys);
        Assert.True(manager._environmentDict["Level2"].gameObject.activeInHierarchy);

        // A level loaded through GameController (the rush's and the cheats' way) shows its environment too.
        GameController.Instance.LoadLevel(Game.Instance._gameData.GetLevelData("LVL_level_3"));
        Assert.True(EngineLoop.RunUntil(() => manager._environmentDict.ContainsKey("Level3"), 60));
        EngineLoop.Frame();
        Assert.True(manager._environmentDict["Level3"].gameObject.activeInHierarchy);
    }

    // Only the active scene's environment is on; a scene registered again replaces (destroys) its old one;
    // a scene with none is an error.
    [Fact]
    public void OnlyTheActiveEnvironmentIsOnAndAReregisteredOneReplacesTheOld()
    {
        EnvironmentManager manager = null;
        Setup a = null, b = null, again = null;
        EngineLoop.Build(() =>
        {
            manager = new GameObject("EnvironmentManager").AddComponent<EnvironmentManager>();
            a = new GameObject("A").AddComponent<Setup>();
            b = new GameObject("B").AddComponent<Setup>();
        });
        manager.OnLoadLevel();
        manager.RegisterEnvironment("A", a);
        manager.RegisterEnvironment("B", b);
        manager.SetActiveScene("B");
        Assert.False(a.gameObject.activeSelf);
        Assert.True(b.gameObject.activeSelf);

        EngineLoop.Build(() => again = new GameObject("B2").AddComponent<Setup>());
        manager.RegisterEnvironment("B", again);
        EngineLoop.Frame();
        Assert.False(b);
        manager.SetActiveScene("C");
        Assert.False(again.gameObject.activeSelf);
    }

    // The CRT effect (OnDuringMenu, on the menu's CRT camera) turns on when play gives way to a menu
    // screen (the pause) and off when play resumes.
    [Fact]
    public void TheCRTEffectIsOnDuringThePauseAndOffInPlay()
    {
        Boot.Start();
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        CRTEffectController crt = MainMenu.Instance().CRTCamera.GetComponent<CRTEffectController>();
        Game.Instance.PlayLevel("LVL_level_1", true);
        Assert.True(EngineLoop.RunUntil(() => MainMenu.Instance()._currentState == MainMenu.State.None, 600));
        Assert.False(crt._crtOn);
        Assert.Equal(CRTEffectController.RENDERER_INDEX_CRT_OFF, crt.camData.rendererIndex);

        MainMenu.Instance().PauseGame(true);
        Assert.True(crt._crtOn);
        Assert.Equal(CRTEffectController.RENDERER_INDEX_CRT_ON, crt.camData.rendererIndex);
        MainMenu.Instance().PauseGame(false);
        Assert.False(crt._crtOn);
    }

    // The camera stack: the highest-priority camera that may be base renders as Base with the others in its
    // stack (lowest priority first); a camera disabled leaves the stack, and a base that gives way keeps none.
    [Fact]
    public void TheBaseCameraStacksTheOthersByPriority()
    {
        Camera low = null, mid = null, high = null;
        EngineLoop.Build(() =>
        {
            low = StackCamera("Low", 1, false);
            mid = StackCamera("Mid", 5, true);
            high = StackCamera("High", 9, false);
            mid.transform.position = new Vector3(0f, 2f, 0f);
        });
        var data = mid.GetUniversalAdditionalCameraData();
        Assert.Equal(CameraRenderType.Base, data.renderType);
        Assert.Equal(new[] { low, high }, data.cameraStack);
        Assert.Equal(CameraRenderType.Overlay, low.GetUniversalAdditionalCameraData().renderType);
        Assert.Equal(new Vector3(0f, 2f, 0f), CameraManager.Position);

        high.gameObject.SetActive(false);
        Assert.Equal(new[] { low }, data.cameraStack);

        // A higher camera that may be base takes over: the old base keeps no stack of its own.
        Camera top = null;
        EngineLoop.Build(() => top = StackCamera("Top", 12, true));
        Assert.Equal(new[] { low, mid }, top.GetUniversalAdditionalCameraData().cameraStack);
        Assert.Empty(data.cameraStack);
    }

    static Camera StackCamera(string name, int priority, bool canBeBase)
    {
        var go = new GameObject(name);
        Camera camera = go.AddComponent<Camera>();
        var stack = go.AddComponent<CameraStackPriority>();
        stack.Priority = priority;
        stack.CanPromoteToBase = canBeBase;
        return camera;
    }

    // The map's post-processing (a Map animator, in a location): its volume's weight springs in and out,
    // the volume switched off at 0 and on again as it rises; the location volume follows its own spring;
    // the pause zeroes both.
    [Fact]
    public void PostProcessingWeightsFollowTheirSprings()
    {
        PostProcessingAnimator pp = null;
        EngineLoop.Build(() =>
        {
            new GameObject("TimeManager").AddComponent<TimeManager>();
            new GameObject("Location").AddComponent<LocationController>();
            pp = new GameObject("PP").AddComponent<PostProcessingAnimator>();
            pp._type = PostProcessingAnimator.Type.Map;
        });
        pp.StartCoroutine(pp.TransitionBlur(true));
        pp.AnimateLocationWeightIn();
        EngineLoop.Frames(120);
        Assert.Equal(1f, pp._volume.weight, 2);
        Assert.Equal(1f, pp._locationVolume.weight, 2);

        pp.SetWeight(0f, false);
        pp._weightSpring._valueV = 0f;
        EngineLoop.Frame();
        Assert.False(pp._volume.enabled);
        pp.SetCategory("DialogueIn");
        EngineLoop.Frames(10);
        Assert.True(pp._volume.enabled);
        Assert.InRange(pp._volume.weight, 0.1f, 0.99f);

        pp._paused = true;
        EngineLoop.Frame();
        Assert.Equal(0f, pp._locationVolume.weight);
    }

    // Pooled particles (Exploder): a spawn with a lifetime switches off when it ends and its copy is reused;
    // a spawn without one loops on.
    [Fact]
    public void PooledParticlesLiveTheirLifetimeAndAreReused()
    {
        Exploder exploder = null;
        EngineLoop.Build(() =>
        {
            exploder = new GameObject("Exploder").AddComponent<Exploder>();
            exploder.spawnIntroParticles = ParticleTemplate("SpawnIntro");
            exploder.spawnParticles = ParticleTemplate("Spawn");
        });
        exploder.SpawnIntro(new Vector3(1f, 0f, 0f), 0.5f);
        ParticlePoolable intro = PoolFactory._pools[exploder.spawnIntroParticles.gameObject][0].GetComponent<ParticlePoolable>();
        Assert.Equal(new Vector3(1f, 0f, 0f), intro.transform.position);
        Assert.False(intro._particles.main.loop);
        exploder.Spawn(Vector3.zero);
        ParticlePoolable looping = PoolFactory._pools[exploder.spawnParticles.gameObject][0].GetComponent<ParticlePoolable>();
        EngineLoop.Frames(40);
        Assert.False(intro.gameObject.activeSelf);
        Assert.True(looping.gameObject.activeSelf);
        Assert.True(looping._particles.main.loop);

        exploder.SpawnIntro(Vector3.zero, 0.5f);
        Assert.Single(PoolFactory._pools[exploder.spawnIntroParticles.gameObject]);
        Assert.True(intro.gameObject.activeSelf);
    }

    static ParticlePoolable ParticleTemplate(string name)
    {
        var go = new GameObject(name);
        ParticlePoolable poolable = go.AddComponent<ParticlePoolable>();
        poolable._particles = go.AddComponent<ParticleSystem>();
        return poolable;
    }

    // The UI and level effects: an indicator fades in on its spring and scales by the player's distance; a
    // shine starts from its holder's start scale; a shake jitters its rect; the sun takes the light settings'
    // override (directional, its direction pinned); water's moving particles and foam rise while it moves; the grass bends around
    // the player's feet.
    [Fact]
    public void UIAndLevelEffectsComputeEachFrame()
    {
        UIIndicator indicator = null;
        WaterFX water = null;
        UIShine shine = null;
        DirectionalLight sun = null;
        UIShake shake = null;
        EngineLoop.Build(() =>
        {
            var manager = new GameObject("GameManager").AddComponent<GameManager>();
            manager.player = new GameObject("Player").AddComponent<Player>();
            manager.player._renderer.transform.position = new Vector3(2f, 3f, 4f);
            indicator = new GameObject("Indicator").AddComponent<UIIndicator>();
            indicator.indicatorHolder = new GameObject("Holder");
            indicator.indicatorRenderer = indicator.indicatorHolder.AddComponent<MeshRenderer>();
            indicator.SetTargetTransform(new GameObject("Target").transform);
            indicator._targetTransform.position = new Vector3(0f, 0f, 20f);
            water = new GameObject("Water").AddComponent<WaterFX>();
            shine = new GameObject("Shine").AddComponent<UIShine>();
            shine.holder = new GameObject("ShineHolder").transform;
            sun = new GameObject("Sun").AddComponent<DirectionalLight>();
            var over = new GameObject("LightSettings").AddComponent<DirectionalLightOverride>();
            over.transform.rotation = Quaternion.Euler(50f, 30f, 0f);
            shake = new GameObject("Shake").AddComponent<RectTransform>().gameObject.AddComponent<UIShake>();
        });
        GrassGod.SummonTheGrassGod();
        indicator.SetVisible(true, true);
        EngineLoop.Frames(30);
        Assert.Equal(1f, indicator._indicatorMat.GetFloat("_Visibility"), 2);
        Assert.Equal(new Vector3(1.3f, 1.3f, 1.3f), indicator.indicatorHolder.transform.localScale);
        Assert.Equal(new Vector3(0.4f, 0.4f, 0.4f), shine.holder.localScale);
        Assert.Equal(new Vector4(2f, 2f, 4f, 0f), Shader.GetGlobalVector(GrassEnhancer.GetGlobalID()));

        Assert.Equal(LightType.Directional, sun._Light.type);
        Assert.Equal(1.5f, sun._Light.intensity);
        sun.transform.rotation = Quaternion.identity;
        EngineLoop.Frame();
        Assert.True(Vector3.Angle(Quaternion.Euler(50f, 30f, 0f) * Vector3.forward, sun.transform.forward) < 0.01f);
        Assert.NotEqual(Vector3.zero, shake.transform.localPosition);
        Assert.InRange(shake.transform.localPosition.x, -2.5f, 2.5f);

        Assert.Equal(2f, water.waterParticlesStill.emission.rateOverTimeMultiplier);
        water.transform.position = Vector3.one;
        EngineLoop.Frame();
        Assert.Equal(20f, water.waterParticlesMoving.emission.rateOverTimeMultiplier);
        Assert.Equal(50f, water.waterParticlesFoam.emission.rateOverTimeMultiplier);
    }
}
