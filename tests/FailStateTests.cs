// Job "enemies": a level's FailStateDetector checks its conditions every half second and, once all
// of them hold (and the level has run two seconds), raises the player UI's restart alert.
using UnityEngine;
using Xunit;

public class FailStateTests : EngineTest
{
    FailStateDetector detector;
    PlayerUIAlert alert;
    BaseDamageable target;

    // The level: the player, the scene (its gate locked), the player UI's alert, the card managers the alert reads, a damageable,
    // and a detector with the conditions given.
    void BuildLevel(float playerY, params FailStateDetector.FailStateCondition.ConditionType[] types)
    {
        EngineLoop.Build(() =>
        {
            new GameObject("Player").AddComponent<Player>().transform.position = new Vector3(0, playerY, 0);
            new GameObject("Scene").AddComponent<Scene>();
            var alerts = new GameObject("Alerts").AddComponent<PlayerUIAlertManager>();
            alerts.uiAlertObject = alert = new GameObject("Alert").AddComponent<PlayerUIAlert>();
            new GameObject("Cards").AddComponent<Database_PlayerCards>();
            new GameObject("Manager_Cards").AddComponent<Manager_Cards>().playerDeck = new PlayerCardDeck();
            target = new GameObject("Target").AddComponent<BaseDamageable>();
            target.maxHealth = 1;
            detector = new GameObject("FailState").AddComponent<FailStateDetector>();
            detector.alertType = PlayerUIAlertManager.AlertType.Restart;
            detector.conditions = System.Array.ConvertAll(types, t => new FailStateDetector.FailStateCondition
            {
                conditionType = t, belowHeightCheckY = -10f, damageable = target
            });
        });
        Manager_Cards.instance.playerDeck.Initialize(); // an empty deck, as the player's Setup leaves it without cards
    }

    [Fact]
    public void APlayerFallenBelowTheLevelGetsTheRestartAlert()
    {
        BuildLevel(-20f, FailStateDetector.FailStateCondition.ConditionType.PlayerBelowHeight);
        EngineLoop.Frames(90);
        Assert.False(detector._playerHasMetConditions); // the level has not run two seconds yet
        EngineLoop.Frames(60);
        Assert.True(detector._playerHasMetConditions);
        Assert.True(alert._isVisible);
        // No attack cards left in the deck: the out-of-cards text.
        Assert.Equal(PlayerUIAlertManager.ALERT_TEXT_RESTART_OUTOFCARDS, alert.textBox.text);
        EngineLoop.Frames(60 * 8 + 2);
        Assert.False(alert._isVisible);
    }

    // Every condition must hold: the alert waits until the damageable is dead too.
    [Fact]
    public void TheAlertWaitsForEveryCondition()
    {
        BuildLevel(-20f, FailStateDetector.FailStateCondition.ConditionType.PlayerBelowHeight,
            FailStateDetector.FailStateCondition.ConditionType.DamageableIsDead);
        EngineLoop.Frames(180);
        Assert.False(alert._isVisible);
        Manager_Cards.instance.playerDeck.currentDeck.Add(new PlayerCard { data = Resources.Load<PlayerCardData>("Cards/CARD_PISTOL") });
        target.OnHit(Vector3.zero, 1);
        EngineLoop.Frames(31);
        Assert.True(alert._isVisible);
        // An attack card still in the deck: the restart text, looked up in the language's table.
        Assert.Equal("You can restart at any time by pressing Restart (R)", alert.textBox.text);
    }

    // A fall with the level's gate still locked is a fail state; once the gate is unlocked it isn't.
    [Fact]
    public void ALockedLevelGateIsAFailConditionAnUnlockedOneIsNot()
    {
        BuildLevel(-20f, FailStateDetector.FailStateCondition.ConditionType.PlayerBelowHeight,
            FailStateDetector.FailStateCondition.ConditionType.LevelGateNotUnlocked);
        Scene._SetGateUnlocked(true);
        EngineLoop.Frames(180);
        Assert.False(alert._isVisible);
        Scene._SetGateUnlocked(false);
        EngineLoop.Frames(31);
        Assert.True(alert._isVisible);
    }
}
