/*
 * Runs coroutines for objects that may be disabled or destroyed meanwhile, on a runner kept across
 * scene loads.
 */
using System.Collections;
using UnityEngine;

public static class CoroutineHandler
{
    public class Runner : MonoBehaviour
    {
    }

    public static Runner _runner;

    public static Coroutine Start(IEnumerator routine)
    {
        if (_runner == null)
        {
            GameObject go = new GameObject("CoroutineHandler");
            Object.DontDestroyOnLoad(go);
            _runner = go.AddComponent<Runner>();
        }
        return _runner.StartCoroutine(routine);
    }
}
