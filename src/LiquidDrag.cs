/*
 * Moves one liquid food object under a finger. TouchSystem calls OnTouch on every touch update,
 * OnTouchPress claims a touch (a second one becomes the pinch touch), Update turns the held touch
 * into curDragPos, and OnTouch calls ReleaseTouch once that touch reaches the Release state.
 * LiquidFoodGameObject reads curDragPos and isDragging in its FixedUpdate: it follows curDragPos
 * while isDragging is false, which is set on press, and drifts toward the tool after release.
 * Holding a still finger off the tray for over a second calls StartFullDrag, which also hands the
 * touch to every table food and records the selection in SunbanJojulja.
 */
using Joritbut;
using System.Collections.Generic;
using UnityEngine;

public class LiquidDrag : MonoBehaviour
{
	private MTouch touch;
	private MTouch pinchTouch;
	private float timeSinceTouch;
	private Transform trans;
	private LiquidFoodGameObject foodGo;
	private Collider col;
	private int attachFrames;
	[HideInInspector]
	public bool ignoreAttaching;
	private EumsikJojulja EumsikJojulja;
	private float currentLiftOffset;
	private LiquidFoodInstance firstTouchFoodInstance;
	private Vector3 firstTouchPos;
	private bool waitingTouch;
	private bool ignoreLifting;
	private bool attachToCenter = true;
	public Vector3 curDragPos;
	private float touchToPinchBaseDistance;
	private float DepthToCamera;
	private float toolGroundDepth;
	public bool isDragging = false;
	public bool cutted;
	public bool isToolFoodDraging = true;

	private Vector3 longPressStackPos;
	private float longPressTime;
	private bool longPressing;

	private void Awake()
	{
	}

	private void Start()
	{
		trans = base.transform;
		curDragPos = trans.position;
		col = base.GetComponent<BoxCollider>();
		foodGo = base.GetComponent<LiquidFoodGameObject>();
		EumsikJojulja = Singleton<EumsikJojulja>.Instance;
		// Registered at FOOD priority; OnDestroy removes the delegate so no callback reaches a
		// destroyed component.
		Singleton<TouchSystem>.Instance.AddTouchDelegate(OnTouch, TouchWoosun.FOOD);
		DepthToCamera = (trans.position - Singleton<GameCamera>.Instance.transform.position).magnitude;
		// When GiguJojulja exists, its GroundDepth replaces the camera distance, so the touch is
		// projected at the ground depth instead of the object's starting depth.
		if (Singleton<GiguJojulja>.Instance != null)
		{
			float groundDepth = Singleton<GiguJojulja>.Instance.GroundDepth;
			DepthToCamera = groundDepth;
		}
	}

	private void OnDestroy()
	{
		if (Singleton<TouchSystem>.Instance != null)
			Singleton<TouchSystem>.Instance.RemoveTouchDelegate(OnTouch);
	}

	public void OnTouch(List<MTouch> touches)
	{
		// Only the held primary touch is checked; attach frames are reset before ReleaseTouch
		// clears the touch.
		if (touch != null && touch.State == MTouchState.Release)
		{
			if (foodGo.attaching && !ignoreAttaching)
			{
			}
			ignoreAttaching = false;
			StopAttaching();
			ReleaseTouch();
		}
	}

	public void OnTouchPress(MTouch touch, Collider collider)
	{
		if (foodGo == null)
		{
			return;
		}
		// The first press becomes the primary touch; marking it Used and setting UserData tags it
		// as claimed by this food.
		if (this.touch == null)
		{
			LiquidFoodInstance liquidFoodInstance = foodGo.FindFoodInstanceForCollider(collider);
			this.touch = touch;
			timeSinceTouch = 0f;
			touch.Used = true;
			touch.UserData = GetComponent<EumsikMulchae>();
			firstTouchPos = touch.ScreenPositionAtDepthOnPlane(0f);
			isDragging = false;
			this.curDragPos = trans.position;
		}
		else
		{
			// A second press becomes the pinch touch; any further press while both are held is
			// ignored.
			if (pinchTouch != null)
			{
				return;
			}
			Vector3 pinchTouchPos = touch.ScreenPositionAtDepthOnPlane(0f);
			pinchTouch = touch;
			pinchTouch.Used = true;
			touchToPinchBaseDistance = Vector2.Distance(pinchTouchPos, touch.ScreenPositionAtDepthOnPlane(Singleton<GiguJojulja>.Instance.GroundDepth));
		}
	}

