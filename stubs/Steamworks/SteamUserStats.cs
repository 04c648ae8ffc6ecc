// Stand-in for Steamworks.NET SteamUserStats: user stats, achievements and leaderboards kept in memory for the local user.
// Every stat and achievement name counts as defined (stats start at 0, achievements locked). Leaderboards hold the local
// user's entry and those SteamCommunity's other users posted, ranked by the board's sort method. FindLeaderboard creates an unknown board (sorted ascending,
// numeric) so the leaderboard path works offline on a fresh run. Results arrive on SteamAPI.RunCallbacks.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Steamworks
{
    public static class SteamUserStats
    {
        private class Entry
        {
            public CSteamID User;
            public int Score;
            public int[] Details;
            public long Order;
        }

        private class Board
        {
            public string Name;
            public ELeaderboardSortMethod Sort;
            public ELeaderboardDisplayType Display;
            public List<Entry> Entries = new List<Entry>();
        }

        private struct Achievement
        {
            public bool Achieved;
            public uint UnlockTime;
        }

        private static readonly Dictionary<string, int> s_IntStats = new Dictionary<string, int>();
        private static readonly Dictionary<string, float> s_FloatStats = new Dictionary<string, float>();
        private static readonly Dictionary<string, Achievement> s_Achievements = new Dictionary<string, Achievement>();
        private static readonly List<string> s_AchievementNames = new List<string>();
        private static readonly List<string> s_UnlockedSinceStore = new List<string>();
        private static readonly List<Board> s_Boards = new List<Board>();
        private static readonly Dictionary<ulong, List<(Entry entry, int rank)>> s_Downloads = new Dictionary<ulong, List<(Entry, int)>>();
        private static ulong s_NextEntries = 1;
        private static long s_NextOrder;

        private static ulong GameId => SteamUtils.GetAppID().m_AppId;

        // Stats and achievements

        public static bool RequestCurrentStats()
        {
            SteamAPI.QueueCallback(new UserStatsReceived_t { m_nGameID = GameId, m_eResult = EResult.k_EResultOK, m_steamIDUser = SteamUser.GetSteamID() });
            return true;
        }

        /// <summary>
        /// An int and a float stat of the same name live in separate tables here, so both can hold
        /// a value at once; Steam gives each stat a single type and returns false when the call
        /// asks for the other one.
        /// </summary>
        public static bool GetStat(string pchName, out int pData)
        {
            s_IntStats.TryGetValue(pchName, out pData);
            return pchName != null;
        }

        public static bool GetStat(string pchName, out float pData)
        {
            s_FloatStats.TryGetValue(pchName, out pData);
            return pchName != null;
        }

        public static bool SetStat(string pchName, int nData)
        {
            s_IntStats[pchName] = nData;
            return true;
        }

        public static bool SetStat(string pchName, float fData)
        {
            s_FloatStats[pchName] = fData;
            return true;
        }

        private static Achievement Ach(string name)
        {
            if (!s_AchievementNames.Contains(name))
            {
                s_AchievementNames.Add(name);
            }
            s_Achievements.TryGetValue(name, out var a);
            return a;
        }

        public static bool GetAchievement(string pchName, out bool pbAchieved)
        {
            pbAchieved = Ach(pchName).Achieved;
            return true;
        }

        public static bool GetAchievementAndUnlockTime(string pchName, out bool pbAchieved, out uint punUnlockTime)
        {
            var a = Ach(pchName);
            pbAchieved = a.Achieved;
            punUnlockTime = a.UnlockTime;
            return true;
        }

        public static bool SetAchievement(string pchName)
        {
            if (!Ach(pchName).Achieved)
            {
                s_Achievements[pchName] = new Achievement { Achieved = true, UnlockTime = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds() };
                s_UnlockedSinceStore.Add(pchName);
            }
            return true;
        }

        public static bool ClearAchievement(string pchName)
        {
            Ach(pchName);
            s_Achievements[pchName] = new Achievement();
            s_UnlockedSinceStore.Remove(pchName);
            return true;
        }

        public static bool IndicateAchievementProgress(string pchName, uint nCurProgress, uint nMaxProgress)
        {
            Ach(pchName);
            SteamAPI.QueueCallback(new UserAchievementStored_t { m_nGameID = GameId, m_rgchAchievementName = pchName, m_nCurProgress = nCurProgress, m_nMaxProgress = nMaxProgress });
            return true;
        }

        // Sends UserStatsStored_t, and UserAchievementStored_t for each achievement unlocked since the last store.
        public static bool StoreStats()
        {
            SteamAPI.QueueCallback(new UserStatsStored_t { m_nGameID = GameId, m_eResult = EResult.k_EResultOK });
            foreach (var name in s_UnlockedSinceStore)
            {
                SteamAPI.QueueCallback(new UserAchievementStored_t { m_nGameID = GameId, m_rgchAchievementName = name });
            }
            s_UnlockedSinceStore.Clear();
            return true;
        }

        public static bool ResetAllStats(bool bAchievementsToo)
        {
            s_IntStats.Clear();
            s_FloatStats.Clear();
            if (bAchievementsToo)
            {
                s_Achievements.Clear();
                s_UnlockedSinceStore.Clear();
            }
            return true;
        }

        /// <summary>
        /// Counts only the names met so far by the achievement calls, in first-use order, so it is
        /// 0 on a fresh run until one is queried or set; Steam returns the number of achievements
        /// configured for the app.
        /// </summary>
        public static uint GetNumAchievements() => (uint)s_AchievementNames.Count;

        public static string GetAchievementName(uint iAchievement) => iAchievement < s_AchievementNames.Count ? s_AchievementNames[(int)iAchievement] : "";

        /// <summary>
        /// 'name' gives back the API name itself, 'hidden' is always "0" and 'desc' gives an empty
        /// string, whereas Steam answers these keys with the achievement's configured display name,
        /// hidden flag and description.
        /// </summary>
        public static string GetAchievementDisplayAttribute(string pchName, string pchKey)
        {
            switch (pchKey)
            {
                case "name": return pchName;
                case "hidden": return "0";
                default: return "";
            }
        }

        // Leaderboards

        private static Board BoardOf(SteamLeaderboard_t h) =>
            h.m_SteamLeaderboard >= 1 && h.m_SteamLeaderboard <= (ulong)s_Boards.Count ? s_Boards[(int)h.m_SteamLeaderboard - 1] : null;

        // The index of the board of that name, created (with that sort and display) when unknown; -1 for no name.
        private static int FindOrCreate(string name, ELeaderboardSortMethod sort, ELeaderboardDisplayType display)
        {
            int index = s_Boards.FindIndex(b => b.Name == name);
            if (index < 0 && !string.IsNullOrEmpty(name))
            {
                s_Boards.Add(new Board { Name = name, Sort = sort, Display = display });
                index = s_Boards.Count - 1;
            }
            return index;
        }

        private static SteamAPICall_t Find(string name, ELeaderboardSortMethod sort, ELeaderboardDisplayType display)
        {
            int index = FindOrCreate(name, sort, display);
            var result = new LeaderboardFindResult_t
            {
                m_hSteamLeaderboard = new SteamLeaderboard_t(index < 0 ? 0UL : (ulong)index + 1),
                m_bLeaderboardFound = (byte)(index < 0 ? 0 : 1),
            };
            return SteamAPI.QueueCallResult(result);
        }

        public static SteamAPICall_t FindLeaderboard(string pchLeaderboardName) =>
            Find(pchLeaderboardName, ELeaderboardSortMethod.k_ELeaderboardSortMethodAscending, ELeaderboardDisplayType.k_ELeaderboardDisplayTypeNumeric);

        public static SteamAPICall_t FindOrCreateLeaderboard(string pchLeaderboardName, ELeaderboardSortMethod eLeaderboardSortMethod, ELeaderboardDisplayType eLeaderboardDisplayType) =>
            Find(pchLeaderboardName, eLeaderboardSortMethod, eLeaderboardDisplayType);

        public static string GetLeaderboardName(SteamLeaderboard_t hSteamLeaderboard) => BoardOf(hSteamLeaderboard)?.Name ?? "";

        public static int GetLeaderboardEntryCount(SteamLeaderboard_t hSteamLeaderboard) => BoardOf(hSteamLeaderboard)?.Entries.Count ?? 0;

        public static ELeaderboardSortMethod GetLeaderboardSortMethod(SteamLeaderboard_t hSteamLeaderboard) =>
            BoardOf(hSteamLeaderboard)?.Sort ?? ELeaderboardSortMethod.k_ELeaderboardSortMethodNone;

        public static ELeaderboardDisplayType GetLeaderboardDisplayType(SteamLeaderboard_t hSteamLeaderboard) =>
            BoardOf(hSteamLeaderboard)?.Display ?? ELeaderboardDisplayType.k_ELeaderboardDisplayTypeNone;

        // Best first: lowest score first on an ascending board, highest first otherwise; ties keep the earlier entry first.
        private static List<Entry> Ranked(Board board)
        {
            bool ascending = board.Sort == ELeaderboardSortMethod.k_ELeaderboardSortMethodAscending;
            return board.Entries.OrderBy(e => ascending ? (long)e.Score : -(long)e.Score).ThenBy(e => e.Order).ToList();
        }

        private static int RankOf(Board board, CSteamID user) => Ranked(board).FindIndex(e => e.User == user) + 1;

        private static bool IsBetter(Board board, int score, int than) =>
            board.Sort == ELeaderboardSortMethod.k_ELeaderboardSortMethodAscending ? score < than : score > than;

        public static SteamAPICall_t UploadLeaderboardScore(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardUploadScoreMethod eLeaderboardUploadScoreMethod,
            int nScore, int[] pScoreDetails, int cScoreDetailsCount)
        {
            return SteamAPI.QueueCallResult(Upload(hSteamLeaderboard, SteamUser.GetSteamID(), eLeaderboardUploadScoreMethod, nScore, pScoreDetails, cScoreDetailsCount));
        }

        // Another user's upload (SteamCommunity), to the board of that name.
        internal static void UploadAs(CSteamID user, string name, int score)
        {
            int index = FindOrCreate(name, ELeaderboardSortMethod.k_ELeaderboardSortMethodAscending, ELeaderboardDisplayType.k_ELeaderboardDisplayTypeNumeric);
            Upload(new SteamLeaderboard_t((ulong)index + 1), user, ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest, score, null, 0);
        }

        private static LeaderboardScoreUploaded_t Upload(SteamLeaderboard_t hSteamLeaderboard, CSteamID user, ELeaderboardUploadScoreMethod eLeaderboardUploadScoreMethod,
            int nScore, int[] pScoreDetails, int cScoreDetailsCount)
        {
            var result = new LeaderboardScoreUploaded_t { m_hSteamLeaderboard = hSteamLeaderboard, m_nScore = nScore };
            var board = BoardOf(hSteamLeaderboard);
            if (board != null)
            {
                var entry = board.Entries.Find(e => e.User == user);
                result.m_bSuccess = 1;
                result.m_nGlobalRankPrevious = entry == null ? 0 : RankOf(board, user);
                bool change = entry == null
                    || eLeaderboardUploadScoreMethod == ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodForceUpdate
                    || IsBetter(board, nScore, entry.Score);
                if (change)
                {
                    if (entry == null)
                    {
                        board.Entries.Add(entry = new Entry { User = user });
                    }
                    int count = pScoreDetails == null ? 0 : Math.Max(0, Math.Min(cScoreDetailsCount, pScoreDetails.Length));
                    entry.Score = nScore;
                    entry.Details = pScoreDetails == null ? new int[0] : pScoreDetails.Take(count).ToArray();
                    entry.Order = s_NextOrder++;
                    result.m_bScoreChanged = 1;
                }
                result.m_nGlobalRankNew = RankOf(board, user);
            }
            return result;
        }

        // Global: ranks nRangeStart..nRangeEnd (1-based); GlobalAroundUser: that range around the user's rank (0, 0 = the
        // user alone); Friends: the entries of the user and its friends (the range ignored), with their global ranks. The downloaded set is a snapshot.
        public static SteamAPICall_t DownloadLeaderboardEntries(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardDataRequest eLeaderboardDataRequest,
            int nRangeStart, int nRangeEnd)
        {
            var picked = new List<(Entry, int)>();
            var board = BoardOf(hSteamLeaderboard);
            if (board != null)
            {
                var ranked = Ranked(board);
                var user = SteamUser.GetSteamID();
                int userRank = ranked.FindIndex(e => e.User == user) + 1;
                int first = nRangeStart, last = nRangeEnd;
                switch (eLeaderboardDataRequest)
                {
                    case ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser:
                        first = userRank == 0 ? 1 : Math.Max(1, userRank + nRangeStart);
                        last = userRank == 0 ? 0 : userRank + nRangeEnd;
                        break;
                    case ELeaderboardDataRequest.k_ELeaderboardDataRequestFriends:
                        for (int rank = 1; rank <= ranked.Count; rank++)
                        {
                            var e = ranked[rank - 1];
                            if (e.User == user || SteamCommunity.s_Friends.Contains(e.User))
                            {
                                picked.Add((new Entry { User = e.User, Score = e.Score, Details = e.Details }, rank));
                            }
                        }
                        first = 1;
                        last = 0;
                        break;
                    // Steamworks documents this request type as one to use only through
                    // DownloadLeaderboardEntriesForUsers, not here; this stub instead returns the
                    // local user's own entry, or none when they have no entry (first 1, last 0, so
                    // the loop below does not run).
                    case ELeaderboardDataRequest.k_ELeaderboardDataRequestUsers:
                        first = userRank == 0 ? 1 : userRank;
                        last = userRank;
                        break;
                }
                for (int rank = Math.Max(1, first); rank <= Math.Min(last, ranked.Count); rank++)
                {
                    var e = ranked[rank - 1];
                    picked.Add((new Entry { User = e.User, Score = e.Score, Details = e.Details }, rank));
                }
            }
            var entries = new SteamLeaderboardEntries_t(s_NextEntries++);
            s_Downloads[entries.m_SteamLeaderboardEntries] = picked;
            return SteamAPI.QueueCallResult(new LeaderboardScoresDownloaded_t
            {
                m_hSteamLeaderboard = hSteamLeaderboard,
                m_hSteamLeaderboardEntries = entries,
                m_cEntryCount = picked.Count,
            });
        }

        public static bool GetDownloadedLeaderboardEntry(SteamLeaderboardEntries_t hSteamLeaderboardEntries, int index, out LeaderboardEntry_t pLeaderboardEntry,
            int[] pDetails, int cDetailsMax)
        {
            pLeaderboardEntry = default;
            if (!s_Downloads.TryGetValue(hSteamLeaderboardEntries.m_SteamLeaderboardEntries, out var list) || index < 0 || index >= list.Count)
            {
                return false;
            }
            var (entry, rank) = list[index];
            pLeaderboardEntry.m_steamIDUser = entry.User;
            pLeaderboardEntry.m_nGlobalRank = rank;
            pLeaderboardEntry.m_nScore = entry.Score;
            pLeaderboardEntry.m_cDetails = entry.Details.Length;
            if (pDetails != null)
            {
                Array.Copy(entry.Details, pDetails, Math.Max(0, Math.Min(entry.Details.Length, Math.Min(cDetailsMax, pDetails.Length))));
            }
            return true;
        }
    }
}
