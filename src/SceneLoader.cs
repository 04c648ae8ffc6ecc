/*
 * Which part of the game the loaded scenes make up: the menu or a level in play.
 */
public static class SceneLoader
{
    public enum State { Menu, Game }

    public static State CurrentState = State.Menu;

    public static void SetState(State state) => CurrentState = state;
}
