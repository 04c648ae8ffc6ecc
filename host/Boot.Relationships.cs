// The relationship status screen as the menu scene holds it: the actor's name and description labels, the
// portrait, the XP bar (its levels the relationship table) and gems, the gift counter, the reward timeline
// with its two element templates and the reward archive; the actors it cycles (src/Resources/Actors); the
// pause canvas's status tab, the story engine and the save manager the screen reports to.
using System.Linq;
using UnityEngine;

public static partial class Boot
{
    static readonly string[] RelationshipActors = { "Violet", "Raz" };

    static void BuildRelationships(MainMenu menu)
    {
        new GameObject("StatusPauseCanvasMenu").AddComponent<StatusPauseCanvasMenu>();
        new GameObject("TorvaBexFungusEngine").AddComponent<TorvaBexFungusEngine>();
        new GameObject("TorvaBexSaveManager").AddComponent<TorvaBexSaveManager>();
        new GameObject("UIAudioManager").AddComponent<UIAudioManager>();

        MenuCharacterRelationship screen = menu._screenRelationship;
        Transform t = screen.transform;
        // On when the scene loads, so that its Awake registers the screen (AfterRelationshipsAwake turns it off).
        screen.gameObject.SetActive(true);
        screen.characterName_localized = screen.characterName.gameObject.AddComponent<TorvaBexLocalizedText>();
        screen.characterName_localized.textMeshProUGUI = screen.characterName;
        screen.characterDescription.gameObject.AddComponent<TorvaBexLocalizedText>().textMeshProUGUI = screen.characterDescription;
        screen.characterPortrait = Child<UnityEngine.UI.Image>(screen.portraitHolder, "Portrait");
        // The portrait's sprite-sheet effect (its material shows a sheet until the actor's is set) and its composite layer.
        TorvaBexExEffect effect = screen.portraitHolder.gameObject.AddComponent<TorvaBexExEffect>();
        effect.torvabexEffect = Child<SpriteRenderer>(screen.portraitHolder, "Effect");
        var block = new MaterialPropertyBlock();
        block.SetTexture("_SpriteSheetA", new Texture2D(2, 2));
        effect.torvabexEffect.SetPropertyBlock(block);
        Child<TorvaBexPortraitComposite>(screen.portraitHolder, "Composite").image = Child<UnityEngine.UI.Image>(screen.portraitHolder, "CompositeImage");
        screen.actorStatusList = RelationshipActors.Select(GameActorRegistry.GetActorData).Where(a => a != null).ToList();

        screen.giftCounter = Child<MenuCharacterRelationshipGiftCounter>(t, "GiftCounter");
        screen.giftCounter.countText = Child<TMPro.TextMeshProUGUI>(screen.giftCounter.transform, "Count");
        screen.giftCounter._currentGiftCount = -1; // the scene's counter shows nothing until it is set
        screen.insightBar = Child<InsightXpBar>(t, "XpBar");
        screen.insightBar.level = Child<TMPro.TextMeshProUGUI>(screen.insightBar.transform, "Level");
        screen.insightBar.m_xpPerLevel = RelationshipData.RELATIONSHIP_LEVELS;
        screen.insightBar.m_insightXpBarType = InsightXpBar.InsightXpBarType.Relationship;
        screen.insightGems = Child<InsightXpGems>(t, "Gems");
        screen.insightGems.xpBar = screen.insightBar;
        screen.rewardArchive = Child<MenuCharacterRelationshipRewardArchive>(t, "RewardArchive");

        MenuCharacterRelationshipRewardTimeline timeline = Child<MenuCharacterRelationshipRewardTimeline>(t, "Rewards");
        timeline.textUnlockCaption_Localized = timeline.textUnlockCaption.gameObject.AddComponent<AxKLocalizedText>();
        timeline.templateNextElement = TimelineElement(timeline.transform, "Next", true);
        timeline.templateFollowerElement = TimelineElement(timeline.transform, "Follower", false);
        screen.rewardDisplay = timeline;
    }

    // The scene keeps the relationship screen off until the menu shows it.
    static void AfterRelationshipsAwake()
    {
        if (MenuCharacterRelationship.Instance() != null) MenuCharacterRelationship.Instance().gameObject.SetActive(false);
    }

    // A timeline element template: the reward's name and the level it unlocks at; the scene keeps it hidden.
    static MenuCharacterRelationshipRewardTimelineElement TimelineElement(Transform parent, string name, bool next)
    {
        var element = Child<MenuCharacterRelationshipRewardTimelineElement>(parent, name);
        element.isNextElement = next;
        element.textDisplay = Child<TMPro.TextMeshProUGUI>(element.transform, "Reward");
        element.textLevel = Child<TMPro.TextMeshProUGUI>(element.transform, "Level");
        element.gameObject.SetActive(false);
        return element;
    }
}
