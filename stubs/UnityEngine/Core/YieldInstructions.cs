// Stand-in for the engine's coroutine objects: Coroutine, YieldInstruction and its kinds, CustomYieldInstruction, AsyncOperation.
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Root;
        internal string m_MethodName;
        internal System.Collections.Generic.List<IEnumerator> m_Stack = new System.Collections.Generic.List<IEnumerator>();
        internal object m_Wait;
        internal float m_WaitUntil;
        internal int m_YieldFrame, m_YieldFixed, m_YieldEnd;
        internal bool m_Done;
        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { public WaitForEndOfFrame() { } }
    public sealed class WaitForFixedUpdate : YieldInstruction { public WaitForFixedUpdate() { } }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private float m_WaitTime;
        private float m_End = -1f;
        public WaitForSecondsRealtime(float time) { m_WaitTime = time; }
        public float waitTime { get => m_WaitTime; set { m_WaitTime = value; m_End = -1f; } }
        public override bool keepWaiting
        {
            get
            {
                // Here realtimeSinceStartup advances 1/60 s per counted frame, so a wait of 0.5 s
                // ends after about 30 frames whatever the machine's speed or the time scale. In
                // Unity it follows the wall clock.
                if (m_End < 0f) m_End = Time.realtimeSinceStartup + m_WaitTime;
                if (Time.realtimeSinceStartup < m_End) return true;
                m_End = -1f;
                return false;
            }
        }
        public override void Reset() { m_End = -1f; }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => !m_Predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> m_Predicate;
        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => m_Predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        private bool m_IsDone;
        private Action<AsyncOperation> m_Completed;
        internal Action m_OnActivate;

        public AsyncOperation() { }

        public bool isDone => m_IsDone;
        public float progress { get; internal set; }
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;
        public event Action<AsyncOperation> completed
        {
            add { if (m_IsDone) value?.Invoke(this); else m_Completed += value; }
            remove { m_Completed -= value; }
        }

        internal void Complete()
        {
            if (m_IsDone) return;
            m_IsDone = true;
            progress = 1f;
            var c = m_Completed;
            m_Completed = null;
            try { c?.Invoke(this); }
            catch (Exception e) { Debug.LogException(e); }
        }

        internal static AsyncOperation Done() { var op = new AsyncOperation(); op.Complete(); return op; }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object m_Asset;
        public Object asset => m_Asset;
    }
}
