using UnityEngine;

/// <summary>
/// The heroine's mouth: the point the straw reaches for, and the collider a food must be dropped
/// on to be eaten.
/// </summary>
public class JuingongLip : Singleton<JuingongLip>
{
	public Transform mouth;

	public Collider InnerCollider;
}
