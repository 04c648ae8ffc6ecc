/*
 * The time scale that physics forces are multiplied by, read once per use from the engine.
 */
using UnityEngine;

public static class FixedSpeedCache
{
    public static float Timescale
    {
        get { return Time.timeScale; }
    }
}
