// Stand-in for UnityEngine's Application (the real engine is not here): scene loading by name (from the
// builders the host registered), and OpenURL and Quit (printed as `[url] ADDRESS` / `[quit]`).
namespace UnityEngine
{
    public partial class Application
    {
        public static void LoadLevel(string name) { Engine.RequestLoad(name, false); }
        public static void LoadLevelAdditive(string name) { Engine.RequestLoad(name, true); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoadAsync(name); }

        public static void OpenURL(string url) { Engine.Print("[url] " + url); }

        public static void Quit()
        {
            Engine.Print("[quit]");
            Engine.DoQuit();
        }
    }
}
