// Stand-in for UnityEngine.MonoBehaviour (engine): the game's script base; coroutines, Invoke and print.
using System;
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Creating one with new is accepted here, whereas Unity warns that a MonoBehaviour must be
        /// added with AddComponent.
        /// </summary>
        public MonoBehaviour() { }

        public bool useGUILayout { get; set; } = true;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            return Coroutines.Start(this, routine, null);
        }
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var routine = Messages.InvokeForEnumerator(this, methodName, value);
            if (routine == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return Coroutines.Start(this, routine, methodName);
        }
        public void StopCoroutine(Coroutine routine) => Coroutines.Stop(this, routine);
        public void StopCoroutine(IEnumerator routine) => Coroutines.Stop(this, routine);
        public void StopCoroutine(string methodName) => Coroutines.Stop(this, methodName);
        public void StopAllCoroutines() => Coroutines.StopAll(this);

        public void Invoke(string methodName, float time) => Invokes.Add(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Invokes.Add(this, methodName, time, repeatRate);
        public void CancelInvoke() => Invokes.Cancel(this, null);
        public void CancelInvoke(string methodName) => Invokes.Cancel(this, methodName);
        public bool IsInvoking() => Invokes.IsInvoking(this, null);
        public bool IsInvoking(string methodName) => Invokes.IsInvoking(this, methodName);

        public static void print(object message) => Debug.Log(message);
    }
}
