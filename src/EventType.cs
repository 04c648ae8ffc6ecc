/*
 * The gameplay events sent through EventManager (the player's death, kills, the respawn UI).
 * Global, so it hides UnityEngine.EventType in the game's files.
 */
public enum EventType
{
    PLAYER_DEAD,
    GOT_KILL,
    KILL_CONFIRMED,
    PLAYER_RESPAWN_UI_SHOW,
    PLAYER_RESPAWN_UI_HIDE
}
