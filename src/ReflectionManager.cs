/*
 * Keeps count of the reflections (green echoes) that died on their own rather than by touch.
 */
using System.Collections.Generic;
using UnityEngine;

public class ReflectionManager : MonoBehaviour
{
    public static ReflectionManager _instance;
    public readonly List<BaseDamageable> _dead = new List<BaseDamageable>();

    public static ReflectionManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("ReflectionManager").AddComponent<ReflectionManager>();
            }
            return _instance;
        }
    }

    public void NotifyOfDeath(BaseDamageable reflection)
    {
        _dead.Add(reflection);
    }
}
