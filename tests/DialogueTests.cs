// Job "dialogue": MenuScreenDialogue plays the shipped story (src/Resources/Dialogue) on MenuDialogueStage: its lines
// in MenuDialogueBox, its choice as MenuButtonDialogueChoice buttons, the chosen one continuing. StoryEngine starts the
// story from DialogueData with the hub's game variables and saves and loads its state.
using Global;
using Ink.Runtime;
using UnityEngine;
using Xunit;

public class DialogueTests : EngineTest
{
    static StoryEngine BootWithStoryEngine()
    {
        Boot.Start();
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        // As the menu scene holds them: the dialogue data on Game, the hub and the story engine.
        DialogueData dialogueData = Resources.Load<DialogueData>("Dialogue/DialogueData");
        dialogueData.Initialize();
        Game.Instance.SetGameData(Game.Instance._gameData, dialogueData);
        PlayerPrefs.SetInt("CAMPAIGN", 0); // the hub's dialogue runs in the campaign being played
        new GameObject("Hub").AddComponent<Hub>();
        return new GameObject("StoryEngine").AddComponent<StoryEngine>();
    }

    [Fact]
    public void TheDialogueScreenPlaysTheStoryOnTheStageAndTheChosenButtonContinuesIt()
    {
        BootWithStoryEngine();
        GameDataManager.saveData._money = 42;
        MenuScreenDialogue screen = null;
        MenuDialogueStage stage = null;
        MenuDialogueBox box = null;
        EngineLoop.Build(() =>
        {
            screen = new GameObject("Dialogue").AddComponent<MenuScreenDialogue>();
            screen.pillarBox = new GameObject("PillarBox").AddComponent<UIPillarBox>();
            stage = new GameObject("Stage").AddComponent<MenuDialogueStage>();
            screen._stage = stage;
            stage._screenDialogue = screen;
            box = new GameObject("DialogueBox").AddComponent<MenuDialogueBox>();
            box.transform.SetParent(stage.transform);
            GameObject text = new GameObject("Text");
            text.transform.SetParent(box.transform);
            box._dialogueText = text.AddComponent<TMPro.TextMeshProUGUI>();
            box._textAnimator = text.AddComponent<Febucci.UI.TextAnimator>();
            box._textAnimatorPlayer = text.AddComponent<NWTextAnimatorPlayer>();
            stage.dialogueBoxes = new[] { box };
            stage._currentDialogueBox = box;
            MenuScreenDialogueActor Actor(string name)
            {
                MenuScreenDialogueActor actor = new GameObject(name).AddComponent<MenuScreenDialogueActor>();
                actor.transform.SetParent(stage.transform);
                actor.emoteFX = actor.gameObject.AddComponent<MenuScreenActorEmoteFX>();
                return actor;
            }
            stage._actorLeft = Actor("Left");
            stage._actorLeft_Alt = Actor("Left_Alt");
            stage._actorRight = Actor("Right");
            stage._actorRight_Alt = Actor("Right_Alt");
            stage._choicePanel = new GameObject("Choices");
            stage._choicePanel.transform.SetParent(stage.transform);
            stage._choicePanel.AddComponent<Animator>();
            stage._choiceButtonTemplate = new GameObject("ChoiceTemplate");
            stage._choiceButtonTemplate.transform.SetParent(stage.transform);
            stage._choiceButtonTemplate.AddComponent<MenuButtonDialogueChoice>();
            stage._choiceButtonTemplate.SetActive(false);
        });

        screen.PlayStory(Game.Instance._dialogueData.GetStoryJSON(StoryEngine.MAIN_INK_ID));
        Assert.True(EngineLoop.RunUntil(() => box._dialogueText.text == "Welcome back.", 60));
        Assert.True(EngineLoop.RunUntil(() => stage._choiceButtons.Count == 2, 120));
        Assert.Equal("You have 42 credits.", box._dialogueText.text);
        Assert.Equal("Take the job", stage._choiceButtons[0]._text.text);
        Assert.Equal("Not today", stage._choiceButtons[1]._text.text);

        stage.OnDialogueChoiceIntroAnimationComplete(); // the choice panel's intro animation event
        stage._choiceButtons[1].OnPressButton();
        Assert.True(EngineLoop.RunUntil(() => !screen.GetIsStoryRunning(), 120));
        Assert.Equal("Come back later.", box._dialogueText.text);
        Assert.Empty(stage._choiceButtons);
    }

