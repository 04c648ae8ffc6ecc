// Not a Steamworks.NET type: the driver (as InputDriver is for devices) that host/ and tests use for the other Steam
// users the offline stand-in knows: their names, which are the local user's friends, and the scores their own games
// uploaded to a leaderboard (kept best by the board's sort method, as an upload is).
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamCommunity
    {
        internal static readonly Dictionary<CSteamID, string> s_Names = new Dictionary<CSteamID, string>();
        internal static readonly HashSet<CSteamID> s_Friends = new HashSet<CSteamID>();
        private static ulong s_NextUser = 76561197960265730UL;

        /// <summary>A new user with that name (a friend of the local user when told).</summary>
        public static CSteamID AddUser(string name, bool friend = false)
        {
            var id = new CSteamID(s_NextUser++);
            s_Names[id] = name;
            if (friend) s_Friends.Add(id);
            return id;
        }

        /// <summary>That user's upload of a score to the named board (created as FindLeaderboard creates one).</summary>
        public static void PostScore(CSteamID user, string board, int score) => SteamUserStats.UploadAs(user, board, score);
    }
}
