/*
 * A GUI done button. Start registers OnTouch with TouchSystem, takes the child collider, and
 * places the button at the same top-left spot as the other GUI buttons. A press whose ray hits the
 * collider marks the dish finished, loads Sikdang through SceneLoader and deactivates the button.
 * It plays no animation or sound and makes no plate checks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class plateDoneButton : MonoBehaviour
{

    protected MTouch touch;
    Collider col;
    public void Start()
    {
        // register for touch 
        Singleton<TouchSystem>.Instance.AddTouchDelegate(OnTouch, TouchWoosun.GUI);
        
        col = GetComponentInChildren<Collider>();
        Vector2 screenPoint = new Vector2(Screen.width * 0.12f, Screen.height);
        Vector3 camForward = Singleton<GUICamera>.Instance.getCam().transform.forward;
        Vector3 camPos = Singleton<GUICamera>.Instance.getCam().transform.position;
        Plane fakeHitPlane = new Plane(camForward, camPos + camForward * 0.3f);
        Ray r = Singleton<GUICamera>.Instance.getCam().ScreenPointToRay(screenPoint);
        float hitDist;
        fakeHitPlane.Raycast(r, out hitDist);
        transform.position = new Vector3(r.GetPoint(hitDist).x, transform.position.y, r.GetPoint(hitDist).z);
    }

    // touched 
    public void OnTouch(List<MTouch> touches)
    {

        
        // Only one touch is tracked, and it is cleared in the same call, so a press fires at most
        // once.
        if (touch == null)
        {
            touch = TouchSystem.FilterTouch(MTouchState.Press, TouchFilter, false);
            if (touch != null)
            {
                if (TouchFilter(touch))
                {
                    OnRelease();
                }
                touch = null;
            }
        }
    }
    public void OnRelease()
    {
        // Nothing happens without a JuingongViewJojulja. setDishFinished runs before LoadScene,
        // which only starts the fade, so the actual Sikdang switch happens later, when
        // FadedToWhite fires.
        if (Singleton<JuingongViewJojulja>.Instance != null)
        {
            Debug.Log("DecoButton_OnRelease");
            Singleton<JuingongViewJojulja>.Instance.setDishFinished();
            Singleton<SceneLoader>.Instance.LoadScene(SceneLoader.SceneList.Sikdang);
            transform.gameObject.SetActive(false);
        }
    }

    protected bool TouchFilter(MTouch touch)
    {
        RaycastHit hit;
        // Casts the touch ray from the GUI camera against this collider only, up to 1000 units.
        return col.Raycast(touch.ToRay(Singleton<GUICamera>.Instance.getCam()), out hit, 1000f);
    }
}
