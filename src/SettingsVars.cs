/*
 * Scene singleton with per-level progress flags, such as whether the player has reached level 3's
 * path for the first time.
 */
using System;
using UnityEngine;

public class SettingsVars : MonoBehaviour
{
    [Serializable]
    public class Level3Data
    {
        public bool firstArrivalAtPath;
    }

    public static SettingsVars instance;

    public Level3Data level3Data;

    public void Awake()
    {
        instance = this;
    }
}
