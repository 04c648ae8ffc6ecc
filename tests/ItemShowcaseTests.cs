// Job "inventory and store", the item showcase: a miracle button's card (MiracleButton.OnMiracleSelected) is shown
// through the menu (MainMenu.SetItemShowcaseCard, then SetItemShowcaseData): the showcase screen shows the card's
// item, its name and text, the pause is off meanwhile, and its Done button calls back, putting the primary card back.
using eToile.Cards;
using UnityEngine;
using Xunit;

public class ItemShowcaseTests : EngineTest
{
    [Fact]
    public void AMiracleButtonShowcasesItsCardsItemUntilDone()
    {
        Boot.Start();
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        EngineLoop.Frames(30);
        MainMenu menu = MainMenu.Instance();
        // The showcase screen's parts and the menu player, as the menu scene holds them.
        MenuScreenItemShowcase showcase = menu._screenItemShowcase;
        showcase.cardUI = new GameObject("CardUI").AddComponent<UICard>();
        showcase.insightBall = new GameObject("InsightBall").AddComponent<InsightBallFX>();
        showcase.insightBallEmpty = new GameObject("InsightBallEmpty").AddComponent<InsightBallFX>();
        showcase._player = new GameObject("MenuPlayer").AddComponent<MenuPlayer>();
        // The player under the hub's camera rig, and the primary card showing the item's own card.
        var rig = new GameObject("Rig").AddComponent<FreeRoamCameraTarget>();
        new GameObject("Player").AddComponent<PlayerCharacter>().transform.SetParent(rig.transform);
        new GameObject("GameInputSystem").AddComponent<GameInputSystem>();
        PlayerCardData pistol = Resources.Load<PlayerCardData>("Cards/CARD_PISTOL");
        PlayerCardData shotgun = Resources.Load<PlayerCardData>("Cards/CARD_SHOTGUN");
        ItemData medkit = DataManager.instance._itemData.Find(i => i.id == "Medkit");
        ItemData boots = DataManager.instance._itemData.Find(i => i.id == "Boots");
        boots.itemCards = new[] { pistol };
        pistol.item = boots;
        shotgun.item = medkit;
        var primary = new GameObject("ItemPrimaryCard").AddComponent<ItemPrimaryCard>();
        primary._template = new PlayerCard();
        primary._template.data = pistol;
        var button = new GameObject("MiracleButton").AddComponent<MiracleButton>();
        button.cardToShowcase = shotgun;

        button.OnMiracleSelected();
        EngineLoop.Frames(2);
        Assert.Equal(MainMenu.State.ItemShowcase, menu.GetCurrentState());
        Assert.True(showcase.gameObject.activeSelf);
        Assert.Equal(medkit._name, showcase.headerText.text);
        Assert.Equal(medkit._description, showcase.descriptionText.text);
        Assert.Same(shotgun, primary._template.data);
        Assert.False(GameSystems.Instance().GetInputSystem().enablePause);

        showcase.OnPressButtonDone();
        Assert.Same(pistol, primary._template.data);
    }
}
