/*
 * Table of the unique actors of a level by dictionary ID, so that one of them that is broken or
 * taken is known to be gone.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActorManager : MonoBehaviour
{
    public enum ActorDictionaryID
    {
        None = 0,
        BookOfLife = 1,
    }

    public static ActorManager Instance;
    public static readonly Dictionary<int, BaseDamageable> ActorID = new Dictionary<int, BaseDamageable>();

    public void Awake()
    {
        Instance = this;
    }

    public bool ActorIDPositionIsSet(ActorDictionaryID id)
    {
        return ActorID.ContainsKey((int)id);
    }
}
