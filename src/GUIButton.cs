/*
 * Base touch button. It listens for GUI-layer touches and claims a press whose ray, cast through
 * the SunbanCamera, hits its own collider. It then holds that touch until it is released. If the
 * release is still over the collider, it calls OnRelease, which subclasses override.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUIButton : MonoBehaviour {

	protected MTouch touch;

	protected Collider col;
    
    protected bool LockTouch;

	public bool AllowDragOut;

	protected Vector3 orgTouchPos;
	
	// Use this for initialization
	void Start () {
		col = GetComponent<Collider>();
		Singleton<TouchSystem>.Instance.AddTouchDelegate(OnTouch,TouchWoosun.GUI);
	}

	void OnDestroy () {
		if (Singleton<TouchSystem>.Instance == null)
			return;
		Singleton<TouchSystem>.Instance.RemoveTouchDelegate(OnTouch);
	}
	
	public void OnTouch(List<MTouch> touches) {

        if (LockTouch)
            return;
		
		if( touch == null ){
			touch = TouchSystem.FilterTouch(MTouchState.Press, TouchFilter);
			if(touch != null) {
				touch.Used = true;
				orgTouchPos = touch.ScreenPositionAtDepthOnPlane(0f);
			}
		}
		else if( touch.State == MTouchState.Release ) {
			// A release away from the collider only clears the held touch without calling
			// OnRelease, so dragging off the button cancels the press.
			if( TouchFilter(touch) ){
                OnRelease();
			}
			touch = null;
		}
	}

	protected virtual void OnRelease(){
        
	}

	protected bool TouchFilter( MTouch touch ){
		RaycastHit hit;
		return col.Raycast(touch.ToRay(Singleton<SunbanCamera>.Instance.getCam()), out hit, 1000f );				
	}
}
