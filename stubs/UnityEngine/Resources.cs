// Stand-in for UnityEngine's Resources (the real engine is not here): assets loaded by path from what
// the host registered with Engine.RegisterResource (blank art, prefabs).
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Resources
    {
        internal static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            if (path == null || !s_Assets.TryGetValue(path, out Object asset) || asset == null) return null;
            return asset as T;
        }

        // the asset stays registered: a later Load finds it again, as Unity reloads it from disk
        public static void UnloadAsset(Object assetToUnload) { }
    }
}
