/*
 * The physics layers the combat code tests against: single layer indices (player, playerReceive,
 * kill, ignoreRaycastMask) and masks of one or more layers (the rest).
 */
using UnityEngine;

public static class Layers
{
    public static readonly int player = LayerMask.NameToLayer("Player");
    public static readonly int playerReceive = LayerMask.NameToLayer("PlayerReceive");
    public static readonly int kill = LayerMask.NameToLayer("Kill");
    public static readonly int ignoreRaycastMask = LayerMask.NameToLayer("Ignore Raycast");
    public static readonly int defaultMask = LayerMask.GetMask("Default");
    public static readonly int Characters = LayerMask.GetMask("Characters");
    public static readonly int FragileEnvironment = LayerMask.GetMask("FragileEnvironment");
    public static readonly int MaskPhysical = LayerMask.GetMask("Default", "Ground", "FragileEnvironment");

    /// <summary>The layer that in-game objects are drawn and hit on.</summary>
    public static int GetIngameLayer()
    {
        return LayerMask.NameToLayer("Ingame");
    }
}
