/*
 * The game's input actions by name, as the menus refer to them (the staging screen starts the
 * level on Start).
 */
namespace GameInput
{
    public enum GameActions
    {
        Start,
    }
}
