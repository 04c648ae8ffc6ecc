/*
 * Holds the current save data, the scene load queued for it (which a loading screen can lock in
 * and clear), and queues saves: a queued save is written on the next frame the save data is loaded.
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

    public bool _saveQueued;

    public void QueueSave() => _saveQueued = true;

    public void Update()
    {
        if (!_saveQueued || !GameDataManager.m_initializedSaveData) return;
        _saveQueued = false;
        SaveManager.SaveGame();
    }
}
