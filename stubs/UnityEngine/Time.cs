// Stand-in for UnityEngine's Time (the real engine is not here): simulated frame time kept by the
// engine loop: every frame lasts 1/60 s (times timeScale), fixed steps last fixedDeltaTime (0.02 s).
namespace UnityEngine
{
    public partial class Time
    {
        internal const float FrameSeconds = 1f / 60f;
        internal static double s_Time, s_FixedTime, s_Unscaled;
        internal static int s_FrameCount;
        internal static bool s_InFixedStep;
        internal static float s_TimeScale = 1f, s_FixedDeltaTime = 0.02f;
        internal static double s_LevelLoadTime;

        internal static void Reset()
        {
            s_Time = s_FixedTime = s_Unscaled = s_LevelLoadTime = 0;
            s_FrameCount = 0;
            s_InFixedStep = false;
            s_TimeScale = 1f;
            s_FixedDeltaTime = 0.02f;
        }

        public static float deltaTime { get { return s_InFixedStep ? s_FixedDeltaTime : FrameSeconds * s_TimeScale; } }
        public static float unscaledDeltaTime { get { return FrameSeconds; } }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float fixedDeltaTime { get { return s_FixedDeltaTime; } set { s_FixedDeltaTime = value; } }
        public static float time { get { return (float)(s_InFixedStep ? s_FixedTime : s_Time); } }
        public static float fixedTime { get { return (float)s_FixedTime; } }
        public static float unscaledTime { get { return (float)s_Unscaled; } }
        public static float realtimeSinceStartup { get { return (float)s_Unscaled; } }
        public static float timeSinceLevelLoad { get { return (float)(s_Time - s_LevelLoadTime); } }
        public static int frameCount { get { return s_FrameCount; } }
        public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = value < 0 ? 0 : value; } }
    }
}
