using UnityEngine;

/// <summary>
/// Marks a vertical line at the transform's x plus offset.
/// </summary>
public class LeftWallMarker : Singleton<LeftWallMarker>
{
	public float offset;

	private void Start()
	{
	}

	private void OnDrawGizmos()
	{
		Vector3 vector = base.transform.position;
		// The gizmo spans 1000 units above and below to look like an unbounded wall.
		vector.y -= 1000f;
		vector.x += this.offset;
		Vector3 vector2 = base.transform.position;
		vector2.y += 1000f;
		vector2.x += this.offset;
		Gizmos.color = Color.red;
		Gizmos.DrawLine(vector, vector2);
	}

	[HideInInspector]
	public float X
	{
		get
		{
			// Read-only world x of the wall, offset included.
			return base.transform.position.x + this.offset;
		}
	}
}
