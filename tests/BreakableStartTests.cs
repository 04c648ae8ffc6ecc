// Job "breakables" from the start: the level scene played from the title holds a crate on the player's
// line of fire; four pistol shots (10 each) break it, and it drops its health card.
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
        for (int shot = 1; shot <= 4; shot++)
        {
            Assert.True(crate.GetIsAlive());
            InputDriver.Press("<Mouse>/leftButton");
            EngineLoop.Frame();
            InputDriver.Release("<Mouse>/leftButton");
            EngineLoop.Frames(30);
            Assert.Equal(40 - 10 * shot, crate.currentHealth);
        }
        Assert.True(crate == null);
        Assert.Equal("CARD_HEALTH", Object.FindObjectOfType<CardPickup>()._currentCard.cardID);
    }
}
