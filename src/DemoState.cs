/*
 * Whether the game runs as a demo, and which kind; None is the full game.
 */
public enum DemoState
{
    None,
    Demo,
    Festival,
}
