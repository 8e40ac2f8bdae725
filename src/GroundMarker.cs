using UnityEngine;

/// <summary>
/// Marks the ground height. Y is read once at Start, so later moves of the marker are not picked
/// up.
/// </summary>
public class GroundMarker : Singleton<GroundMarker>
{



    [HideInInspector]
    public float Y;
    void Start()
    {
        Y = transform.position.y;
    }

    /// <summary>
    /// Draws a 2000-unit red line at the marker's height in the editor.
    /// </summary>
    private void OnDrawGizmos()
    {
        Vector3 posLeft = transform.position;
        posLeft.x -= 1000;
        Vector3 posRight = transform.position;
        posRight.x += 1000;
        Gizmos.color = Color.red;
        Gizmos.DrawLine(posLeft, posRight);
    }

}
