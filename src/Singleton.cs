/*
 * Generic base that exposes a static Instance for an object type T (a MonoBehaviour, or a
 * ScriptableObject such as GameData). The getter finds the live object of type T the first time it
 * is read and keeps it in _instance. After any instance of T is destroyed, the getter logs a
 * warning and returns null.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// Inherit from this base class to create a singleton.
/// e.g. public class MyClassName : Singleton<MyClassName> {}
/// </summary>
public class Singleton<T> : MonoBehaviour where T : Object
{
    // Check to see if we're about to be destroyed.
    public static T _instance;
    public static object _lock = new object();
    public static bool applicationIsQuitting = false;

    public static T Instance
    {
        get
        {
            if (applicationIsQuitting)
            {
                Debug.LogWarning("[Singleton] Instance '" + typeof(T) +
                    "' already destroyed on application quit." +
                    " Won't create again - returning null.");
                return null;
            }

            if (_instance == null) _instance = FindObjectOfType<T>();
            return _instance;
        }
    }

    /// <summary>
    /// The flag is static per T and never cleared, so any destroy, not only quitting, blocks
    /// Instance for the rest of the run; overrides that skip base.OnDestroy leave it unset.
    /// </summary>
    public virtual void OnDestroy() {
        applicationIsQuitting = true;
    }
}
