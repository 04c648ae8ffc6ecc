// Job "relationships": the relationship status screen (MainMenu.OnShowRelationshipStatus) shows an actor's name,
// description, gift counter, XP bar level and reward timeline, and cycles the actors; a gift the story gives
// (the stage's GIFT popup) adds XP through RelationshipStats and the relationship levels, moves the timeline on
// to the next reward and is saved.
using System.Linq;
using UnityEngine;
using Xunit;

public class RelationshipTests : EngineTest
{
    static MainMenu Start()
    {
        Boot.Start();
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        EngineLoop.Frames(30);
        return MainMenu.Instance();
    }

    static string[] Texts(Component c) =>
        c.GetComponentsInChildren<TMPro.TextMeshProUGUI>().Select(t => t.text).Where(t => t != "").ToArray();

    [Fact]
    public void AGiftRaisesTheLevelMovesTheRewardsOnAndIsSaved()
    {
        MainMenu menu = Start();
        ActorData violet = GameActorRegistry.GetActorData("Violet");
        menu.OnShowRelationshipStatus(violet);
        EngineLoop.Frames(120); // the XP bar's fill is over
        MenuCharacterRelationship screen = menu._screenRelationship;
        Assert.Equal(MainMenu.State.RelationshipStatus, menu.GetCurrentState());
        Assert.Equal(new[] { "Violet", "Runs the store." }, Texts(screen).Take(2));
        Assert.Equal("2", screen.giftCounter.countText.text);
        Assert.Same(violet.GetPreviewCharacterFace(), screen.characterPortrait.sprite);
        Assert.Equal(new[] { "Violet: Store Talk", "PH100", "Relationship GUI Sidequest Default", "2", "Violet: Old Friends", "3" }, Texts(screen.rewardDisplay));

        MenuDialogueStage stage = new GameObject("Stage").AddComponent<MenuDialogueStage>();
        stage.activeActorID = "Violet";
        stage._giftPopup.ExecuteGift(1);
        menu.OnShowRelationshipStatus(violet);
        EngineLoop.Frames(60);
        Assert.Equal("1", screen.giftCounter.countText.text);
        Assert.Equal("2", screen.insightBar.level.text); // level 1, shown from 1
        Assert.Equal(new[] { "Sidequest Default", "PH250", "Violet: Old Friends", "3" }, Texts(screen.rewardDisplay));

        screen.ChangeRelationshipStatusActor(true);
        EngineLoop.Frames(60);
        Assert.Equal(new[] { "Raz", "Gives the missions." }, Texts(screen).Take(2));

        EngineLoop.Reset();
        ResetGameStatics();
        Start();
        Assert.Equal(100, TorvaBexSaveManager.current.GetActorXp("Violet"));
        Assert.Equal(1, TorvaBexSaveManager.current.GetActorGiftCount("Violet"));
    }

    // An actor who wants the Workaround gift: the timeline shows that gift's one element.
    [Fact]
    public void TheWorkaroundGiftShowsOnTheTimeline()
    {
        MainMenu menu = Start();
        ActorData violet = GameActorRegistry.GetActorData("Violet");
        violet.relationshipGift_Current = RelationshipGift.Workaround.ID;
        menu.OnShowRelationshipStatus(violet);
        EngineLoop.Frames(60);
        violet.relationshipGift_Current = "";
        Assert.Equal(new[] { "Workaround", "PH100" }, Texts(menu._screenRelationship.rewardDisplay));
    }

    // Levels follow the XP table of Resources/XPRelationshipData; a gift gives the track's XP for the current level.
    [Fact]
    public void LevelsProgressAndGiftsFollowTheTables()
    {
        var stats = new RelationshipStats { actorID = "Violet", relationshipXP = 175, giftsAvailable = 1 };
        Assert.Equal(1, stats.GetRelationshipLevel());
        Assert.Equal(0.5f, stats.GetRelationshipProgress());
        Assert.True(stats.GiveGift());
        Assert.Equal(325, stats.relationshipXP); // 150 at level 1
        Assert.False(stats.GetHasGiftAvailable());
        Assert.False(stats.GiveGift());
        Assert.Equal(325, stats.relationshipXP);

        stats.relationshipXP = 5000;
        Assert.Equal(10, stats.GetRelationshipLevel());
        Assert.Equal(1f, stats.GetRelationshipProgress());
        Assert.Equal(0, RelationshipData.GetLevelForXP(99, "Violet"));
    }

    [Fact]
    public void RewardCountsFollowTheSavedXpAndTheSidequestsDone()
    {
        RelationshipData data = GameActorRegistry.GetActorData("Violet").GetRelationship();
        GameDataManager.relationships = new System.Collections.Generic.Dictionary<string, RelationshipStats>
        {
            ["Violet"] = new RelationshipStats { actorID = "Violet", relationshipXP = 250 },
        };
        Assert.Equal(new[] { 2, 3 }, data.GetRewardCount("Violet"));
        Assert.Equal(new[] { 0, 1 }, data.GetSidequestCount());
        Assert.False(data.CompletedAllSideQuests());
        RelationshipReward sidequest = data.relationshipRewards[1];
        Assert.True(sidequest.IsSidequest() && !sidequest.UsesDialogue());
        Assert.Equal("Violet: Supply Run", sidequest.GetDisplayText());
        Assert.True(data.relationshipRewards[0].IsDialogue() && data.relationshipRewards[0].UsesDialogue());
    }
}
