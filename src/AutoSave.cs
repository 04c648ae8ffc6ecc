/*
 * Scene singleton holding the player's gameplay settings that are saved automatically.
 */
using System;
using UnityEngine;

public class AutoSave : MonoBehaviour
{
    [Serializable]
    public class Settings
    {
        public bool playerShuffleWeapons;
    }

    public static AutoSave i;

    public Settings settings;

    public void Awake()
    {
        i = this;
    }
}
