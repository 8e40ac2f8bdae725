// Stand-in for UnityEngine's Application (the real engine is not here): scene loading by name (from the
// builders the host registered), OpenURL and Quit (printed as `[url] ADDRESS` / `[quit]`), and facts
// about the device (an Android phone).
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8,
        Android = 11, LinuxPlayer = 13, LinuxEditor = 16
    }

    public partial class Application
    {
        internal static string s_LoadedLevelName = "";

        public static void LoadLevel(string name) { Engine.RequestLoad(name, false); }
        public static void LoadLevelAdditive(string name) { Engine.RequestLoad(name, true); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoadAsync(name, false); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Engine.RequestLoadAsync(name, true); }

        public static string loadedLevelName { get { return s_LoadedLevelName; } }

        public static void OpenURL(string url) { Engine.Print("[url] " + url); }

        public static void Quit()
        {
            Engine.Print("[quit]");
            Engine.DoQuit();
        }

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isMobilePlatform { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static string persistentDataPath { get { return Engine.DataDir; } }
        public static int targetFrameRate { get; set; } = -1;
    }
}
