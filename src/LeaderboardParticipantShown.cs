/*
 * Whose entry a leaderboard opens on: the player's own, or the top of the board.
 */
public enum LeaderboardParticipantShown
{
    Player,
    Top,
}
