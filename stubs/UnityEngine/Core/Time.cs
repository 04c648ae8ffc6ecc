// Stand-in for UnityEngine.Time (engine): frame time advanced by EngineLoop (1/60 s a frame, scaled by timeScale).
using System;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Each frame advances the clocks by exactly this step, whereas Unity measures the real
        /// time that passed between frames.
        /// </summary>
        internal const float FrameSeconds = 1f / 60f;
        internal static double s_Time, s_UnscaledTime, s_FixedTime, s_FixedUnscaledTime, s_LevelLoadTime;
        internal static float s_DeltaTime, s_UnscaledDeltaTime, s_SmoothDeltaTime = FrameSeconds;
        internal static int s_FrameCount;
        internal static bool s_InFixedTimeStep;
        private static float s_TimeScale = 1f;

        public static float time => s_InFixedTimeStep ? (float)s_FixedTime : (float)s_Time;
        public static double timeAsDouble => s_InFixedTimeStep ? s_FixedTime : s_Time;
        public static float deltaTime => s_InFixedTimeStep ? fixedDeltaTime : s_DeltaTime;
        public static float unscaledTime => (float)s_UnscaledTime;
        public static double unscaledTimeAsDouble => s_UnscaledTime;
        public static float unscaledDeltaTime => s_InFixedTimeStep ? fixedDeltaTime : s_UnscaledDeltaTime;
        public static float timeScale
        {
            get => s_TimeScale;
            set { if (value < 0f) throw new ArgumentException("Time.timeScale can't be negative"); s_TimeScale = value; }
        }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedUnscaledDeltaTime => fixedDeltaTime;
        public static float fixedTime => (float)s_FixedTime;
        public static double fixedTimeAsDouble => s_FixedTime;
        public static float fixedUnscaledTime => (float)s_FixedUnscaledTime;
        /// <summary>
        /// Moves only when a frame of fixed length is counted, so it stays still within a frame,
        /// unlike Unity, where it reads the real clock and changes even mid-frame.
        /// </summary>
        public static float realtimeSinceStartup => (float)s_UnscaledTime;
        public static double realtimeSinceStartupAsDouble => s_UnscaledTime;
        public static int frameCount => s_FrameCount;
        public static float timeSinceLevelLoad => (float)(s_Time - s_LevelLoadTime);
        public static float smoothDeltaTime => s_SmoothDeltaTime;
        public static float maximumDeltaTime { get; set; } = 1f / 3f;
        public static float captureDeltaTime { get; set; }
        public static bool inFixedTimeStep => s_InFixedTimeStep;

        internal static void ResetAll()
        {
            s_Time = s_UnscaledTime = s_FixedTime = s_FixedUnscaledTime = s_LevelLoadTime = 0;
            s_DeltaTime = s_UnscaledDeltaTime = 0f;
            s_SmoothDeltaTime = FrameSeconds;
            s_FrameCount = 0;
            s_InFixedTimeStep = false;
            s_TimeScale = 1f;
            fixedDeltaTime = 0.02f;
            maximumDeltaTime = 1f / 3f;
        }
    }
}
