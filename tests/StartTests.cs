// Job "start": the boot objects as host/ builds them run Game's initialization to Complete and the menu shows the title.
using UnityEngine;
using Xunit;

public class StartTests : EngineTest
{
    static void Restart() => ResetGameStatics();

    [Fact]
    public void BootReachesTheTitleScreenAndASecondStartDoesToo()
    {
        BootToTitle();
        // The second start reads the save the first one wrote.
        Assert.True(System.IO.File.Exists(System.IO.Path.Combine(DataPath, GameDataManager.PLAYERSAVEDATA_KEY)));
        EngineLoop.Reset();
        Restart();
        BootToTitle();
    }

    // The shipped data: the GameData the boot wires holds the cards and the campaign's characters with
    // their items; the actors load from Resources/Actors; each is found by the game's own lookups.
    [Fact]
    public void TheShippedActorsItemsAndCardsAreFoundByTheGamesLookups()
    {
        BootToTitle();
        GameData data = Game.Instance._gameData;
        Assert.Equal("Shotgun", data.GetCard("CARD_SHOTGUN").cardName);
        Assert.Equal(3, data.GetStoreCards().Count);
        Assert.Equal(20, data.GetCard("CARD_SHOTGUN").storePrice);

        CampaignData campaign = data.GetCampaigns()[0];
        Assert.Equal("Boots", campaign.GetCharacter("Mikey")._item.itemName);
        ItemData medkit = ItemData.ByName("Medkit");
        Assert.Same(data.GetCard("CARD_HEALTH"), medkit.itemCards[0]);
        Assert.True(medkit.ShouldShowInStore());

        ActorData violet = GameActorRegistry.GetActorData("Violet");
        Assert.Equal("Violet", violet.GetName());
        Assert.Same(data.GetCard("CARD_HEALTH"), violet.giftCard);
        Assert.Same(violet, ActorData.GetActorData("Violet"));
        Assert.Equal("Raz", ActorData.ByName("Raz").displayName);
        Assert.Null(GameActorRegistry.GetActorData("Nobody"));
    }

    static void BootToTitle()
    {
        Boot.Start();
        bool complete = false;
        Game.Instance.OnInitializationComplete += () => complete = true;
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        Assert.Equal(Game.InitializationState.Complete, Game.Instance._initializationState);
        Assert.True(complete);
        Assert.NotNull(GameDataManager.powerPrefs);
        MainMenu menu = MainMenu.Instance();
        Assert.Equal(MainMenu.State.Title, menu.GetCurrentState());
        Assert.True(menu._screenTitle.gameObject.activeInHierarchy);
    }
}
