/*
 * Sikdang variant of the liquid drag: a single held touch moves curDragPos, which
 * LiquidFoodGameObjectSikdang follows in FixedUpdate. On release it clears the plate's liquid list
 * and puts the liquid back on the plate unless the release ray hits JuingongLip's inner collider.
 * It then removes the instance from EumsikJojulja and destroys the object. There is no clamping to
 * a tool and no long-press timing.
 */
using Joritbut;
using System.Collections.Generic;
using UnityEngine;

public class LiquidDragSikdang : MonoBehaviour
{
	private MTouch touch;
	private MTouch pinchTouch;
	private float timeSinceTouch;
	private Transform trans;
	private LiquidFoodGameObjectSikdang foodGo;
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

	private void Start()
	{
		trans = transform;
		curDragPos = trans.position;
		col = GetComponent<BoxCollider>();
		foodGo = GetComponent<LiquidFoodGameObjectSikdang>();
		EumsikJojulja = Singleton<EumsikJojulja>.Instance;
		Singleton<TouchSystem>.Instance.AddTouchDelegate(OnTouch, TouchWoosun.FOOD);
		// Update projects the touch at this starting distance from GameCamera.
		DepthToCamera = (trans.position - Singleton<GameCamera>.Instance.transform.position).magnitude;
	}

	private void OnDestroy()
	{
		if (Singleton<TouchSystem>.Instance != null)
			Singleton<TouchSystem>.Instance.RemoveTouchDelegate(OnTouch);
	}

	public void OnTouch(List<MTouch> touches)
	{
		if (touch != null && touch.State == MTouchState.Release)
        {
			ReleaseTouch();
		}
	}

	public void OnTouchPress(MTouch touch, Collider collider)
	{
		if (foodGo == null)
		{
			return;
		}
		// Only the first press is taken; presses while a touch is held do nothing.
		if (this.touch == null)
		{
			LiquidFoodInstance liquidFoodInstance = foodGo.FindFoodInstanceForCollider(collider);
			this.touch = touch;
			this.touch.UserData = foodGo;

			Debug.Log(this.touch.UserData);

			firstTouchPos = touch.ScreenPositionAtDepthOnPlane(0f);
			isDragging = false;
			this.curDragPos = trans.position;
		}
	}

	public bool Dragging()
	{
		return this.touch != null;
	}

	private void Update()
	{

		if (touch != null)
		{
			Vector3 target = touch.ScreenPositionAtDepthOnCameraPlane(DepthToCamera, Singleton<SunbanCamera>.Instance.getCam());	

			// Follows the finger with no clamping, easing by fixedDeltaTime * 10 of the gap each
			// frame, e.g. 0.2 of it at a 0.02 step.
			this.curDragPos = Vector3.Lerp(this.curDragPos, target, Time.fixedDeltaTime * 10f);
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
			foodGo = GetComponent<LiquidFoodGameObjectSikdang>();
		}
		if (foodGo == null)
		{
			return;
		}
		firstTouchFoodInstance = foodGo.GetFoodInstanceByPosition(touch.ScreenPositionAtDepthOnPlane(0f));
		waitingTouch = true;
		attachToCenter = connectToCenter;
		touch.UserData = foodGo;
		if (connectToCenter)
		{
			return;
		}
		// Without center attachment, the touch point is recorded at depth 0.2 and lifting is
		// suppressed.
		firstTouchPos = touch.ScreenPositionAtDepthOnPlane(0.2f);
		ignoreLifting = true;
	}

	public void ReleaseTouch(bool forget = false)
	{
		// Requires a held touch and a holder with a JubangPlate child. The plate list is cleared
		// first, so the liquid ends up on the plate only when the release ray misses JuingongLip's
		// inner collider.
		touch.UserData = foodGo;
		JubangPlate plate = foodGo.holder.GetComponentInChildren<JubangPlate>();
		plate.JpLiquidFoods.Clear();

		RaycastHit hitInfo;

		if (Singleton<JuingongLip>.Instance.InnerCollider.Raycast(touch.ToRay(), out hitInfo, 1000f))
		{
		}
        else
        {
			plate.AddLiquidFood(false, foodGo.Instance, 0);
		}

		Singleton<EumsikJojulja>.Instance.ClearLiquidInstance(foodGo.Instance);

		// Destroy takes effect at the end of the frame, so the following line still runs on this
		// component.
		Destroy(this.trans.gameObject);

		touch = null;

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
		isToolFoodDraging = true;

		// OnTouchPress ignores the call while a touch is held, so in that case only the flag
		// changes.
		OnTouchPress(touch, col);
	}
}
