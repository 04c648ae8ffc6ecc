// Job "cutscenes": a story's CUTSCENE tag has the hub's location system play a location's cutscene through
// its PlayableDirector at the cutscene's fixed rate, a played one can be skipped; MissionCompleteManager
// plays its director and restores the game state; an intro card fades in and out.
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Playables;
using Xunit;

public class CutsceneTests : EngineTest
{
    // From the start: in the campaign's level the menu plays the story `bar`, whose second line's CUTSCENE tag plays
    // the hub's location cutscene (host/Boot.Cutscenes.cs); a key doesn't skip its first play, it does a later one.
    [Fact]
    public void AStorysCutsceneTagPlaysTheHubsCutsceneThenTheStoryGoesOn()
    {
        MainMenu menu = DialogueTests.StartInTheCampaignsLevel();
        LocationCutscene cutscene = Object.FindObjectOfType<LocationCutscene>();
        Assert.False(cutscene.GetContentIsActive());
        MenuDialogueBox box = menu._screenDialogue._stage._currentDialogueBox;

        Assert.True(menu.PlayDialogue("bar", null));
        EngineLoop.Frames(30);
        InputDriver.Tap("Space");
        EngineLoop.Frames(30);
        Assert.True(cutscene.GetContentIsActive());
        Assert.Equal("Watch the stage.", box._dialogueText.text);
        Assert.InRange(cutscene.director.time, 0.9, 1.0); // stepped 1/60 s a frame, not skipped
        Assert.False(cutscene.cutsceneData.hasPlayed);
        Assert.True(EngineLoop.RunUntil(() => box._dialogueText.text == "The band is good tonight.", 90));
        Assert.False(cutscene.GetContentIsActive());
        Assert.True(cutscene.cutsceneData.hasPlayed);
        Assert.Equal(1f, Time.timeScale);

        menu._screenDialogue._stage.OnDialogueChoiceIntroAnimationComplete();
        menu._screenDialogue._stage._choiceButtons[0].OnPressButton();
        Assert.True(EngineLoop.RunUntil(() => menu.GetCurrentState() == MainMenu.State.Location, 300));
        menu.PlayDialogue("bar", null);
        EngineLoop.Frames(30);
        InputDriver.Tap("Space");
        Assert.True(EngineLoop.RunUntil(() => box._dialogueText.text == "The band is good tonight.", 5));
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
