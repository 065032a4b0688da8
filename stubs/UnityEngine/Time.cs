// Stand-in for Unity's Time: a virtual clock advanced by a fixed step each frame (EngineHost.FrameStep).
namespace UnityEngine
{
    public static class Time
    {
        internal static float s_time;
        internal static float s_deltaTime;
        internal static float s_realtime;
        internal static float s_unscaledDelta;
        internal static int s_frameCount;
        internal static float s_levelLoadTime;
        static float s_timeScale = 1f;

        public static float time { get { return s_time; } }
        public static float deltaTime { get { return s_deltaTime; } }
        public static float unscaledTime { get { return s_realtime; } }
        public static float unscaledDeltaTime { get { return s_unscaledDelta; } }
        public static float realtimeSinceStartup { get { return s_realtime; } }
        /// <summary>
        /// Unlike Unity, which smooths deltaTime over recent frames, this stub returns the current
        /// deltaTime unchanged.
        /// </summary>
        public static float smoothDeltaTime { get { return s_deltaTime; } }
        public static float timeSinceLevelLoad { get { return s_time - s_levelLoadTime; } }
        public static int frameCount { get { return s_frameCount; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        /// <summary>
        /// This stub gives the current frame time, not the time of the last fixed step as Unity
        /// does.
        /// </summary>
        public static float fixedTime { get { return s_time; } }
        public static float maximumDeltaTime { get; set; } = 0.3333333f;

        public static float timeScale
        {
            get { return s_timeScale; }
            set { s_timeScale = value < 0f ? 0f : value; }
        }

        internal static void Advance(float step)
        {
            s_frameCount++;
            s_unscaledDelta = step;
            s_realtime += step;
            s_deltaTime = step * s_timeScale;
            s_time += s_deltaTime;
        }

        internal static void Reset()
        {
            s_time = s_deltaTime = s_realtime = s_unscaledDelta = s_levelLoadTime = 0f;
            s_frameCount = 0;
            s_timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}
