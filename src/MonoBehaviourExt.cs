/*
 * Runs coroutines on a shared object that lives across scenes, so a routine keeps going after the
 * object that started it is switched off.
 */
using System.Collections;
using UnityEngine;

public static class MonoBehaviourExt
{
    public class Runner : MonoBehaviour
    {
    }

    public static Runner _runner;

    public static Coroutine Start(IEnumerator routine)
    {
        if (_runner == null)
        {
            var go = new GameObject("MonoBehaviourExt");
            Object.DontDestroyOnLoad(go);
            _runner = go.AddComponent<Runner>();
        }
        return _runner.StartCoroutine(routine);
    }
}
