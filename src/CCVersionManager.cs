/*
 * Which version of the game runs: the next-gen mode or the original one.
 */
public static class CCVersionManager
{
    static bool s_nextGenMode;

    public static bool IsNextGenMode() => s_nextGenMode;
    public static void SetNextGenMode(bool nextGen) => s_nextGenMode = nextGen;
}
