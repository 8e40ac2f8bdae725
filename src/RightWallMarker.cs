/*
 * A singleton marker whose X is its transform's x plus offset. In the editor it draws a red
 * vertical line at that x, running 1000 units above and below the marker.
 */
using UnityEngine;

public class RightWallMarker : Singleton<RightWallMarker> {
    public float offset = 0f;

    // Property
    [HideInInspector]
    public float X {
        get { return this.transform.position.x + this.offset; }
    }
    private void OnDrawGizmos() {
        Vector3 posLow = this.transform.position;
        posLow.y = posLow.y - 1000f;
        posLow.x = posLow.x + this.offset;

        Vector3 posHigh = this.transform.position;
        posHigh.y = posHigh.y + 1000f;
        posHigh.x = posHigh.x + this.offset;

        // Draw a line
        Gizmos.color = Color.red;
        Gizmos.DrawLine(posLow, posHigh);
    }
}
