/*
 * Tests the spring helpers frame by frame: SpringFloat starts at zero and steps toward its target
 * on each update without passing it, and SpringVector3 moves under a zero time scale only when it
 * uses unscaled time.
 */
using UnityEngine;
using Xunit;

public class SpringMotionTests : EngineTest
{
    [Fact]
    public void SpringFloatStepsTowardTargetEachFrame()
    {
        var spring = new SpringFloat { TargetValue = 10f };
        EngineLoop.Frame();
        spring.Update();
        // One semi-implicit Euler step of 1/60 s: velocity first, then position with it.
        float dt = 1f / 60f;
        // With a 10 target from 0, the first step gives velocity 10 × 25 / 60 ≈ 4.1667 and value
        // 4.1667 / 60 ≈ 0.0694.
        Assert.Equal(dt * 25f * 10f, spring.CurrentVelocity, 4);
        Assert.Equal(dt * dt * 25f * 10f, spring.CurrentValue, 4);

        float last = spring.CurrentValue;
        // 180 more frames are 3 s at 1/60 s each.
        for (int i = 0; i < 180; i++)
        {
            EngineLoop.Frame();
            spring.Update();
            Assert.True(spring.CurrentValue >= last && spring.CurrentValue <= 10f, "critically damped: no overshoot");
            last = spring.CurrentValue;
        }
        Assert.Equal(10f, spring.CurrentValue, 1);
    }

    [Fact]
    public void UnscaledSpringKeepsMovingWhilePaused()
    {
        Time.timeScale = 0f;
        var scaled = new SpringVector3();
        var unscaled = new SpringVector3 { useUnscaledTime = true };
        EngineLoop.Frames(2);
        scaled.Update();
        unscaled.Update();
        // With timeScale 0 the scaled spring's step has no time, so it stays at zero.
        Assert.Equal(Vector3.zero, scaled.CurrentPos);
        Assert.True(unscaled.CurrentPos.z > 0f);
    }
}
