// Stand-in for UnityEngine's KeyCode (the real engine is not here): the one key the game reads and the
// host can press (Escape is the Android back key).
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27
    }
}
