/*
 * A best time as the level buttons show it: minutes, seconds and hundredths.
 */
public class BestTime
{
    public int min;
    public int sec;
    public int hun;
}
