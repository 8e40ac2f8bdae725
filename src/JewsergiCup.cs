using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The cup under the water dispenser or in the juicer. A press picks it up and it follows the
/// finger; over the open tray SunbanJojulja floats it, and a filled cup released there puts its
/// liquid on a plate. Let go, it eases back into its holder (its parent).
/// </summary>
public class JewsergiCup : MonoBehaviour
{
	// The liquid the cup carries to the tray; made from the water's colour when it is picked up,
	// unless the juicer already set it.
	[HideInInspector]
	public LiquidFoodInstance Instance;

	public CupWater cw;

	public bool isInJewSergi;

	private MTouch touch;
	private Transform trans;
	private Collider col;
	private float depthToCam;
	private bool floating;
	private int orgLayer;
	private Vector3 floatPosTarget;

	private void Start()
	{
		trans = transform;
		col = GetComponent<Collider>();
		orgLayer = gameObject.layer;
		depthToCam = (trans.position - Singleton<GameCamera>.Instance.transform.position).magnitude;
		Singleton<TouchSystem>.Instance.AddTouchDelegate(OnTouch, TouchWoosun.TRAY_ITEMS);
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
		if (touch == null)
		{
			// A press on the cup is claimed and marked used, with the cup as its UserData, which
			// is what SunbanJojulja looks for over the tray.
			touch = TouchSystem.FilterTouch(touches, MTouchState.Press, TouchFilter, true);
			if (touch != null)
			{
				touch.UserData = this;
				touch.Used = true;
			}
		}
		else if (touch.State == MTouchState.Release)
		{
			touch = null;
		}
	}

	private bool TouchFilter(MTouch filterTouch)
	{
		RaycastHit hit;
		return col.Raycast(filterTouch.ToRay(Singleton<GameCamera>.Instance.getCam()), out hit, 1000f);
	}

	private void Update()
	{
		if (floating)
		{
			trans.position = Vector3.Lerp(trans.position, floatPosTarget, Time.deltaTime * 10f);
		}
		else if (touch != null)
		{
			Vector3 target = touch.ScreenPositionAtDepthOnCameraPlane(depthToCam, Singleton<GameCamera>.Instance.getCam());
			trans.position = Vector3.Lerp(trans.position, target, Time.deltaTime * 10f);
		}
		else
		{
			trans.localPosition = Vector3.Lerp(trans.localPosition, Vector3.zero, Time.deltaTime * 20f);
		}
	}

	public void StartFloat(int layer)
	{
		gameObject.layer = layer;
		floating = true;
		floatPosTarget = trans.position;
		if (Instance == null)
		{
			Instance = new LiquidFoodInstance(cw.GetColor());
		}
	}

	public void FloatTo(Vector3 pos)
	{
		floatPosTarget = pos;
	}

	/// <summary>
	/// An emptied cup forgets its liquid, so the next filling makes a new one.
	/// </summary>
	public void StopFloat()
	{
		floating = false;
		gameObject.layer = orgLayer;
		if (!cw.IsFilled())
		{
			Instance = null;
		}
	}
}
