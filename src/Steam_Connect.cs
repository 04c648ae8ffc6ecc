/*
 * Names the game uses with Steam: the achievement granted for the true ending.
 */
public static class Steam_Connect
{
    public static string TrueEndingKey = "TRUE_ENDING";
}
