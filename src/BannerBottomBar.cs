/*
 * Invisible strip that swallows touches over the bottom banner area. Start moves it vertically to
 * 15% up from the screen bottom, on a plane 0.3 units in front of the GUI camera. Each press
 * hitting SmallCollider is marked Used, so handlers that skip used touches, such as the cutting
 * handler, ignore it.
 */
using UnityEngine;
using System.Collections.Generic;

public class BannerBottomBar : MonoBehaviour
{
    MTouch touch;
    public Collider SmallCollider;

    void Start()
    {
        Vector2 ScreenMovePoint = new Vector2(Screen.width, Screen.height * 0.15f);

        Vector3 normal = Singleton<GUICamera>.Instance.getCam().transform.forward;
        Vector3 Campos = Singleton<GUICamera>.Instance.getCam().transform.position;
        Plane MovingPlane = new Plane(normal, Campos + normal * 0.3f);   // 플레인의 방정식 구하기

        Ray RayScreenMove = Singleton<GUICamera>.Instance.getCam().ScreenPointToRay(ScreenMovePoint);
        float MoveDistance;
        MovingPlane.Raycast(RayScreenMove, out MoveDistance);

        // Only y changes; x and z keep their scene placement.
        transform.position = new Vector3(transform.position.x, RayScreenMove.GetPoint(MoveDistance).y, transform.position.z);
        Singleton<TouchSystem>.Instance.AddTouchDelegate(OnTouch, TouchWoosun.GUI);
    }

    public void OnTouch(List<MTouch> touches)
    {
        if (touch == null)
        {
            touch = TouchSystem.FilterTouch(MTouchState.Press, TouchFilter);

            if (touch != null)
            {
                // touch is cleared at once, so every press is checked on its own.
                touch.Used = true;
                touch = null;
            }
        }
    }

    public void OnRelease()
    {

    }

    // true if the touch should interact with the target
    protected bool TouchFilter(MTouch touch)
    {
        RaycastHit hit;
        return SmallCollider.Raycast(touch.ToRay(Singleton<GUICamera>.Instance.getCam()), out hit, 1000f);
    }

}
