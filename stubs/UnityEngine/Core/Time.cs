// Stand-in for Unity's Time (engine is absent): driven by the stand-in's frame loop (one frame = 1/60 s unscaled), timeScale honoured.
namespace UnityEngine
{
    public static class Time
    {
        internal static float s_time, s_deltaTime, s_unscaledDeltaTime, s_fixedTime, s_realtime;
        internal static double s_timeAsDouble;   // scaled time in double, as Unity keeps it: the timed waits (WaitForSeconds, Invoke, delayed Destroy) count on it without float drift
        internal static bool s_inFixed;
        internal static int s_frameCount;
        static float s_timeScale = 1f;

        public static float time => s_inFixed ? s_fixedTime : s_time;
        public static float deltaTime => s_inFixed ? fixedDeltaTime : s_deltaTime;
        public static float unscaledDeltaTime => s_unscaledDeltaTime;
        public static float fixedDeltaTime { get; set; } = 1f / 60f;
        public static float maximumDeltaTime { get; set; } = 1f / 3f;
        public static float timeScale
        {
            get => s_timeScale;
            set { if (value < 0f) { Debug.LogError("Time.timeScale can't be negative"); return; } s_timeScale = value; }
        }
        public static int frameCount => s_frameCount;
        public static float realtimeSinceStartup => s_realtime;

        internal static void Reset()
        {
            s_time = s_deltaTime = s_unscaledDeltaTime = s_fixedTime = s_realtime = 0f; s_timeAsDouble = 0;
            s_inFixed = false; s_frameCount = 0; s_timeScale = 1f; fixedDeltaTime = 1f / 60f; maximumDeltaTime = 1f / 3f;
        }
    }
}
