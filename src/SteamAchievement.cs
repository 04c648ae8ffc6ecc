/*
 * Sets Steam stats and achievements for the user through Steamworks. Initialize registers the
 * stats callbacks and requests the current stats. Until the received callback succeeds, SetStat
 * and SetAchievement queue their requests and StoreStats does nothing. OnUserStatsReceived then
 * sends the queue through CheckStoredRequests and stores it. StatStoreRequest is one queued stat.
 */
using Steamworks;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public struct StatStoreRequest
{
	public string statID;
	public int statValue;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public StatStoreRequest(string newID, int newValue)
	{
		statID = newID;
		statValue = newValue;
	}
}

public static class SteamAchievements
{
	/// <summary>
	/// Callbacks whose game id differs from this are ignored.
	/// </summary>
	public static AppId_t appID = new AppId_t(0);
	public static bool initialized;
	/// <summary>
	/// Set only by a successful received callback for this app, and never reset here.
	/// </summary>
	public static bool statsRecieved;
	public static bool statsRequested;
	public static List<string> achievementSetRequests;
	public static List<StatStoreRequest> statRequests;
	/// <summary>
	/// The callback handles are kept in static fields so they stay referenced while the callbacks
	/// are wanted.
	/// </summary>
	public static Callback<UserStatsStored_t> statsStoredResult;
	public static Callback<UserStatsReceived_t> statsReceivedResult;
	public static Callback<UserAchievementStored_t> achievementStoredResult;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static bool Initialize()
	{
		// Listens for Steam's stats callbacks and asks for the user's stats; requests wait until they arrive.
		if (initialized)
		{
			return true;
		}
		// Without Steam running it stays uninitialized, so every later call checks again.
		if (!SteamAPI.IsSteamRunning())
		{
			return false;
		}
		achievementSetRequests = new List<string>();
		statRequests = new List<StatStoreRequest>();
		statsStoredResult = Callback<UserStatsStored_t>.Create(OnUserStatsStored);
		statsReceivedResult = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);
		achievementStoredResult = Callback<UserAchievementStored_t>.Create(OnUserAchievementStored);
		statsRequested = SteamUserStats.RequestCurrentStats();
		initialized = true;
		return true;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static bool CheckNeededActions()
	{
		// True once Steam has sent the user's stats, so that sets and stores may go to it directly.
		return Initialize() && statsRecieved;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void SetStat(string statID, int statValue)
	{
		if (CheckNeededActions())
		{
			SteamUserStats.SetStat(statID, statValue);
		}
		else if (initialized)
		{
			// Queued until the stats arrive. When Steam was not running, the request is dropped.
			statRequests.Add(new StatStoreRequest(statID, statValue));
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void SetAchievement(string achievementID)
	{
		if (CheckNeededActions())
		{
			SteamUserStats.SetAchievement(achievementID);
		}
		else if (initialized)
		{
			achievementSetRequests.Add(achievementID);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void StoreStats()
	{
		// Before the stats arrive, the requests are stored with them (CheckStoredRequests).
		if (CheckNeededActions())
		{
			// Before the stats arrive nothing is stored here; CheckStoredRequests stores the queue
			// later.
			SteamUserStats.StoreStats();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void OnUserStatsStored(UserStatsStored_t pCallback)
	{
		// Logs failures for this app only.
		if (pCallback.m_nGameID == appID.m_AppId && pCallback.m_eResult != EResult.k_EResultOK)
		{
			UnityEngine.Debug.LogWarning("SteamAchievements :: storing stats failed: " + pCallback.m_eResult);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void OnUserStatsReceived(UserStatsReceived_t pCallback)
	{
		if (pCallback.m_nGameID != appID.m_AppId)
		{
			return;
		}
		// On failure statsRecieved stays false and the requests remain queued.
		if (pCallback.m_eResult != EResult.k_EResultOK)
		{
			UnityEngine.Debug.LogWarning("SteamAchievements :: receiving stats failed: " + pCallback.m_eResult);
			return;
		}
		statsRecieved = true;
		CheckStoredRequests();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void OnUserAchievementStored(UserAchievementStored_t pCallback)
	{
		if (pCallback.m_nGameID == appID.m_AppId)
		{
			UnityEngine.Debug.Log("SteamAchievements :: achievement stored: " + pCallback.m_rgchAchievementName);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void CheckStoredRequests()
	{
		// Sends the stats and achievements set before Steam's stats arrived, then stores them.
		if (!statsRecieved)
		{
			return;
		}
		// Stats go first, then achievements, then a single StoreStats sends them all.
		foreach (StatStoreRequest request in statRequests)
		{
			SteamUserStats.SetStat(request.statID, request.statValue);
		}
		foreach (string achievementID in achievementSetRequests)
		{
			SteamUserStats.SetAchievement(achievementID);
		}
		// The queues are cleared so a later received callback does not send them twice.
		statRequests.Clear();
		achievementSetRequests.Clear();
		SteamUserStats.StoreStats();
	}
}
