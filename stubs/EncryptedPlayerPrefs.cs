// Stand-in for the community EncryptedPlayerPrefs script (global static class); not a rebuilt
// encryption: a plain stand-in that keeps the ints in PlayerPrefs under the same keys.
using UnityEngine;

public static partial class EncryptedPlayerPrefs
{
    /// <summary>The secret keys of the real script (kept, unused by the stand-in).</summary>
    public static string[] keys;

    public static int GetInt(string key, int defaultValue = 0) => PlayerPrefs.GetInt(key, defaultValue);
    public static void SetInt(string key, int value) => PlayerPrefs.SetInt(key, value);
}
