/*
 * The generated dungeon: the rooms placed in it.
 */
using System.Collections.Generic;
using UnityEngine;

public static class DunGen
{
    public static readonly List<GameObject> RoomInstances = new List<GameObject>();
}
