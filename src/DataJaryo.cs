using UnityEngine;

/// <summary>
/// Saved play data: when the player last left the dining room.
/// </summary>
public class DataJaryo : Singleton<DataJaryo>
{
    public void SaveLastTime()
    {
        PlayerPrefs.SetString("LastTime", System.DateTime.Now.ToBinary().ToString());
        PlayerPrefs.Save();
    }
}
