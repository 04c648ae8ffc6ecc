/*
 * The pause screen's location page: holds the location the player leaves to when exiting.
 */
public static class PauseScreenLocScreen
{
    public static string exitLocationID = "";

    public static void SetExitLocation(string locationID) => exitLocationID = locationID;
}
