/*
 * What the game is doing, as the level director tracks it: on the title menu, in a menu, in
 * game, in a dialogue (free or confined to the level), confined, or paused.
 */
public enum GameState
{
    TitleMenu,
    InMenu,
    InGame,
    InDialogue,
    InGameConfinedDialogue,
    Confined,
    Paused,
}
