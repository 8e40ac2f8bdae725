/*
 * Pulses the object's scale every frame as origScale * (sin(t) + offset) * scale. t advances by
 * speed per second, and SetTimeZero restarts the pulse.
 */
using UnityEngine;

public class JubangViewSelected : MonoBehaviour
{
	public float speed;
	public float offset;
	public float scale;

	private Vector3 origScale;
	
	private float t;
	
	private void Start()
	{
		origScale = transform.localScale;
	}
	
	private void Update()
	{
		t += Time.deltaTime * speed;
		// With offset 1 and scale 1, the size swings between zero and twice the original.
		var value = Mathf.Sin(t) + offset;

		transform.localScale = origScale * value * scale;
	}

	public void SetTimeZero()
	{
		t = 0;
	}
}
