/*
 * Gameplay rules shared by the level's systems: the lowest height that is safe to stand at, the
 * void below it, and whether an explosion's damage reaches the player.
 */
using UnityEngine;

public static class GameplayData
{
    public static float LowestSafePosition = MechController.KILL_PLANE_HEIGHT;
    public static int explosionHurtsPlayerMinDamage = 1;

    public static bool IsPositionInsideVoid(Vector3 position)
    {
        return position.y < LowestSafePosition;
    }

    public static Vector3 LowestSafePositionLocation(Vector3 position)
    {
        return new Vector3(position.x, Mathf.Max(position.y, LowestSafePosition), position.z);
    }

    public static bool ExplosionHurtsPlayer(int damage)
    {
        return damage >= explosionHurtsPlayerMinDamage;
    }
}
