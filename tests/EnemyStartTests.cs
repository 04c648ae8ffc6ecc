// Job "enemies" from the start: the level scene played from the title holds the encounter, whose wave
// spawns its Jock; the gate's text counts it, and its death counts the wave down and clears it.
using UnityEngine;
using Xunit;

public class EnemyStartTests : EngineTest
{
    [Fact]
    public void APlayedLevelSpawnsItsWaveAndTheGateCountsItDown()
    {
        Boot.Start();
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        Game.Instance.PlayLevel("LVL_level_1", true);
        Assert.True(EngineLoop.RunUntil(() => Object.FindObjectOfType<Gate>()?.remainingEnemies == 1, 900));
        Gate gate = Object.FindObjectOfType<Gate>();
        Assert.Equal("1\nENEMIES\nLEFT", gate.gateTextMesh.text);
        Enemy jock = Object.FindObjectOfType<Enemy>();
        jock.ReceiveDamage(null, jock.maxHealth, 0f, jock.transform.position, Vector3.forward);
        EngineLoop.Frames(3);
        Assert.Equal(0, gate.remainingEnemies);
        Assert.True(Object.FindObjectOfType<EnemyEncounter>().waves[0].isCleared);
    }
}
