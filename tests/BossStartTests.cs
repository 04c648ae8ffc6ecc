// Job "boss" from the start: the boss level played from the title spawns its boss through its encounter's
// boss spawner (BossRoutine) and runs the fight from the shipped boss data; the BossUI shows the boss, the
// player's shots hurt it only while it is unshielded and kill the crystal wave's Jock, and killing the
// boss ends the fight (its wave despawned, the extraction item out) and wins the level.
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

public class BossStartTests : EngineTest
{
    // One shot, then longer than any card's fire rate (the shotgun's 0.8 s): a press before it is up loses a round.
    static void Shoot()
    {
        InputDriver.Press("<Mouse>/leftButton");
        EngineLoop.Frame();
        InputDriver.Release("<Mouse>/leftButton");
        EngineLoop.Frames(50);
    }

    [Fact]
    public void ThePlayerShootsTheBossDownAndWinsTheLevel()
    {
        Boot.Start();
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        Game.Instance.PlayLevel("LVL_boss", true);
        BossEncounter fight = null;
        Assert.True(EngineLoop.RunUntil(() => (fight = Object.FindObjectOfType<BossEncounter>()) != null && fight._currentState == BossEncounter.State.Attacking, 900));
        EnemyBoss boss = fight._boss;
        BossUI ui = Object.FindObjectOfType<PlayerUI>().bossUI;
        Assert.True(ui.isActive);
        Assert.Equal("Neon Green", ui.nameText.text);

        // The unseeded shuffle deals a pistol (10 a shot) or the shotgun (6) first.
        int damage = Object.FindObjectOfType<MechController>().deck.GetCardInHand(0).data.hitScanDamage;
        Shoot();
        Assert.Equal(100 - damage, boss.currentHealth);
        Assert.Equal(boss.currentHealth / 100f, ui._barSpring.value);

        // Shielded while the crystal wave stands: the shot is lost on it; its Jock (spawned after 0.5 s) falls to one.
        Assert.True(EngineLoop.RunUntil(() => fight._currentState == BossEncounter.State.Crystal, 300));
        EngineLoop.Frame();
        Shoot();
        Assert.Equal(100 - damage, boss.currentHealth);
        Shoot();
        Assert.False(fight._attackingEnemyWave.GetHasActiveEnemies());
        Assert.Equal(BossEncounter.State.Vulnerable, fight._currentState);

        for (int shot = 0; shot < 40 && MainMenu.Instance().GetCurrentState() != MainMenu.State.Results; shot++)
            Shoot();
        Assert.Equal(MainMenu.State.Results, MainMenu.Instance().GetCurrentState());
        Assert.True(fight._bossDataContainer.hasWonLevel);
        Assert.True(fight._enemyEncounter.GetEnemyWave("CRYSTAL_2").isCleared && NetworkManagerCards.instance._extractionItem != null);
        Assert.Subset(new System.Collections.Generic.HashSet<BossEncounter.State>(fight._stateTimers.Keys), new System.Collections.Generic.HashSet<BossEncounter.State>
            { BossEncounter.State.Hidden, BossEncounter.State.Introduction, BossEncounter.State.Crystal, BossEncounter.State.Defeated });
    }
}
