/*
 * The distraction used in a level, as its stats record it; NONE when none was.
 */
public enum Distraction
{
    NONE = -1,
}
