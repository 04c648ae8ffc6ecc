/*
 * The game's data as loaded at run time; Instance is set while it is loaded.
 */
using UnityEngine;

public class GameDataRuntime : ScriptableObject
{
    public static GameDataRuntime Instance;

    public void OnEnable()
    {
        Instance = this;
    }

    public void OnDisable()
    {
        if (Instance == this)
            Instance = null;
    }
}
