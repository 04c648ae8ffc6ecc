/*
 * Play record of the mission select: the total time played, given back split into days, hours,
 * minutes and seconds.
 */
using System;

[Serializable]
public class MissionSelectData
{
    public struct PlayTime
    {
        public int days;
        public int hours;
        public int minutes;
        public int seconds;
    }

    public float totalPlaySeconds;

    public PlayTime GetTotalPlaytime()
    {
        TimeSpan span = TimeSpan.FromSeconds(totalPlaySeconds);
        return new PlayTime { days = span.Days, hours = span.Hours, minutes = span.Minutes, seconds = span.Seconds };
    }
}
