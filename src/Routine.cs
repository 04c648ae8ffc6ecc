/*
 * Runs coroutines, or a callback after a delay in seconds, on a host that lives across scenes.
 */
using System.Collections;
using UnityEngine;

public static class Routine
{
    public class Host : MonoBehaviour { }

    public static Host s_Host;

    public static Coroutine RunSimple(float delay, System.Action onDone) => Start(Run(delay, onDone));

    /// <summary>Runs routine on the shared host.</summary>
    public static Coroutine Start(IEnumerator routine)
    {
        if (s_Host == null)
        {
            var go = new GameObject("Routine");
            Object.DontDestroyOnLoad(go);
            s_Host = go.AddComponent<Host>();
        }
        return s_Host.StartCoroutine(routine);
    }

    static IEnumerator Run(float delay, System.Action onDone)
    {
        yield return new WaitForSeconds(delay);
        onDone?.Invoke();
    }
}
