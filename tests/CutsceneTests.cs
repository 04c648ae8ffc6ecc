// Job "cutscenes": the hub's location system plays a location's cutscene through its PlayableDirector
// at the cutscene's fixed rate, a played one can be skipped; MissionCompleteManager plays its director
// and restores the game state; an intro card fades in and out.
using System.Collections;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Playables;
using Xunit;

public class CutsceneTests : EngineTest
{
    // As the hub's scene holds them: the hub and a location cutscene (tagged for lookup) whose
    // director the cutscene steps by hand.
    static LocationCutscene BuildCutscene(out Global.Hub hub)
    {
        Global.Hub h = null;
        LocationCutscene cutscene = null;
        EngineLoop.Build(() =>
        {
            h = new GameObject("Hub").AddComponent<Global.Hub>();
            var go = new GameObject("Cutscene") { tag = "LocationCutscene" };
            cutscene = go.AddComponent<LocationCutscene>();
            cutscene.contents = new GameObject("Contents");
            cutscene.contents.transform.SetParent(go.transform, false);
            cutscene.director = go.AddComponent<PlayableDirector>();
            cutscene.director.timeUpdateMode = DirectorUpdateMode.Manual;
            cutscene.cutsceneData = ScriptableObject.CreateInstance<LocationCutsceneData>();
            cutscene.cutsceneData.cutsceneID = "CS_BAR";
            cutscene.cutsceneData.timelineLength = 1f;
        });
        EngineLoop.Frame();
        hub = h;
        return cutscene;
    }

    static IEnumerator Play(Global.Hub hub, LocationCutsceneData data, bool[] done)
    {
        yield return hub.locationSystem.PausedLocationRoutine(data);
        done[0] = true;
    }

