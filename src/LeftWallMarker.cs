/*
 * Exposes X, the x of a vertical line at this object's x plus offset, and draws that line in red
 * as an editor gizmo.
 */
using UnityEngine;

public class LeftWallMarker : Singleton<LeftWallMarker>
{
	public float offset;

	private void Start()
	{
	}

	private void OnDrawGizmos()
	{
		Vector3 posLow = base.transform.position;
		// The gizmo line spans 1000 units above and below the object.
		posLow.y -= 1000f;
		posLow.x += this.offset;
		Vector3 posHigh = base.transform.position;
		posHigh.y += 1000f;
		posHigh.x += this.offset;
		Gizmos.color = Color.red;
		Gizmos.DrawLine(posLow, posHigh);
	}

	[HideInInspector]
	public float X
	{
		get
		{
			return base.transform.position.x + this.offset;
		}
	}
}
