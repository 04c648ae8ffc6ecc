/*
 * The channels debug messages are logged on.
 */
public enum DebugLogChannel
{
    Cheats,
    Dialogue,
    LevelRush,
    RenderLighting,
}
