/*
 * Handles presses on the watch-ad panel. A press on the hide collider removes the gift box and
 * hides the panel, and a press on the get-it collider starts the rewarded gift-box ad.
 */
using System.Collections.Generic;
using UnityEngine;

public class WatchAdUIJojulja : MonoBehaviour
{
	public Collider getItCol;

	public Collider hideCol;

	protected MTouch touch;

	public void Start()
	{
		Singleton<TouchSystem>.Instance.AddTouchDelegate(OnTouch, TouchWoosun.GUI);
	}

	public void OnTouch(List<MTouch> touches)
	{
		MTouch mTouch = TouchSystem.FilterTouch(MTouchState.Press, HideTouchFilter, false);
		if (mTouch != null)
		{
			Singleton<GiftBoxController>.Instance.DeleteGiftBox();
			Singleton<GuiJojulja>.Instance.HideAdsUI();
		}
		// The touch field latches the get-it press until release, so one held press starts only
		// one ad.
		if (touch == null)
		{
			touch = TouchSystem.FilterTouch(MTouchState.Press, GetItTouchFilter, false);
			if (touch != null)
			{
				Singleton<UnityAdsJojulja>.Instance.ShowRewardAdGiftBox();
			}
		}
		else if (touch.State == MTouchState.Release)
		{
			touch = null;
		}
	}

	protected bool GetItTouchFilter(MTouch touch)
	{
		RaycastHit hitInfo;
		// Casts the touch ray from the GUI camera against this collider, up to 1000 units.
		return getItCol.Raycast(touch.ToRay(Singleton<GUICamera>.Instance.getCam()), out hitInfo, 1000f);
	}

	protected bool HideTouchFilter(MTouch touch)
	{
		RaycastHit hitInfo;
		return hideCol.Raycast(touch.ToRay(Singleton<GUICamera>.Instance.getCam()), out hitInfo, 1000f);
	}
}
