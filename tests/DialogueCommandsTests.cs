// Job "dialogue" (stage commands): the shipped story `gift` (src/Resources/Dialogue) moves the stage's background to
// a location (location tag), shows an item on the stage (SHOW_ITEM), sets a hub variable (SET_HUB_VAR) and branches
// on it through the GETHUBVAR function the screen binds; its GIFT tag gives the speaker a gift (the relationships job).
using Global;
using UnityEngine;
using Xunit;

public class DialogueCommandsTests : EngineTest
{
    [Fact]
    public void AStoryMovesToALocationShowsAnItemSetsAHubVariableReadsItBackAndGivesAGift()
    {
        Boot.Start();
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        DialogueData dialogueData = Resources.Load<DialogueData>("Dialogue/DialogueData");
        dialogueData.Initialize();
        PlayerPrefs.SetInt("CAMPAIGN", 0);
        MenuScreenDialogue screen = null;
        MenuDialogueStage stage = null;
        EngineLoop.Build(() =>
        {
            new GameObject("Hub").AddComponent<Hub>();
            screen = new GameObject("Dialogue").AddComponent<MenuScreenDialogue>();
            screen.pillarBox = new GameObject("PillarBox").AddComponent<UIPillarBox>();
            stage = new GameObject("Stage").AddComponent<MenuDialogueStage>();
            screen._stage = stage;
            stage._screenDialogue = screen;
            MenuDialogueBox box = new GameObject("DialogueBox").AddComponent<MenuDialogueBox>();
            box.transform.SetParent(stage.transform);
            box._dialogueText = box.gameObject.AddComponent<TMPro.TextMeshProUGUI>();
            box._textAnimator = box.gameObject.AddComponent<Febucci.UI.TextAnimator>();
            box._textAnimatorPlayer = box.gameObject.AddComponent<NWTextAnimatorPlayer>();
            stage.dialogueBoxes = new[] { box };
            stage._currentDialogueBox = box;
            foreach (string slot in new[] { "Left", "Left_Alt", "Right", "Right_Alt" })
            {
                MenuScreenDialogueActor actor = new GameObject(slot).AddComponent<MenuScreenDialogueActor>();
                actor.transform.SetParent(stage.transform);
                actor.emoteFX = actor.gameObject.AddComponent<MenuScreenActorEmoteFX>();
                actor._actorImage = actor.gameObject.AddComponent<UnityEngine.UI.Image>();
                typeof(MenuDialogueStage).GetField("_actor" + slot).SetValue(stage, actor);
            }
            stage.shownItemPanel = new GameObject("ShownItem").AddComponent<MenuScreenDialogueShownItem>();
            stage.shownItemPanel.transform.SetParent(stage.transform);
            stage.miniCGPanel = new GameObject("MiniCG").AddComponent<MenuScreenDialogueStageMiniCG>();
            stage.miniCGPanel.canvasGroup = stage.miniCGPanel.gameObject.AddComponent<CanvasGroup>();
            stage.miniCGPanel.miniCGImage = stage.miniCGPanel.gameObject.AddComponent<UnityEngine.UI.Image>();
        });

        Sprite smile = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero);
        ActorData.ByName("Violet")._sprites = new Sprite[] { null, null, smile }; // her portraits by emotion
        screen.PlayStory(dialogueData.GetStoryJSON("gift"));
        Assert.True(EngineLoop.RunUntil(() => stage._currentDialogueBox._dialogueText.text == "Here, take this.", 300));
        Assert.True(EngineLoop.RunUntil(() => !screen.GetIsStoryRunning(), 300));
        Assert.Equal("Violet", stage._actorLeft.GetCurrentActorID()); // her cast tag puts her on her side's slot
        Assert.Same(smile, stage._actorLeft._actorImage.sprite); // the last line's emote tag shows her portrait of it
        Assert.Equal("store", MainMenu.Instance()._currentLocation.locationID);
        Assert.Equal("Medkit", stage.shownItemPanel._currentItem.id);
        Assert.Equal("MCG_MEDKIT", stage.miniCGPanel._currentMiniCG.imageID); // SHOW_MINICG fades it in over its time
        Assert.True(EngineLoop.RunUntil(() => stage.miniCGPanel.canvasGroup.alpha == 1f, 200));
        Assert.Equal(1, GameDataManager.hubVariables["VAR_GOT_MEDKIT"]);
        Assert.Equal("Keep it close.", stage._currentDialogueBox._dialogueText.text);
        Assert.Equal(100, TorvaBexSaveManager.current.GetActorXp("Violet")); // its GIFT tag gives Violet one gift
    }
}
