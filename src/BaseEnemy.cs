/*
 * Keeps the coroutines enemies' parts run (glows and the like), so all of them can be stopped at
 * once when the enemies are cleared away.
 */
using System.Collections.Generic;
using UnityEngine;

public static class BaseEnemy
{
    public static readonly List<Coroutine> _coroutines = new List<Coroutine>();

    public static void AddCoroutine(Coroutine coroutine)
    {
        if (coroutine != null)
        {
            _coroutines.Add(coroutine);
        }
    }

    public static void RemoveCoroutine(Coroutine coroutine)
    {
        if (coroutine != null)
        {
            _coroutines.Remove(coroutine);
        }
    }
}
