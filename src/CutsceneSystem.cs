/*
 * Plays the level's cutscenes: the current cutscene, and the callback run when the current
 * cutscene or dialogue completes.
 */
using System;
using UnityEngine;

public class CutsceneSystem : MonoBehaviour
{
    public Cutscene _currentCutscene;
    public Action _completeCallback;

    public Cutscene GetCurrentCutscene() => _currentCutscene;

    public void SetCompleteCallback(Action callback) => _completeCallback = callback;

    public void Complete()
    {
        _currentCutscene = null;
        Action callback = _completeCallback;
        _completeCallback = null;
        callback?.Invoke();
    }
}