    // From the start, as the README's clicks: Continue, then the campaign's button; its level plays.
    internal static MainMenu StartInTheCampaignsLevel()
    {
        Boot.Start();
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        MainMenu menu = MainMenu.Instance();
        menu.OnPressButtonStartGame();
        EngineLoop.Frames(30);
        menu._screenCampaign._campaignButtons[0].DoPlayCampaign();
        EngineLoop.Frames(200);
        return menu;
    }

    // From the start: the campaign's level plays, the menu plays the story `main` (MainMenu.PlayDialogue) on its
    // dialogue screen, the chosen button continues it, and its end returns the menu to the location screen and
    // calls back the one who asked for it.
    [Fact]
    public void TheMenuPlaysADialogueInTheCampaignsLevelAndItsEndReturnsToTheLocation()
    {
        MainMenu menu = StartInTheCampaignsLevel();

        // The level's ending dialogue plays through the menu; its end lets the mission complete.
        DialogueController ending = new GameObject("DialogueController").AddComponent<DialogueController>();
        ending.StartEndingDialogue(StoryEngine.MAIN_INK_ID);
        Assert.False(DialogueController.ReadyToEscape);
        MenuDialogueStage stage = menu._screenDialogue._stage;
        Assert.True(EngineLoop.RunUntil(() => stage._choiceButtons.Count == 2, 300));
        Assert.Equal("You have 20 credits.", stage._currentDialogueBox._dialogueText.text);
        stage.OnDialogueChoiceIntroAnimationComplete();
        stage._choiceButtons[0].OnPressButton();
        Assert.True(EngineLoop.RunUntil(() => stage._currentDialogueBox._dialogueText.text == "Good. The job is yours.", 60));
        Assert.True(EngineLoop.RunUntil(() => menu.GetCurrentState() == MainMenu.State.Location, 300));
        Assert.True(DialogueController.ReadyToEscape);
        Assert.False(menu.PlayDialogue("missing", null)); // no such story: nothing plays
    }

    [Fact]
    public void TheMainStoryPlaysWithTheHubsMoneyAndTheChosenBranchContinues()
    {
        StoryEngine engine = BootWithStoryEngine();
        GameDataManager.saveData._money = 42;
        engine.StartStory("Main");
        Story story = engine._story;

        Assert.Equal("Welcome back.\n", story.Continue());
        Assert.Contains("cast: Raz", story.currentTags);
        Assert.Equal("You have 42 credits.\n", story.Continue());
        Assert.False(story.canContinue);
        Assert.Equal(new[] { "Take the job", "Not today" }, story.currentChoices.ConvertAll(c => c.text).ToArray());

        story.ChooseChoiceIndex(1);
        Assert.Equal("Come back later.\n", story.Continue());
    }

    // The state saved in PlayerPrefs comes back into a newly started story; with none saved the story starts fresh.
    [Fact]
    public void SavedStoryStateLoadsIntoANewStory()
    {
        StoryEngine engine = BootWithStoryEngine();
        engine.StartStory(StoryEngine.MAIN_INK_ID);
        engine.LoadStoryState();
        Assert.Equal("Welcome back.\n", engine._story.Continue());
        engine._story.Continue();
        engine._story.ChooseChoiceIndex(0);
        engine.SaveStoryState();

        engine.StartStory(StoryEngine.MAIN_INK_ID);
        engine.LoadStoryState();
        Assert.Equal("Good. The job is yours.\n", engine._story.Continue());
    }

    [Fact]
    public void AStoryIDNotInTheDialogueDataThrows()
    {
        StoryEngine engine = BootWithStoryEngine();
        Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => engine.StartStory("missing"));
    }
}
