/*
 * The list of every level of the game, in order.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelsMasterList : MonoBehaviour
{
    public static LevelsMasterList Instance;

    public List<LevelData> levelInfo;

    private void Awake()
    {
        Instance = this;
    }
}
