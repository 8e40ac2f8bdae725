/*
 * Touch handler for the congratulations panel, registered at GUI priority. A press on hideCol only
 * hides the panel, while a press on getItCol hides it and calls NangJangJojulja's QuickOpen.
 */
using System.Collections.Generic;
using UnityEngine;

// if tray is full. congratsUI shows.
public class CongratsUI : MonoBehaviour {
    public Collider getItCol;
    public Collider hideCol;

    protected MTouch touch;

    public void Start()
    {
        Singleton<TouchSystem>.Instance.AddTouchDelegate(OnTouch, TouchWoosun.GUI);
    }

    public void OnTouch(List<MTouch> touches)
    {
        // The hide check runs on every call, independent of the tracked touch.
        MTouch HideCheck = TouchSystem.FilterTouch(MTouchState.Press, HideTouchFilter);

        if (HideCheck != null)
        {
            Singleton<GuiJojulja>.Instance.HideCongratsUI();
        }

        // A getItCol press is held in touch until it reaches Release, so one press triggers
        // QuickOpen only once.
        if (touch == null)
        { 
            touch = TouchSystem.FilterTouch(MTouchState.Press, GetItTouchFilter);
            
            if (touch != null)
            {
                Singleton<GuiJojulja>.Instance.HideCongratsUI();
                Singleton<NangJangJojulja>.Instance.QuickOpen();
            }
        }

        else if (touch.State == MTouchState.Release)
        {
            touch = null;
        }
    }

    // true if the touch should interact with the target
    protected bool GetItTouchFilter(MTouch touch)
    {
        RaycastHit hit;
        
        return getItCol.Raycast(touch.ToRay(Singleton<GUICamera>.Instance.getCam()), out hit, 1000f);
    }

    protected bool HideTouchFilter(MTouch touch)
    {
        RaycastHit hit;

        return hideCol.Raycast(touch.ToRay(Singleton<GUICamera>.Instance.getCam()), out hit, 1000f);
    }
}
