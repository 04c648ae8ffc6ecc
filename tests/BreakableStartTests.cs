// Job "breakables" from the start: the level scene played from the title holds a crate on the player's
// line of fire; a shot takes the current card's damage off its 40 health, and shots break it and it
// drops its health card, which the player picks up by walking into it.
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

public class BreakableStartTests : EngineTest
{
    [Fact]
    public void ThePlayersShotsBreakTheLevelsCrate()
    {
        Boot.Start();
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        Game.Instance.PlayLevel("LVL_level_1", true);
        EngineLoop.Frames(240);
        Breakable crate = Object.FindObjectOfType<Breakable>();
        // The unseeded shuffle deals a pistol (10 a shot) or the shotgun (6) first.
        int damage = Object.FindObjectOfType<MechController>().deck.GetCardInHand(0).data.hitScanDamage;
        for (int shot = 0; shot < 12 && crate != null; shot++)
        {
            InputDriver.Press("<Mouse>/leftButton");
            EngineLoop.Frame();
            InputDriver.Release("<Mouse>/leftButton");
            EngineLoop.Frames(60); // longer than any card's fire rate (the shotgun's 0.8 s)
            if (shot == 0) Assert.Equal(Breakable.BREAKABLE_HEALTH - damage, crate.currentHealth);
        }
        Assert.True(crate == null);
        Assert.Equal("CARD_HEALTH", Object.FindObjectOfType<CardPickup>()._currentCard.cardID);
        InputDriver.Press("w");
        EngineLoop.Frames(38);
        InputDriver.Release("w");
        EngineLoop.Frame();
        Assert.Null(Object.FindObjectOfType<CardPickup>());
        Assert.Equal("CARD_HEALTH", Object.FindObjectOfType<MechController>().deck.GetCardInHand(0).data.cardID);
    }
}
