/*
 * The kinds of view the game shows.
 */
namespace Assets.UI
{
    public enum ViewType
    {
        Game,
        Hub,
        Menu,
        Win,
        Escape,
    }
}
