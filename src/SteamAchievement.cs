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
	public static AppId_t appID = new AppId_t(0);
	public static bool initialized;
	public static bool statsRecieved;
	public static bool statsRequested;
	public static List<string> achievementSetRequests;
	public static List<StatStoreRequest> statRequests;
	public static Callback<UserStatsStored_t> statsStoredResult;
	public static Callback<UserStatsReceived_t> statsReceivedResult;
	public static Callback<UserAchievementStored_t> achievementStoredResult;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static bool Initialize()
	{
		return true;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static bool CheckNeededActions()
	{
		return true;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void SetStat(string statID, int statValue)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void SetAchievement(string achievementID)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void StoreStats()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void OnUserStatsStored(UserStatsStored_t pCallback)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void OnUserStatsReceived(UserStatsReceived_t pCallback)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void OnUserAchievementStored(UserAchievementStored_t pCallback)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void CheckStoredRequests()
	{
	}
}
