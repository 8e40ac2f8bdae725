// Stand-in for UnityEngine's Debug (the real engine is not here): Log/LogWarning/LogError print the
// message as a console line (through Engine.Print); the scene-view drawing calls do nothing.
using System;

namespace UnityEngine
{
    public partial class Debug
    {
        static string Text(object message) { return message == null ? "Null" : message.ToString(); }

        public static void Log(object message) { Engine.Print(Text(message)); }
        public static void Log(object message, Object context) { Engine.Print(Text(message)); }
        public static void LogWarning(object message) { Engine.Print(Text(message)); }
        public static void LogWarning(object message, Object context) { Engine.Print(Text(message)); }
        public static void LogError(object message) { Engine.Print(Text(message)); }
        public static void LogError(object message, Object context) { Engine.Print(Text(message)); }
        public static void LogFormat(string format, params object[] args) { Engine.Print(string.Format(format, args)); }
        public static void LogWarningFormat(string format, params object[] args) { Engine.Print(string.Format(format, args)); }
        public static void LogErrorFormat(string format, params object[] args) { Engine.Print(string.Format(format, args)); }
        public static void LogException(Exception exception) { Engine.ReportException(exception); }

        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }

        public static bool isDebugBuild { get { return false; } }
    }
}