	public bool Dragging()
	{
		return touch != null;
	}

	private void Update()
	{
		if (touch != null)
		{
			float previousTimeSinceTouch = timeSinceTouch;
			timeSinceTouch += Time.deltaTime;
			// The two comparisons fire once, on the frame timeSinceTouch crosses LiftingDelay,
			// e.g. with a delay of 0.5 when it goes from 0.49 to 0.51.
			if (previousTimeSinceTouch <= EumsikJojulja.LiftingDelay && timeSinceTouch >= EumsikJojulja.LiftingDelay)
			{
				Vector3 position = touch.ScreenPositionAtDepthOnPlane(0f);

				currentLiftOffset = 0f;
				firstTouchFoodInstance = foodGo.GetFoodInstanceByPosition(position);
			}
			if (isToolFoodDraging)
			{
				// The target is the touch projected on the camera plane at DepthToCamera, offset
				// by the instance's root AABB center.
				Vector3 target = touch.ScreenPositionAtDepthOnCameraPlane(DepthToCamera, Singleton<SunbanCamera>.Instance.getCam()) + foodGo.Instance.rootAABBCenter;
				if (Singleton<GiguJojulja>.Instance == null)
				{
					return;
				}
				Vector2 xz = Singleton<GiguJojulja>.Instance.tool.position.NewY();
				Vector2 xz2 = target.NewY();
				Vector2 fromTool = xz2 - xz;
				float toolRadius = Singleton<GiguJojulja>.Instance.toolRadius;
				float distance = fromTool.magnitude;
				// Keeps the target within half the tool radius horizontally: with toolRadius 0.4
				// the limit is 0.2, and a target 0.3 from the tool is pulled back 0.1 along the
				// same direction while its height is kept.
				float maxDistance = toolRadius * 0.5f;
				if (distance > maxDistance)
				{
					Vector2 pullBack = fromTool / distance * (distance - maxDistance);
					xz2 -= pullBack;
					target = new Vector3(xz2.x, target.y, xz2.y);
				}

				// Eases toward the target by fixedDeltaTime * 10 of the gap each frame, e.g. 0.2
				// of it at a 0.02 fixed step, so the food trails the finger.
				this.curDragPos = Vector3.Lerp(this.curDragPos, target, Time.fixedDeltaTime * 10f);	
			}

			// For a long press, the touch is projected onto the tool's horizontal plane and raised
			// 0.03. It must move less than 0.005 between frames and not be over the tray, and no
			// long press may already be running.
			Vector3 toolPlaneTouchPos = touch.ScreenPositionAtCPosOnPlaneY(Singleton<GiguJojulja>.Instance.tool.position) + new Vector3(0f, 0.03f, 0f);
			if ((longPressStackPos - toolPlaneTouchPos).magnitude < 0.005f && !longPressing && !Singleton<SunbanJojulja>.Instance.TrayCollider.Raycast(touch.ToRay(), out RaycastHit hitInfo, 1000f))
			{
				longPressTime += Time.deltaTime;
				if (longPressTime > 1f)
				{
					longPressing = true;
					StartFullDrag();
				}
			}
			else
			{
				longPressTime = 0f;
			}

			// Stored after the check so the next frame compares against this frame's position.
			longPressStackPos = toolPlaneTouchPos;
		}
	}

	private void OnPinch()
	{
		ignoreAttaching = true;
	}

