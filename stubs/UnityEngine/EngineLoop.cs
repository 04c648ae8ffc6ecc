// Stand-in for the engine's player loop: the frame driver that host/ and tests use to run frames.
// Frame order: BeforeUpdate; Start of new scripts; fixed steps (FixedUpdate, AfterFixedStep, WaitForFixedUpdate coroutines)
// as many as the accumulated time needs (0.02 s each); Start; Update; coroutines; Invoke timers; LateUpdate; OnGUI (once a frame);
// WaitForEndOfFrame coroutines; end-of-frame Destroy; pending scene loads/unloads; EndOfFrame.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        /// <summary>Raised at the start of each frame, before Update (input devices advance their state here).</summary>
        public static event Action BeforeUpdate;
        /// <summary>Raised after each fixed step's FixedUpdate calls (physics sends trigger messages here).</summary>
        public static event Action AfterFixedStep;
        /// <summary>Raised at the very end of each frame, after destroyed objects are removed.</summary>
        public static event Action EndOfFrame;

        /// <summary>True while a frame runs.</summary>
        public static bool InFrame { get; private set; }

        /// <summary>Runs one frame.</summary>
        public static void Frame()
        {
            if (InFrame) throw new InvalidOperationException("EngineLoop.Frame called from inside a frame.");
            InFrame = true;
            try
            {
                Time.s_FrameCount++;
                Time.s_UnscaledDeltaTime = Time.FrameSeconds;
                Time.s_UnscaledTime += Time.FrameSeconds;
                Time.s_DeltaTime = Math.Min(Time.FrameSeconds, Time.maximumDeltaTime) * Time.timeScale;
                Time.s_Time += Time.s_DeltaTime;
                Time.s_SmoothDeltaTime = Time.s_SmoothDeltaTime * 0.8f + Time.s_DeltaTime * 0.2f;

                Guard(BeforeUpdate);
                StartPass();
                while (Time.s_FixedTime + Time.fixedDeltaTime <= Time.s_Time + 1e-7 && Time.fixedDeltaTime > 0f)
                {
                    Time.s_FixedTime += Time.fixedDeltaTime;
                    Time.s_FixedUnscaledTime += Time.fixedDeltaTime;
                    Time.s_InFixedTimeStep = true;
                    try
                    {
                        Pass("FixedUpdate");
                        Guard(AfterFixedStep);
                        Coroutines.Run(Coroutines.Phase.Fixed);
                    }
                    finally { Time.s_InFixedTimeStep = false; }
                }
                StartPass();
                Pass("Update");
                Coroutines.Run(Coroutines.Phase.Update);
                Invokes.Run();
                Pass("LateUpdate");
                Pass("OnGUI");
                Coroutines.Run(Coroutines.Phase.EndOfFrame);
                Runtime.ProcessPendingDestroy();
                Scenes.ProcessPending();
                Runtime.CompactComponents();
                Guard(EndOfFrame);
            }
            finally { InFrame = false; }
        }

        /// <summary>Runs n frames.</summary>
        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

        /// <summary>Runs frames until the condition holds or maxFrames ran; true if it held.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames = 600)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                Frame();
            }
            return condition();
        }

        /// <summary>Destroys every object, unloads scenes and resets time: a fresh engine for the next test.
        /// (Scene builders, prefab builders and the build-scene list stay registered.)</summary>
        public static void Reset()
        {
            Runtime.DestroyEverything();
            Coroutines.Clear();
            Invokes.Clear();
            Scenes.Init();
            Resources.ClearCache();
            PlayerPrefs.ResetCache();
            Time.ResetAll();
            Application.ResetState();
            UnityEngine.InputSystem.InputDriver.ResetAll();
            DG.Tweening.DOTween.KillAll();
        }

        /// <summary>The host quits: sends OnApplicationQuit to every live script and raises Application.quitting.</summary>
        public static void Quit()
        {
            foreach (var go in new List<GameObject>(Runtime.AllGameObjects()))
                foreach (var c in go.m_Components.ToArray())
                    if (!c.m_Destroyed && c is MonoBehaviour) Messages.Call(c, "OnApplicationQuit");
            foreach (var so in Runtime.s_ScriptableObjects.ToArray()) Messages.Call(so, "OnApplicationQuit");
            try { Application.RaiseQuitting(); } catch (Exception e) { Debug.LogException(e); }
        }

        /// <summary>Runs build (which creates and wires GameObjects in the active scene, as a scene file would hold them) and only
        /// then sends Awake/OnEnable to what it created, as a scene load does. Inside build, the new objects count as inactive.</summary>
        public static void Build(Action build) => Runtime.BuildDeferred(build);

        /// <summary>Every live GameObject (loaded scenes in order, then DontDestroyOnLoad), depth first in hierarchy order.</summary>
        public static IEnumerable<GameObject> AllGameObjects() => Runtime.AllGameObjects();

        /// <summary>The DontDestroyOnLoad scene (its GetRootGameObjects lists the kept objects).</summary>
        public static Scene DontDestroyOnLoadScene => new Scene(Scenes.DontDestroy.handle);

        private static void StartPass()
        {
            var list = Runtime.s_Components;
            for (int i = 0; i < list.Count; i++)
            {
                var c = list[i];
                if (c.m_Started || c.m_Destroyed || !c.m_EnableSent) continue;
                c.m_Started = true;
                Messages.Call(c, "Start");
            }
        }

        private static void Pass(string message)
        {
            var list = Runtime.s_Components;
            int n = list.Count;
            for (int i = 0; i < n && i < list.Count; i++)
            {
                var c = list[i];
                if (!c.m_Started || c.m_Destroyed || !c.m_EnableSent) continue;
                Messages.Call(c, message);
            }
        }

        private static void Guard(Action a)
        {
            if (a == null) return;
            foreach (Action d in a.GetInvocationList())
            {
                try { d(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        internal static void RaiseBeforeUpdate() => BeforeUpdate?.Invoke();
        internal static void RaiseAfterFixedStep() => AfterFixedStep?.Invoke();
        internal static void RaiseEndOfFrame() => EndOfFrame?.Invoke();
    }
}
