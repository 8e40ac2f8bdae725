/*
 * Lets a cup on the Sikdang scene be grabbed by touch and eases it between the finger and its
 * resting spot. Start registers OnTouch with TouchSystem at TRAY_ITEMS priority. A press whose ray
 * hits the cup's collider is claimed and kept until its release. While it is held, Update pulls
 * the cup toward the touch point; otherwise the cup returns to just below its parent's origin
 * unless isFinished is set. Scale always eases toward targetAttachScale. StartFullDrag and
 * StartVerticalDrag let other code hand a touch to the cup and set the drag state.
 */
using System.Collections.Generic;
using UnityEngine;

public class JubangTableCup : MonoBehaviour
{
	public enum DragState
	{
		LIMITED,
		FULL
	}

	private bool started = false;

	private MeshFilter mf;

	private Transform trans;

	private NangjangDragable drag;
	
	protected Collider Col;

	public Collider JewsergiCupHolder;

	public Collider JungsugiCupHolder;

	[HideInInspector]
	public LiquidFoodInstance Instance;
	
	[HideInInspector]
	public SunbanJijum Spot;
	
	private MTouch touch;

	private float scale;

	private bool absorbing = false;

	private float firstTouchTime;

	private Vector2 firstTouchPos;
	private Vector2 firstTouchPosOffset;

	private float currentLerpTime;

	private Vector3 absorbStartPosition;

	private float fgoScaling;

	[HideInInspector]
	public SunbanEumsik.DragState dragState;
	
	private float depthToCam;

	public bool isJubangFood;

	public bool enableDrag = true;

	public JubangTableCupWater cw;

	private Vector3 floatPos;
	private Vector3 floatPosTarget;
	private Vector3 floatOffset;
	private float attachScale = 1;
	public float targetAttachScale = 1;
	public bool isFinished;

	
	private void Start()
	{
		attachScale = 1;
		targetAttachScale = 1;
		// The attach scale above is reset on every call, but the collider lookup and touch
		// registration below happen only once.
		if (this.started)
		{
			return;
		}
		this.Col = base.GetComponent<Collider>();
		this.enableDrag = true;
		this.started = true;

		Singleton<TouchSystem>.Instance.AddTouchDelegate(new TouchSystem.OnTouchDelegate(this.OnTouch),
			TouchWoosun.TRAY_ITEMS);

		this.trans = base.transform;
		this.scale = 1f;
		
		// The distance to the camera is taken once from the starting position.
		depthToCam =
			(this.trans.position -
			Singleton<GameCamera>.Instance.transform.position).magnitude;
	}

	public void OnTouch(List<MTouch> touches)
	{
		if (Singleton<SceneLoader>.Instance.currentScene != SceneLoader.SceneList.Sikdang)
		{
			return;
		}
		
		if (this.touch == null)
		{
			// Only a pressing touch whose ray hits this cup is taken; it is marked used, with this
			// cup as its owner.
			this.touch = TouchSystem.FilterTouch(touches, MTouchState.Press, new TouchSystem.TouchCondition(this.TouchFilter), true);
			if (this.touch != null)
			{
				this.touch.UserData = this;
				this.touch.Used = true;
			}
		}
		else if (this.touch.State == MTouchState.Release)
		{
			// Clearing the touch on release sends Update back to the resting branch.
			this.OnTouchRelease();
			this.touch = null;
		}
	}

	private void OnDestroy()
	{
		if (Singleton<TouchSystem>.Instance != null)
		{
			// A new delegate on the same method and instance compares equal to the one that was
			// added, so the registration is removed.
			Singleton<TouchSystem>.Instance.RemoveTouchDelegate(new TouchSystem.OnTouchDelegate(this.OnTouch));
		}
	}

	private void OnTouchRelease()
	{
	}

	private bool TouchFilter(MTouch filterTouch)
	{
		RaycastHit raycastHit;
		// Touches whose ray hits the collider more than 1000 units away are ignored.
		return this.Col.Raycast(filterTouch.ToRay(Singleton<GameCamera>.Instance.getCam()), out raycastHit, 1000f);
	}

	private void Update()
	{
		if (Singleton<SceneLoader>.Instance.currentScene != SceneLoader.SceneList.Sikdang)
		{
			return;
		}
		
		if (touch != null)
		{
			Vector3 orig = this.trans.transform.position;
			Vector3 tgtVec = this.touch.ScreenPositionAtDepthOnCameraPlane(1.05f,
				Singleton<GameCamera>.Instance.getCam());
			// The target is the touch at depth 1.05, offset 0.08 down; a factor of deltaTime*10
			// closes about a sixth of the gap per frame at 60 fps.
			this.trans.position = Vector3.Lerp(orig, tgtVec + new Vector3(0, -0.08f, 0), Time.deltaTime*10);
		}
		else
		{
			if (!isFinished)
			{
				Vector3 orig = this.trans.transform.localPosition;
				// The resting point is 0.01 below the parent's origin, and it is approached twice
				// as fast as the touch point.
				Vector3 tgtVec = Vector3.zero + new Vector3(0, -0.01f, 0);
				Vector3 final = Vector3.Lerp(orig, tgtVec, Time.deltaTime*20);
				this.trans.transform.localPosition = final;
			}
		}
		    
		Vector3 scaleTgt = new Vector3(targetAttachScale, targetAttachScale, targetAttachScale);
		trans.localScale = Vector3.Lerp(trans.localScale, scaleTgt, Time.deltaTime*10);
	}

	private void SetUpDragging(MTouch touch)
	{
		this.touch = touch;
		// The start point is projected at the tray shelf's z minus 2 with the tray camera; the
		// offset is the gap between the depth-0 projection and that point.
		firstTouchPos = touch.ScreenPositionAtDepthOnPlane(Singleton<SunbanJojulja>.Instance.TrayShelf.position.z - 2.0f,
			Singleton<SunbanCamera>.Instance.Cam);
		firstTouchPosOffset = (Vector2)touch.ScreenPositionAtDepthOnPlane(0) - firstTouchPos;
		touch.Used = true;
		touch.UserData = this;
	}

	internal void StartFullDrag(MTouch touch)
	{
		SetUpDragging(touch);
		// A full drag takes the touch away from the tray's scrolling.
		Singleton<SunbanJojulja>.Instance.LoseScrollTouch();
		this.dragState = SunbanEumsik.DragState.FULL;
	}

	internal void StartVerticalDrag(MTouch touch)
	{
		SetUpDragging(touch);
		firstTouchTime = Time.time;
		dragState = SunbanEumsik.DragState.LIMITED;
	}

	internal void SwitchPlate(SunbanJijum SunbanJijum)
	{
		Spot = SunbanJijum;
	}

	internal bool isTouching()
	{
		return touch != null;
	}
}
