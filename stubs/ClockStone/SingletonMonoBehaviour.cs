// Stand-in for ClockStone.SingletonMonoBehaviour<T> (Audio Toolkit): a MonoBehaviour with one live instance; Instance finds it, or makes a GameObject holding it when none exists.
using System;
using UnityEngine;

namespace ClockStone
{
    public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T s_Instance;

        /// <summary>The live instance; made on a new GameObject named after T when none exists.</summary>
        public static T Instance
        {
            get
            {
                var found = DoesInstanceExist();
                if (found != null) return found;
                var go = new GameObject(typeof(T).Name);
                s_Instance = go.AddComponent<T>();
                return s_Instance;
            }
        }

        /// <summary>The live instance, or null; never makes one.</summary>
        public static T DoesInstanceExist()
        {
            if (s_Instance != null) return s_Instance;
            foreach (var candidate in FindObjectsOfType<T>())
                if (!(candidate is SingletonMonoBehaviour<T> s) || s.isSingletonObject) { s_Instance = candidate; return candidate; }
            return null;
        }

        public static void ActivateSingletonInstance() { var unused = Instance; }

        /// <summary>Whether this object is the singleton (an additional object of the same type is not).</summary>
        public virtual bool isSingletonObject => true;

        protected virtual void Awake()
        {
            if (!isSingletonObject) return;
            if (s_Instance == null) s_Instance = this as T;
            else if (s_Instance != this) Debug.LogWarning("More than one " + typeof(T).Name + " singleton object: " + name);
        }

        protected virtual void OnDestroy()
        {
            if (ReferenceEquals(s_Instance, this)) s_Instance = null;
        }
    }
}
