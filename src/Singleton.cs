using UnityEngine;

/// <summary>
/// Base of the scene's one-of-a-kind components. Instance is the live object of that type, or null
/// when none is loaded (it never creates one).
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            return instance;
        }
    }
}