    [Fact]
    public void TheLocationSystemPlaysTheCutsceneFrameByFrameAndHidesItAfter()
    {
        LocationCutscene cutscene = BuildCutscene(out Global.Hub hub);
        Assert.False(cutscene.GetContentIsActive());
        var done = new bool[1];
        hub.StartCoroutine(Play(hub, cutscene.cutsceneData, done));
        EngineLoop.Frames(31);
        Assert.True(cutscene.GetContentIsActive());
        Assert.Equal(0.5, cutscene.director.time, 2);

        Assert.True(EngineLoop.RunUntil(() => done[0], 60));
        Assert.True(cutscene.director.time >= 1.0);
        Assert.True(cutscene.cutsceneData.hasPlayed);
        Assert.False(cutscene.GetContentIsActive());
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void APlayedCutsceneIsSkippedByAnyKeyAndAFirstPlayIsNot()
    {
        LocationCutscene cutscene = BuildCutscene(out Global.Hub hub);
        var done = new bool[1];
        hub.StartCoroutine(Play(hub, cutscene.cutsceneData, done));
        EngineLoop.Frames(10);
        InputDriver.Tap("Space");
        EngineLoop.Frames(5);
        Assert.False(done[0]);
        EngineLoop.RunUntil(() => done[0], 60);

        done[0] = false;
        hub.StartCoroutine(Play(hub, cutscene.cutsceneData, done));
        EngineLoop.Frames(10);
        InputDriver.Tap("Space");
        Assert.True(EngineLoop.RunUntil(() => done[0], 5));
        Assert.True(cutscene.director.time >= 1.0);
    }

    [Fact]
    public void MissionCompletePlaysItsTimelineThenRestoresTheGameState()
    {
        MissionCompleteManager manager = null;
        GameplayController gameplay = null;
        EngineLoop.Build(() =>
        {
            gameplay = new GameObject("GameplayController").AddComponent<GameplayController>();
            manager = new GameObject("MissionComplete").AddComponent<MissionCompleteManager>();
            manager.activationEndMarker = new GameObject("EndMarker");
            manager.timelineStartDelay = 0.5f;
            manager.director = manager.gameObject.AddComponent<PlayableDirector>();
            manager.director.playOnAwake = false;
            var timeline = ScriptableObject.CreateInstance<LocationCutsceneData>();
            timeline.timelineLength = 2f;
            manager.director.playableAsset = timeline;
        });
        ClockStone.AudioController.PlayMusic("music_level");
        EngineLoop.Frames(20);
        Assert.Equal(GameplayController.State.TimelineCutscene, gameplay.currentState);
        Assert.Null(ClockStone.AudioController.GetCurrentMusic());
        Assert.Equal(PlayState.Paused, manager.director.state);

        EngineLoop.Frames(60);
        Assert.Equal(PlayState.Playing, manager.director.state);
        EngineLoop.Frames(180);
        Assert.True(manager);
        // The timeline's activation track shows the end marker.
        manager.activationEndMarker.SetActive(true);
        EngineLoop.Frames(2);
        Assert.False(manager);
        Assert.NotEqual(GameplayController.State.TimelineCutscene, gameplay.currentState);
    }

    [Fact]
    public void AnIntroCardFadesInHoldsAndFadesOutWhenItsClipEnds()
    {
        IntroCard card = new GameObject("Card").AddComponent<IntroCard>();
        card.canvasGroup = card.gameObject.AddComponent<CanvasGroup>();
        // An image card: no video player in the scene.
        card.videoPlayer = null;
        EngineLoop.Frame();
        card.FadeIn();
        EngineLoop.Frames(30);
        Assert.Equal(0.5f, card.canvasGroup.alpha, 1);
        EngineLoop.Frames(90);
        Assert.Equal(1f, card.canvasGroup.alpha);
        Assert.True(card.IsPlaying());

        // The alpha falls with the timer the fade in left at 2 s: full for a second, then to 0.
        card.DelegateVideoEnd(null);
        EngineLoop.Frames(70);
        Assert.Equal(0.83f, card.canvasGroup.alpha, 2);
        EngineLoop.Frames(60);
        Assert.Equal(0f, card.canvasGroup.alpha);
        card.Stop();
        Assert.False(card.IsPlaying());
        Assert.False(card.gameObject.activeSelf);
    }

    // The hub's backdrop: its camera springs to the dialogue framing and back, and the player entering
    // a location's trigger puts that location's background on the backdrop's renderers.
    [Fact]
    public void TheBackdropFramesTheDialogueAndTakesTheEnteredLocationsBackground()
    {
        LocationBGManager bg = null;
        TriggerEnterLocation trigger = null;
        GameObject player = null;
        EngineLoop.Build(() =>
        {
            bg = new GameObject("LocationBG").AddComponent<LocationBGManager>();
            bg._cameraStartPosition = new Vector3(0f, 0f, -20f);
            bg._cameraStartOrthoSize = 1f;
            bg.bgRenderer = new Renderer[] { new GameObject("Backdrop").AddComponent<MeshRenderer>() };
            bg._bgMat = new[] { new Material((Shader)null) };
            bg.ppAnim = bg.gameObject.AddComponent<PostProcessingAnimator>();
            trigger = new GameObject("Bar").AddComponent<TriggerEnterLocation>();
            trigger.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            trigger._location = ScriptableObject.CreateInstance<LocationData>();
            trigger._location.background = Sprite.Create(new Texture2D(4, 4), new Rect(0f, 0f, 4f, 4f), Vector2.zero);
            player = new GameObject("Player");
            player.transform.position = new Vector3(10f, 0f, 0f);
            player.AddComponent<Player>();
            player.AddComponent<BoxCollider>();
            player.AddComponent<Rigidbody>();
        });
        EngineLoop.Frame();
        bg.AnimateDialogueIn();
        EngineLoop.Frames(180);
        Assert.True(Vector3.Distance(new Vector3(1.25f, 0f, 10f), bg.bgCamera.transform.position) < 0.01f);
        Assert.Equal(0.7f, bg.bgCamera.orthographicSize, 3);
        Assert.Equal(1f, bg.ppAnim._weightSpring.goal);
        bg.AnimateDialogueOut();
        EngineLoop.Frames(180);
        Assert.True(Vector3.Distance(new Vector3(0f, 0f, -20f), bg.bgCamera.transform.position) < 0.01f);

        player.transform.position = Vector3.zero;
        EngineLoop.Frames(2);
        Assert.Same(trigger._location, bg._currentLocation);
        var block = new MaterialPropertyBlock();
        bg.bgRenderer[0].GetPropertyBlock(block);
        Assert.Same(trigger._location.backgroundTexture, block.GetTexture("_MainTex"));
        Assert.False(trigger.gameObject.activeSelf);
    }
}
