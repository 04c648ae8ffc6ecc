// Stand-in for the engine's coroutine scheduler: runs each coroutine to its first yield at once, then steps it once a frame
// after Update (or after the fixed step / at the end of the frame for WaitForFixedUpdate / WaitForEndOfFrame).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Coroutines
    {
        internal enum Phase { Fixed, Update, EndOfFrame }

        private static readonly List<Coroutine> s_Active = new List<Coroutine>();
        private static int s_FixedSteps, s_EndPhases;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (owner.m_Destroyed || !Runtime.IsActiveInHierarchy(owner.m_GameObject))
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = owner, m_Root = routine, m_MethodName = methodName };
            co.m_Stack.Add(routine);
            s_Active.Add(co);
            Step(co);
            return co;
        }

        private static void Step(Coroutine co)
        {
            while (!co.m_Done)
            {
                var top = co.m_Stack[co.m_Stack.Count - 1];
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.m_Done = true; return; }
                if (co.m_Done) return;
                if (!moved)
                {
                    co.m_Stack.RemoveAt(co.m_Stack.Count - 1);
                    if (co.m_Stack.Count == 0) { co.m_Done = true; return; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator inner && !(y is CustomYieldInstruction))
                {
                    co.m_Stack.Add(inner);
                    continue;
                }
                co.m_Wait = y;
                co.m_YieldFrame = Time.frameCount;
                co.m_YieldFixed = s_FixedSteps;
                co.m_YieldEnd = s_EndPhases;
                if (y is WaitForSeconds w) co.m_WaitUntil = Time.time + w.m_Seconds;
                else if (y is WaitForSecondsRealtime r) _ = r.keepWaiting; // starts its clock now
                return;
            }
        }

        private static bool Ready(Coroutine co, Phase phase)
        {
            switch (co.m_Wait)
            {
                case WaitForEndOfFrame _: return phase == Phase.EndOfFrame && co.m_YieldEnd < s_EndPhases;
                case WaitForFixedUpdate _: return phase == Phase.Fixed && co.m_YieldFixed < s_FixedSteps;
            }
            if (phase != Phase.Update || Time.frameCount <= co.m_YieldFrame) return false;
            switch (co.m_Wait)
            {
                case null: return true;
                case WaitForSeconds _: return Time.time >= co.m_WaitUntil;
                case CustomYieldInstruction c:
                    try { return !c.keepWaiting; }
                    catch (Exception e) { Debug.LogException(e); co.m_Done = true; return false; }
                case AsyncOperation op: return op.isDone;
                case Coroutine other: return other.m_Done;
                default: return true;
            }
        }

        internal static void Run(Phase phase)
        {
            if (phase == Phase.Fixed) s_FixedSteps++;
            else if (phase == Phase.EndOfFrame) s_EndPhases++;
            if (s_Active.Count == 0) return;
            foreach (var co in s_Active.ToArray())
            {
                if (co.m_Done) continue;
                var owner = co.m_Owner;
                if (owner.m_Destroyed || !Runtime.IsActiveInHierarchy(owner.m_GameObject)) { co.m_Done = true; continue; }
                if (Ready(co, phase)) Step(co);
            }
            s_Active.RemoveAll(c => c.m_Done);
        }

        internal static void Stop(MonoBehaviour owner, Coroutine routine)
        {
            if (routine != null && ReferenceEquals(routine.m_Owner, owner)) routine.m_Done = true;
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var co in s_Active)
                if (ReferenceEquals(co.m_Owner, owner) && ReferenceEquals(co.m_Root, routine)) co.m_Done = true;
        }

        internal static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (var co in s_Active)
                if (ReferenceEquals(co.m_Owner, owner) && co.m_MethodName == methodName) co.m_Done = true;
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var co in s_Active)
                if (ReferenceEquals(co.m_Owner, owner)) co.m_Done = true;
        }

        internal static void Clear()
        {
            foreach (var co in s_Active) co.m_Done = true;
            s_Active.Clear();
        }
    }
}
