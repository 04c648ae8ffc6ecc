/*
 * The menu's selection grids; while a menu takes over, the player's controls are turned off.
 */
using UnityEngine;

public class MenuGrids : MonoBehaviour
{
    public void DisablePlayerControls()
    {
        PlayerCharacter player = GameSystems.Instance() != null ? GameSystems.Instance().GetPlayerCharacter() : null;
        if (player != null)
        {
            player.SetMovement(Vector2.zero);
            player.SetPaused(true);
        }
    }
}
