// Stand-in for the UnityEngine.SceneManagement and UnityEngine.UI namespaces: the game names them in
// `using` lines but calls nothing in them, so each holds only an internal marker.
namespace UnityEngine.SceneManagement
{
    internal static class NamespaceMarker { }
}

namespace UnityEngine.UI
{
    internal static class NamespaceMarker { }
}
