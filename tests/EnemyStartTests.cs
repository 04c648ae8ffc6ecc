// Job "enemies" from the start: the level scene played from the title holds the encounter, whose wave
// spawns its gunner; the gate's text counts it. The player stepping into the gunner's lane and within its
// alert distance is shot (the blast lowers the player's health), and the player's shot kills it, which
// counts the wave down and clears it.
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

public class EnemyStartTests : EngineTest
{
    static void Hold(string control, int frames)
    {
        InputDriver.Press(control);
        EngineLoop.Frames(frames);
        InputDriver.Release(control);
        EngineLoop.Frame();
    }

    [Fact]
    public void TheGunnerShootsThePlayerAndThePlayersShotKillsIt()
    {
        Boot.Start();
        EngineLoop.RunUntil(() => Game.Instance.Initialized, 300);
        Game.Instance.PlayLevel("LVL_level_1", true);
        EngineLoop.Frames(240);
        Gate gate = Object.FindObjectOfType<Gate>();
        Assert.Equal(1, gate.remainingEnemies);
        Assert.Equal("1\nENEMIES\nLEFT", gate.gateTextMesh.text);
        MechController mech = Object.FindObjectOfType<MechController>();

        Hold("d", 22);
        Hold("w", 184);
        EngineLoop.Frames(120);
        Assert.Equal(1, mech.currentHumanHealth); // the blast from where the shot left the gun, 9.4 away: 2

        Hold("leftButton", 1);
        EngineLoop.Frames(2);
        Assert.Null(Object.FindObjectOfType<Enemy>());
        Assert.Equal(0, gate.remainingEnemies);
        Assert.True(Object.FindObjectOfType<EnemyEncounter>().waves[0].isCleared);
    }
}
