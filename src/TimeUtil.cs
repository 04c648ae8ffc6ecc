/*
 * Formats a time in milliseconds for display, as the game's own timer format does.
 */
public static class TimeUtil
{
    public static string TimeToString(double milliseconds)
    {
        return Game.GetTimerFormatted((long)(milliseconds * 1000));
    }
}
