// The dialogue screen as the menu scene holds it: the screen's pillar box, the stage with its dialogue box (text,
// text animator and typewriter), the four actor slots (each with its portrait image), the shown-item panel and the choice panel with its button
// template; the dialogue background behind it, the level director and cutscene system the menu plays dialogue
// through, the screen effects it resets, the story engine and the dialogue data (src/Resources/Dialogue) on Game.
using UnityEngine;

public static partial class Boot
{
    static void BuildDialogue(MainMenu menu, Game game)
    {
        DialogueData dialogueData = Resources.Load<DialogueData>("Dialogue/DialogueData");
        dialogueData.Initialize();
        if (game != null) game.SetGameData(game._gameData, dialogueData);
        if (Object.FindObjectOfType<LevelDirector>() == null) new GameObject("LevelDirector").AddComponent<LevelDirector>();
        if (Object.FindObjectOfType<CutsceneSystem>() == null) new GameObject("CutsceneSystem").AddComponent<CutsceneSystem>();
        new GameObject("StoryEngine").AddComponent<StoryEngine>();
        new GameObject("GFXEffects_Manager").AddComponent<GFXEffects_Manager>();
        MenuDialogueBackground background = new GameObject("MenuDialogueBackground").AddComponent<MenuDialogueBackground>();
        background._BG = background.gameObject.AddComponent<UnityEngine.UI.Image>();
        background.gameObject.SetActive(false);

        MenuScreenDialogue screen = menu._screenDialogue;
        screen.pillarBox = Child<UIPillarBox>(screen.transform, "PillarBox");
        MenuDialogueStage stage = Child<MenuDialogueStage>(screen.transform, "Stage");
        screen._stage = stage;
        stage._screenDialogue = screen;
        MenuDialogueBox box = Child<MenuDialogueBox>(stage.transform, "DialogueBox");
        box._dialogueText = Child<TMPro.TextMeshProUGUI>(box.transform, "Text");
        box._textAnimator = box._dialogueText.gameObject.AddComponent<Febucci.UI.TextAnimator>();
        box._textAnimatorPlayer = box._dialogueText.gameObject.AddComponent<NWTextAnimatorPlayer>();
        stage.dialogueBoxes = new[] { box };
        stage._currentDialogueBox = box;
        foreach (string slot in new[] { "Left", "Left_Alt", "Right", "Right_Alt" })
        {
            MenuScreenDialogueActor actor = Child<MenuScreenDialogueActor>(stage.transform, slot);
            actor.emoteFX = actor.gameObject.AddComponent<MenuScreenActorEmoteFX>();
            actor._actorImage = actor.gameObject.AddComponent<UnityEngine.UI.Image>();
            typeof(MenuDialogueStage).GetField("_actor" + slot).SetValue(stage, actor);
        }
        stage.shownItemPanel = Child<MenuScreenDialogueShownItem>(stage.transform, "ShownItem");
        stage._choicePanel = new GameObject("Choices");
        stage._choicePanel.transform.SetParent(stage.transform);
        stage._choicePanel.AddComponent<Animator>();
        stage._choiceButtonTemplate = new GameObject("ChoiceTemplate");
        stage._choiceButtonTemplate.transform.SetParent(stage.transform);
        stage._choiceButtonTemplate.AddComponent<MenuButtonDialogueChoice>();
        stage._choiceButtonTemplate.SetActive(false);
        // The location screen the dialogue's end returns to, with its two action button templates.
        menu._screenLocation._menuButtonActionTemplateBig = Child<MenuButtonHolder>(menu._screenLocation.transform, "ActionBig");
        menu._screenLocation._menuButtonActionTemplateSmall = Child<MenuButtonHolder>(menu._screenLocation.transform, "ActionSmall");
    }
}
