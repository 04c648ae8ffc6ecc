/*
 * Keeps one environment Setup per scene name and switches which one is active. Registering a name
 * already in use destroys the old Setup's GameObject first. SetActiveScene deactivates every
 * registered environment, then activates the named one or logs an error if it is missing.
 * OnLoadLevel empties the dictionary without destroying anything.
 */
using System.Collections.Generic;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;


public class EnvironmentManager : Singleton<EnvironmentManager>
{
    public Dictionary<string, Setup> _environmentDict = new Dictionary<string, Setup>();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnLoadLevel()
    {
        _environmentDict.Clear();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RegisterEnvironment(string sceneName, Setup setupObject)
    {
        //If we already have an environment in this scene, delete it.
        if (_environmentDict.ContainsKey(sceneName))
        {
            // Destroying the old object keeps it from lingering in the scene, and removing the key
            // lets Add succeed, since Add throws on a duplicate key.
            Destroy(_environmentDict[sceneName].gameObject);
            _environmentDict.Remove(sceneName);
        }

        _environmentDict.Add(sceneName, setupObject);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetActiveScene(string sceneName)
    {
        DebugService.Log(DebugLogChannel.RenderLighting, "Setting active environment scene: " + sceneName);


        //First turn everything off.
        foreach (KeyValuePair<string, Setup> kvp in _environmentDict)
        {
            DebugService.Log(DebugLogChannel.RenderLighting, "Toggling off: " + kvp.Key);
            kvp.Value.gameObject.SetActive(false);
        }

        //Turn On the Active Environment.
        if (_environmentDict.ContainsKey(sceneName))
        {
            _environmentDict[sceneName].gameObject.SetActive(true);
        }
        else
        {
            //Every scene is expected to register an environment.
            Debug.LogError("Scene " + sceneName + " attempted to load with no registered environment.");
        }
    }

}
