/*
 * Debug state of the running game: whether time is being rewound.
 */
public static class Debugging
{
    public static bool isInRewind;

    public static bool RewindInEffect
    {
        get { return isInRewind; }
    }
}
