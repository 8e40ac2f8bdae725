using UnityEngine;

/// <summary>
/// Passes when the screen is at least MinScreenHeight pixels high; ProxyTexture uses it to pick
/// the high or medium resolution texture.
/// </summary>
[CreateAssetMenu(fileName = "Data", menuName = "Inventory/DeviceLockFilter", order = 2)]
public class DeviceLockFilter : ScriptableObject
{
    public int MinScreenHeight;

    public bool Passed
    {
        get { return Screen.height >= MinScreenHeight; }
    }
}
