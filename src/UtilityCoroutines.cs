/*
 * Small reusable coroutines.
 */
using System;
using System.Collections;
using UnityEngine;

public static class UtilityCoroutines
{
    /// <summary>
    /// Must be started with StartCoroutine; after delay seconds of scaled game time the action runs
    /// once, or nothing runs if it is null.
    /// </summary>
    public static IEnumerator WaitThenExecute(float delay, Action action)
    {
        yield return new WaitForSeconds(delay);
        action?.Invoke();
    }
}
