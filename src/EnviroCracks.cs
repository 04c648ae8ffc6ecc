/*
 * Cracks left in the environment by bullets: a bullet's end asks for the pending cracks to be
 * combined into the environment on the next pass.
 */
public static class EnviroCracks
{
    public static bool commitNextCombineRequest;
}
