/*
 * The save state of the hub and relationships: the current location and spawn point, story
 * state flags, and each actor's relationship XP, gifts to give and whether the player has met
 * them. XP and gifts are the actor's RelationshipStats in GameDataManager.relationships, kept in
 * the save data; an actor's relationship level follows from its XP.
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

	// The actor's saved relationship stats, or null before the save holds any.
	public RelationshipStats GetActorStats(string actorID)
	{
		RelationshipStats stats = null;
		GameDataManager.relationships?.TryGetValue(actorID, out stats);
		return stats;
	}

	public int GetActorXp(string actorID)
	{
		RelationshipStats stats = GetActorStats(actorID);
		return stats == null ? 0 : stats.relationshipXP;
	}

	public int GetActorLevel(string actorID)
	{
		RelationshipStats stats = GetActorStats(actorID);
		return stats == null ? 0 : stats.GetRelationshipLevel();
	}

	public int GetActorGiftCount(string actorID)
	{
		RelationshipStats stats = GetActorStats(actorID);
		return stats == null ? 0 : stats.giftsAvailable;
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
