// Stand-in for Steamworks.NET SteamAPI, Callback<T> and CallResult<T>: no Steam client; Init succeeds offline, and
// callbacks and call results queued by the other Steam interfaces are delivered on SteamAPI.RunCallbacks.
using System;
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamAPI
    {
        // A callback payload (CallHandle 0) goes to every live Callback<T> of its type;
        // a call result goes to the CallResult<T> currently set for its handle.
        private struct Pending
        {
            public ulong CallHandle;
            public object Payload;
        }

        private static readonly List<Pending> s_Queue = new List<Pending>();
        private static readonly Dictionary<Type, List<ICallbackTarget>> s_Callbacks = new Dictionary<Type, List<ICallbackTarget>>();
        private static readonly Dictionary<ulong, ICallbackTarget> s_CallResults = new Dictionary<ulong, ICallbackTarget>();
        private static ulong s_NextCall = 1;
        private static bool s_Initialized;

        public static bool Init()
        {
            s_Initialized = true;
            return true;
        }

        public static void Shutdown()
        {
            s_Initialized = false;
            s_Queue.Clear();
        }

        /// <summary>
        /// Always false here; Steamworks returns true when the game was launched outside Steam and
        /// should quit so that Steam can relaunch it.
        /// </summary>
        public static bool RestartAppIfNecessary(AppId_t unOwnAppID) => false;

        public static bool IsSteamRunning() => s_Initialized;

        // Delivers what was queued before this call; anything a handler queues arrives on the next call.
        public static void RunCallbacks()
        {
            var batch = s_Queue.ToArray();
            s_Queue.Clear();
            foreach (var item in batch)
            {
                if (item.CallHandle == 0)
                {
                    if (s_Callbacks.TryGetValue(item.Payload.GetType(), out var list))
                    {
                        foreach (var target in list.ToArray())
                        {
                            // The I/O failure flag is always false here, while Steam can report a
                            // failed call with it set.
                            target.Deliver(item.Payload, false);
                        }
                    }
                }
                else if (s_CallResults.TryGetValue(item.CallHandle, out var result))
                {
                    s_CallResults.Remove(item.CallHandle);
                    result.Deliver(item.Payload, false);
                }
            }
        }

        internal static void QueueCallback(object payload)
        {
            s_Queue.Add(new Pending { CallHandle = 0, Payload = payload });
        }

        internal static SteamAPICall_t QueueCallResult(object payload)
        {
            var handle = new SteamAPICall_t(s_NextCall++);
            s_Queue.Add(new Pending { CallHandle = handle.m_SteamAPICall, Payload = payload });
            return handle;
        }

        internal static void AddCallback(Type type, ICallbackTarget target)
        {
            if (!s_Callbacks.TryGetValue(type, out var list))
            {
                s_Callbacks[type] = list = new List<ICallbackTarget>();
            }
            if (!list.Contains(target))
            {
                list.Add(target);
            }
        }

        internal static void RemoveCallback(Type type, ICallbackTarget target)
        {
            if (s_Callbacks.TryGetValue(type, out var list))
            {
                list.Remove(target);
            }
        }

        internal static void SetCallResult(ulong handle, ICallbackTarget target) => s_CallResults[handle] = target;

        internal static void ClearCallResult(ulong handle, ICallbackTarget target)
        {
            if (s_CallResults.TryGetValue(handle, out var current) && current == target)
            {
                s_CallResults.Remove(handle);
            }
        }
    }

    internal interface ICallbackTarget
    {
        void Deliver(object payload, bool ioFailure);
    }

    public sealed class Callback<T> : ICallbackTarget, IDisposable where T : struct
    {
        public delegate void DispatchDelegate(T param);

        private DispatchDelegate m_Func;

        /// <summary>
        /// bGameServer is ignored, so game server callbacks share the client list here, while
        /// Steamworks.NET registers them with the game server dispatcher.
        /// </summary>
        public Callback(DispatchDelegate func, bool bGameServer = false)
        {
            Register(func);
        }

        public static Callback<T> Create(DispatchDelegate func) => new Callback<T>(func);

        public static Callback<T> CreateGameServer(DispatchDelegate func) => new Callback<T>(func, true);

        public void Register(DispatchDelegate func)
        {
            m_Func = func;
            SteamAPI.AddCallback(typeof(T), this);
        }

        public void Unregister() => SteamAPI.RemoveCallback(typeof(T), this);

        public void Dispose() => Unregister();

        void ICallbackTarget.Deliver(object payload, bool ioFailure) => m_Func?.Invoke((T)payload);
    }

    public sealed class CallResult<T> : ICallbackTarget, IDisposable where T : struct
    {
        public delegate void APIDispatchDelegate(T param, bool bIOFailure);

        private APIDispatchDelegate m_Func;
        private SteamAPICall_t m_hAPICall = SteamAPICall_t.Invalid;

        public CallResult(APIDispatchDelegate func = null)
        {
            m_Func = func;
        }

        public static CallResult<T> Create(APIDispatchDelegate func = null) => new CallResult<T>(func);

        // Waits for the result of hAPICall (replacing any call this one was waiting for).
        public void Set(SteamAPICall_t hAPICall, APIDispatchDelegate func = null)
        {
            if (func != null)
            {
                m_Func = func;
            }
            Cancel();
            m_hAPICall = hAPICall;
            if (hAPICall != SteamAPICall_t.Invalid)
            {
                SteamAPI.SetCallResult(hAPICall.m_SteamAPICall, this);
            }
        }

        public bool IsActive() => m_hAPICall != SteamAPICall_t.Invalid;

        public SteamAPICall_t GetCallHandle() => m_hAPICall;

        public void Cancel()
        {
            if (IsActive())
            {
                SteamAPI.ClearCallResult(m_hAPICall.m_SteamAPICall, this);
                m_hAPICall = SteamAPICall_t.Invalid;
            }
        }

        public void Dispose() => Cancel();

        void ICallbackTarget.Deliver(object payload, bool ioFailure)
        {
            m_hAPICall = SteamAPICall_t.Invalid;
            m_Func?.Invoke((T)payload, ioFailure);
        }
    }
}
