/*
 * The statistics StatsManager counts.
 */
public enum Stat
{
    NumHellRandomLevelsBeat,
}
