using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Follows one touch over a food: in a tool on a plane just above the tool's surface, within its
/// radius; in the dining room at the food's own depth. A held food joins the tray's pick-up group.
/// </summary>
public class EumsikKkulGi : MonoBehaviour
{
	private MTouch touch;
	private bool started;
	private Transform trans;
	private EumsikMulchae foodGo;
	private Vector2 firstTouchScreenPos;
	private bool touchMoved;
	private float DepthToCamera;
	public Vector3 curDragPos;
	public bool isToolFoodDraging = true;

	// Height above the tool's surface at which a dragged food is carried.
	private const float LiftHeight = 0.02f;

	public MTouch Touch
	{
		set { touch = value; }
	}

	private void Start()
	{
		// TakeTouch may run this before Unity does; the guard keeps it to once.
		if (started)
		{
			return;
		}
		started = true;
		trans = base.transform;
		curDragPos = trans.position;
		foodGo = base.GetComponent<EumsikMulchae>();
		// Gets every touch frame at FOOD priority so the release of the held touch is seen.
		Singleton<TouchSystem>.Instance.AddTouchDelegate(OnTouch, TouchWoosun.FOOD);
	}

	private void OnDestroy()
	{
		if (Singleton<TouchSystem>.Instance != null)
		{
			Singleton<TouchSystem>.Instance.RemoveTouchDelegate(OnTouch);
		}
	}

	public void OnTouch(List<MTouch> touches)
	{
		// Only a release of the held touch ends the drag.
		if (touch != null && touch.State == MTouchState.Release)
		{
			ReleaseTouch();
		}
	}

	public void OnTouchPress(MTouch touch, Collider collider)
	{
		if (this.touch != null)
		{
			return;
		}
		TakeTouch(touch);
		touch.Used = true;
	}

	/// <summary>
	/// Holds the food with the touch (null holds nothing). The food starts following only once the
	/// finger has moved, so a food created under a still or made-up touch stays where it was put.
	/// </summary>
	public void TakeTouch(MTouch touch)
	{
		if (touch == null)
		{
			return;
		}
		Start();
		this.touch = touch;
		touch.UserData = foodGo;
		firstTouchScreenPos = touch.Position;
		touchMoved = false;
		curDragPos = trans.position;

		Camera cam = Singleton<TouchSystem>.Instance.MainCamera;
		if (cam != null)
		{
			DepthToCamera = Vector3.Dot(trans.position - cam.transform.position, cam.transform.forward);
		}

		// The tray picks up foods of this group when the finger reaches it.
		if (Singleton<SunbanJojulja>.Instance != null && !Singleton<SunbanJojulja>.Instance.selFgoGrp.Contains(foodGo))
		{
			Singleton<SunbanJojulja>.Instance.selFgoGrp.Add(foodGo);
		}
	}

	public bool Dragging()
	{
		return touch != null;
	}

	private void Update()
	{
		if (touch == null)
		{
			return;
		}
		if (!touchMoved)
		{
			touchMoved = (touch.Position - firstTouchScreenPos).sqrMagnitude > 0.01f;
		}
		if (!isToolFoodDraging || !touchMoved)
		{
			return;
		}

		GiguJojulja tool = Singleton<GiguJojulja>.Instance;
		if (tool != null)
		{
			// On the plane just above the tool's surface, held within the tool's radius.
			float down = trans.position.y - foodGo.colBox.bounds.min.y;
			Vector3 target = touch.ScreenPositionAtCPosOnPlaneY(tool.tool.position + new Vector3(0f, down + LiftHeight, 0f));
			Vector2 xz = Maegae2.NewY(target) - Maegae2.NewY(tool.tool.position);
			if (tool.toolRadius > 0f && xz.magnitude > tool.toolRadius)
			{
				xz = xz.normalized * tool.toolRadius;
				target = new Vector3(tool.tool.position.x + xz.x, target.y, tool.tool.position.z + xz.y);
			}
			curDragPos = target;
		}
		else
		{
			// In the dining room the food keeps its depth and stays above the table.
			Vector3 target = touch.ScreenPositionAtDepthOnCameraPlane(DepthToCamera);
			if (Singleton<GroundMarker>.Instance != null)
			{
				float down = trans.position.y - foodGo.colBox.bounds.min.y;
				target.y = Mathf.Max(target.y, Singleton<GroundMarker>.Instance.transform.position.y + down);
			}
			curDragPos = target;
		}
	}

	public void ReleaseTouch(bool forget = false)
	{
		if (foodGo == null)
		{
			return;
		}
		if (touch != null && forget)
		{
			touch.UserData = null;
			touch.Used = false;
		}
		touch = null;

		// A food the tray is carrying stays in its group until the tray takes it.
		if (!foodGo.floating && Singleton<SunbanJojulja>.Instance != null)
		{
			Singleton<SunbanJojulja>.Instance.selFgoGrp.Remove(foodGo);
		}

		// Dropped from rest.
		foodGo.rigid.velocity = Vector3.zero;
		curDragPos = trans.position;
	}
}
