/*
 * The save state of the hub and relationships: the current location and spawn point, story
 * state flags, and each actor's relationship XP, gifts given and whether the player has met
 * them. An actor's relationship level follows from its XP.
 */
using System.Collections.Generic;
using UnityEngine;

public class TorvaBexSaveManager : MonoBehaviour
{
	public static TorvaBexSaveManager current;

	public GameData gameData;
	public string location = "";
	public string spawnPoint = "";
	public Dictionary<string, bool> stateBools = new Dictionary<string, bool>();
	public Dictionary<string, int> actorXp = new Dictionary<string, int>();
	public Dictionary<string, int> actorGiftCount = new Dictionary<string, int>();
	public HashSet<string> metActors = new HashSet<string>();

	private void Awake()
	{
		current = this;
	}

	public void SetLocation(string areaName)
	{
		location = areaName;
		GlobalGameVars.array.SetValue(GlobalGameVars.CURRENT_LOCATION, areaName);
	}

	public void SetSpawnPoint(string point)
	{
		spawnPoint = point;
	}

	public string GetSpawnPoint()
	{
		return spawnPoint;
	}

	public bool GetStateBool(string key)
	{
		return stateBools.TryGetValue(key, out bool value) && value;
	}

	public int GetActorXp(string actorID)
	{
		return actorXp.TryGetValue(actorID, out int xp) ? xp : 0;
	}

	public int GetActorLevel(string actorID)
	{
		return RelationshipData.GetLevelForXP(GetActorXp(actorID), actorID);
	}

	public int GetActorGiftCount(string actorID)
	{
		return actorGiftCount.TryGetValue(actorID, out int count) ? count : 0;
	}

	public bool HasActorBeenMet(string actorID)
	{
		return metActors.Contains(actorID);
	}

	public void SetActorMet(string actorID, bool newState)
	{
		if (newState)
			metActors.Add(actorID);
		else
			metActors.Remove(actorID);
	}
}
