// Stand-in for UnityEngine's Time (the real engine is not here): simulated frame time kept by the
// engine loop: every frame lasts 1/60 s, fixed steps last fixedDeltaTime (0.02 s).
namespace UnityEngine
{
    public partial class Time
    {
        internal const float FrameSeconds = 1f / 60f;
        internal static double s_Time, s_FixedTime;
        internal static int s_FrameCount;
        internal static bool s_InFixedStep;
        internal static float s_FixedDeltaTime = 0.02f;

        internal static void Reset()
        {
            s_Time = s_FixedTime = 0;
            s_FrameCount = 0;
            s_InFixedStep = false;
            s_FixedDeltaTime = 0.02f;
        }

        public static float deltaTime { get { return s_InFixedStep ? s_FixedDeltaTime : FrameSeconds; } }
        public static float fixedDeltaTime { get { return s_FixedDeltaTime; } }
        public static float time { get { return (float)(s_InFixedStep ? s_FixedTime : s_Time); } }
        public static int frameCount { get { return s_FrameCount; } }
    }
}
