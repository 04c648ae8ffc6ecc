/*
 * Turns a leaderboard score held in milliseconds into the text shown for it (minutes:seconds.milliseconds).
 */
public static class ScoreRenderer
{
    public static string RenderScore(long milliseconds)
    {
        System.TimeSpan time = System.TimeSpan.FromMilliseconds(milliseconds);
        return ((int)time.TotalMinutes).ToString("00") + ":" + time.Seconds.ToString("00") + "." + time.Milliseconds.ToString("000");
    }
}
