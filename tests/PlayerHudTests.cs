// Jobs "fight with cards" and "move" from the start: a level played from the title holds the player, the
// starting deck and the HUD (as host/ builds its scene); the hand's UI cards sit at the HUD's hand positions.
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

public class PlayerHudTests : EngineTest
{
    MechController mech;
    PlayerUI ui;

    public PlayerHudTests()
    {
        Boot.Start();
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        Game.Instance.PlayLevel("LVL_level_1", true);
        Assert.True(EngineLoop.RunUntil(() => RM.ui != null && RM.ui.uiCards.Count == 4, 600));
        EngineLoop.Frames(180); // the draw's reload
        mech = RM.mechController;
        ui = RM.ui;
    }

    // Where a UI card has come to rest on its springs.
    Vector3 UICardAt(PlayerCard card) => Round(ui.uiCards[card].currentTransform.position);
    static Vector3 At(Transform position) => Round(position.position);
    static Vector3 Round(Vector3 p) => new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));

    [Fact]
    public void ALevelShowsTheHandAndFiresTheCurrentCard()
    {
        for (int i = 0; i < 3; i++)
            Assert.Equal(At(ui.uiCardHandPositions[i]), UICardAt(mech.deck.GetCardInHand(i)));
        Assert.Equal(At(ui.uiCardDeckPosition), UICardAt(mech.deck.currentDeck[0]));

        InputDriver.Press("<Mouse>/leftButton");
        EngineLoop.Frame();
        InputDriver.Release("<Mouse>/leftButton");
        PlayerCard current = mech.deck.GetCardInHand(0);
        Assert.Equal(current.data.clipSize - 1, current.currentAmmo);
        Assert.Equal(current.currentAmmo.ToString(), ui.cardHUDUI.textAmmo.text);
        Assert.Equal(current.currentAmmo.ToString(), ui.uiCards[current].UICards[0].textAmmo.text);
    }

    // Firing an empty card discards it and draws the next: on the next frame the UI cards follow, the drawn
    // card's to the first hand position, the discarded one's to the discard pile.
    [Fact]
    public void AnEmptyCardsUICardGoesToTheDiscardAndTheDrawnOneToTheHand()
    {
        PlayerCard empty = mech.deck.GetCardInHand(0);
        empty.currentAmmo = 0;
        InputDriver.Press("<Mouse>/leftButton");
        EngineLoop.Frame();
        InputDriver.Release("<Mouse>/leftButton");
        EngineLoop.Frames(120);
        Assert.Contains(empty, mech.deck.discardPile);
        Assert.Equal(At(ui.uiCardDiscardPosition), UICardAt(empty));
        Assert.Equal(At(ui.uiCardHandPositions[0]), UICardAt(mech.deck.GetCardInHand(0)));
        Assert.Empty(mech.deck.currentDeck);
    }

    // At zero health in the air the player dies and Game plays the level afresh (GameplayController's restart):
    // its scene loads again with a new player, who draws a new hand, and a new HUD.
    [Fact]
    public void DyingInTheAirPlaysTheLevelAgain()
    {
        mech.transform.position += Vector3.up * 20;
        EngineLoop.Frames(5);
        Assert.Equal(PlayerMode.HUMAN_AIRBORNE, mech.currentMode);
        mech.OnHit(mech.currentHumanHealth, Vector3.zero);
        Assert.True(EngineLoop.RunUntil(() => RM.mechController != mech && RM.mechController.deck.GetHandCount() == 3 && RM.ui.uiCards.Count == 4, 600));
        Assert.True(mech == null);
        Assert.Equal("LVL_level_1", Game.Instance.GetCurrentLevel().levelID);
        Assert.Equal(4, Object.FindObjectsOfType<UICard>().Length); // the old HUD took its UI cards with it
    }
}
