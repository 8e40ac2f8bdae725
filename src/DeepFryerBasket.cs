using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The deep fryer's basket: a press on it lifts it out of the oil or lowers it in. It starts down,
/// under the food lying on the oil; food floats in the oil only while it is down
/// (TuigimgiController.FloatingPercentage, TuigimgiEumsik).
/// </summary>
public class DeepFryerBasket : Singleton<DeepFryerBasket>
{
	public bool StateUp = false;

	// How far above its scene height the basket sits when up.
	public float liftHeight = 0.3f;

	private MTouch touch;
	private Collider col;
	private float downY;

	void Start()
	{
		col = GetComponent<Collider>();
		downY = transform.localPosition.y;
		Singleton<TouchSystem>.Instance.AddTouchDelegate(OnTouch, TouchWoosun.TOOL);
	}

	void OnDestroy()
	{
		if (Singleton<TouchSystem>.Instance != null)
		{
			Singleton<TouchSystem>.Instance.RemoveTouchDelegate(OnTouch);
		}
	}

	void OnTouch(List<MTouch> touches)
	{
		// One press toggles; the next is taken after this one is released.
		if (touch == null)
		{
			touch = TouchSystem.FilterTouch(touches, MTouchState.Press, TouchFilter, false);
			if (touch != null)
			{
				touch.Used = true;
				StateUp = !StateUp;
			}
		}
		else if (touch.State == MTouchState.Release)
		{
			touch = null;
		}
	}

	bool TouchFilter(MTouch filterTouch)
	{
		RaycastHit hit;
		return col.Raycast(filterTouch.ToRay(), out hit, 1000f);
	}

	void Update()
	{
		Vector3 p = transform.localPosition;
		p.y = Mathf.Lerp(p.y, StateUp ? downY + liftHeight : downY, Time.deltaTime * 5f);
		transform.localPosition = p;
	}
}
