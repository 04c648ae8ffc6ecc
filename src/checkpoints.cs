/*
 * The player's last checkpoint: the level it belongs to and the position to respawn at.
 */
using UnityEngine;

public static class checkpoints
{
    public static string checkpointLevel;
    public static Vector3 checkpointPosition;

    public static string ConvertToLevel<T>(T level)
    {
        return level.ToString();
    }

    public static void SetCheckpoint(string level, Vector3 position)
    {
        checkpointLevel = level;
        checkpointPosition = position;
    }
}
