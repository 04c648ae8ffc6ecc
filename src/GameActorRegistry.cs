/*
 * Registry of the game's actors: finds an actor's data by its ID among the actor assets
 * (Resources/Actors), loading them once, and lists the actors placed in an area.
 */
using System.Collections.Generic;
using UnityEngine;

public static class GameActorRegistry
{
    static Dictionary<string, ActorData> s_actors;

    // The actors placed in the given area of the current scene.
    public static List<GameActor> GetListOfActorsForArea(string areaName, GameData gameData)
    {
        return new List<GameActor>(Object.FindObjectsOfType<GameActor>()).FindAll(a => a.areaName == areaName);
    }

    public static ActorData GetActorData(string actorID)
    {
        if (s_actors == null)
        {
            s_actors = new Dictionary<string, ActorData>();
            foreach (ActorData actor in Resources.LoadAll<ActorData>("Actors"))
                s_actors[actor.ID] = actor;
        }
        return actorID != null && s_actors.TryGetValue(actorID, out ActorData data) ? data : null;
    }
}
