/// <summary>
/// Holds the game server ID and the access key as compile-time string constants.
/// </summary>
public static class SwitchNEXData {
    public const string GameServerID = "YOUR_GAME_SERVER_ID";
    public const string AccessKey = "YOUR_ACCESS_KEY";
}
