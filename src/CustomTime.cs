/*
 * The game's clock for gameplay timers: the frame's scaled delta time.
 */
using UnityEngine;

public static class CustomTime
{
    public static float deltaTime { get { return Time.deltaTime; } }
}
