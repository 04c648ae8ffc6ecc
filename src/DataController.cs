/*
 * Holds the current save data, the scene load queued for it (which a loading screen can lock in
 * and clear), and queues saves.
 */
using UnityEngine;

public class DataController : MonoBehaviour
{
    public bool IsSceneLoadQueued;
    public bool _sceneLoadsLocked;

    public object GetCurrentData() => GameData.instance;

    public void LockInAllSceneLoads() => _sceneLoadsLocked = true;

    public void UnMarkSceneToLoad()
    {
        IsSceneLoadQueued = false;
        _sceneLoadsLocked = false;
    }

    public void QueueSave() => SaveManager.SaveGame();
}
