// Stand-in for UnityEngine's Debug (the real engine is not here): Log/LogError print the
// message as a console line (through Engine.Print); the scene-view drawing calls do nothing.
namespace UnityEngine
{
    public partial class Debug
    {
        static string Text(object message) { return message == null ? "Null" : message.ToString(); }

        public static void Log(object message) { Engine.Print(Text(message)); }
        public static void LogError(object message) { Engine.Print(Text(message)); }

        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }
}
