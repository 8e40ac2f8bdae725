/*
 * Stops touches from reaching anything under a bar at the bottom of the screen. It registers on
 * the GUI touch layer. Any press that hits SmallCollider is marked Used and dropped at once.
 */
using System.Collections.Generic;
using UnityEngine;
public class NangjangBottomBar : MonoBehaviour
{
    public Collider SmallCollider;

    private MTouch touch;

    void Start()
    {
        Singleton<TouchSystem>.Instance.AddTouchDelegate(OnTouch, TouchWoosun.GUI);
    }

    public void OnTouch(List<MTouch> touches)
    {
        if (touch == null)
        {
            touch = TouchSystem.FilterTouch(MTouchState.Press, TouchFilter);
            if (touch != null)
            {
                // Marking the touch Used is what makes handlers such as NangjangDragable ignore
                // it. The field is cleared straight away, so every new press is checked.
                touch.Used = true;
                touch = null;
            }
        }
    }
    private bool TouchFilter(MTouch newTouch)
    {
        Ray ray = newTouch.ToRay();
        // Releases never count as hits on the bar.
        if (newTouch.State != MTouchState.Release)
        {
            RaycastHit hit;
            return SmallCollider.Raycast(ray, out hit, 1000f);
        }
        else
        {
            return false;
        }
    }
}