	public void TakeTouch(MTouch touch, bool connectToCenter = true)
	{
		if (touch == null)
		{
			return;
		}
		this.touch = touch;
		timeSinceTouch = 0f;
		if (foodGo == null)
		{
			foodGo = GetComponent<LiquidFoodGameObject>();
		}
		if (foodGo == null)
		{
			return;
		}
		// The projected point loses its z when passed as a Vector2.
		firstTouchFoodInstance = foodGo.GetFoodInstanceByPosition(touch.ScreenPositionAtDepthOnPlane(0f));
		waitingTouch = true;
		attachToCenter = connectToCenter;
		touch.UserData = foodGo;
		// With connectToCenter the method stops here; otherwise the ground-depth touch point is
		// recorded and lifting is suppressed.
		if (connectToCenter)
		{
			return;
		}
		firstTouchPos = touch.ScreenPositionAtDepthOnPlane(Singleton<GiguJojulja>.Instance.GroundDepth);
		ignoreLifting = true;
	}

	public void ReleaseTouch(bool forget = false)
	{
		// Ending a tool drag plays the fill animation; in a scene with GiguJojulja the flag is
		// then cleared, so later releases skip it until StartFullDrag sets it again.
		if (isToolFoodDraging)
		{
			foodGo.playAnim();
		}
		if (Singleton<GiguJojulja>.Instance != null)
        {
			isToolFoodDraging = false;
		}
		if (foodGo == null)
		{
			return;
		}
		// With forget, the touch is unmarked so another handler can claim it; otherwise it stays
		// Used.
		if (touch != null && forget)
		{
			touch.UserData = null;
			touch.Used = false;
		}

		touch = null;
		pinchTouch = null;
		firstTouchFoodInstance = null;

		ignoreLifting = false;

		// Setting isDragging makes LiquidFoodGameObject.FixedUpdate stop following curDragPos and
		// ease toward the tool; floatPos is set to the current position so that easing starts from
		// here.
		isDragging = true;
		longPressing = false;

		foodGo.floatPos = this.trans.position;

		Singleton<SunbanJojulja>.Instance.selLiquid = null;

		// The layer depends only on whether GiguJojulja exists.
		if (Singleton<GiguJojulja>.Instance == null)
        {
			gameObject.layer = 11;
		}
        else
        {
			gameObject.layer = 13;
		}
	}

	public bool IsTouching()
	{
		return touch != null;
	}

	public bool HasAllTouches()
	{
		return touch != null && pinchTouch != null;
	}

	private void StopAttaching()
	{
		attachFrames = 0;
	}

	public void StartFullDrag()
    {
		// When the tray is closed, it is opened first and the tray and back buttons are switched.
		if (Singleton<SunbanJojulja>.Instance.IsClosed)
		{
			Singleton<SunbanJojulja>.Instance.Open();
			Singleton<GuiJojulja>.Instance.trayRootButton.GetComponent<TrayButton>().ChangeButton();
			Singleton<GuiJojulja>.Instance.backButton.GetComponent<BackButton>().ChangeButton();
		}

		isToolFoodDraging = true;
		// Because touch is already held, OnTouchPress takes its second-touch branch and stores the
		// same touch as pinchTouch unless one is already set.
		OnTouchPress(this.touch, this.col);
		// PickLiquid runs on foodGo: after 0.2 s it shrinks the liquid toward 0.2 and clears
		// isFilled.
		foodGo.StartCoroutine("PickLiquid");

		// Each table food's drag is handed the same touch with isToolFoodDraging cleared, and the
		// food is added to selFgoGrp only if it is not already there.
		foreach (EumsikGakChae eumsikGakChae in EumsikJojulja.tableFood)
        {
			eumsikGakChae.Object.drag.isToolFoodDraging = false;
			eumsikGakChae.Object.drag.OnTouchPress(this.touch, this.col);
			
			if (!Singleton<SunbanJojulja>.Instance.selFgoGrp.Contains(eumsikGakChae.Object))
            {
				Singleton<SunbanJojulja>.Instance.selFgoGrp.Add(eumsikGakChae.Object);
			}

		}

		Singleton<SunbanJojulja>.Instance.selLiquid = foodGo;
	}
}
