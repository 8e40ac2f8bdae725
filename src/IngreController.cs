using UnityEngine;

/// <summary>
/// Holds the ingredient area's collider.
/// </summary>
public class IngreController : Singleton<IngreController>
{
    public Collider IngreArea;
}
