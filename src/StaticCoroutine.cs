/*
 * Runs a coroutine from static code, on the shared Routine host.
 */
using System.Collections;
using UnityEngine;

public static class StaticCoroutine
{
    public static Coroutine Start(IEnumerator routine) => Routine.Start(routine);
}
