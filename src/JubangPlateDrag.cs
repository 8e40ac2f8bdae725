using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lets a kitchen-table plate be dragged by one finger: the touch carries the plate as its
/// UserData for the tool buttons and the serving tray, and the plate eases back to OrgPos once
/// released.
/// </summary>
public class JubangPlateDrag : MonoBehaviour
{
    public bool isCup;
    public bool isInTray;
    // Locked while the plate's clip plays on a tool button.
    public bool isAnimIng;
    // Index of the tray spot this plate stands for.
    public int jplateIdx;
    // World position the plate rests at: its table place, or its tray slot.
    public Vector3 OrgPos;

    private MTouch touch;
    private Collider col;
    private JubangPlate plate;

    private void Start()
    {
        col = GetComponent<Collider>();
        plate = GetComponent<JubangPlate>();
        OrgPos = transform.position;
        Singleton<TouchSystem>.Instance.AddTouchDelegate(OnTouch, TouchWoosun.TRAY_ITEMS);
    }

    private void OnDestroy()
    {
        if (Singleton<TouchSystem>.Instance != null)
            Singleton<TouchSystem>.Instance.RemoveTouchDelegate(OnTouch);
    }

    public void OnTouch(List<MTouch> touches)
    {
        if (touch == null)
        {
            // Only in the kitchen, with no tool open, and not while served or animating.
            if (!enabled || isAnimIng || Singleton<GiguJojulja>.Instance != null
                || Singleton<SceneLoader>.Instance.currentScene != SceneLoader.SceneList.Jubang)
                return;
            touch = TouchSystem.FilterTouch(touches, MTouchState.Press, TouchFilter, true);
            if (touch != null)
            {
                touch.UserData = plate;
                touch.Used = true;
            }
        }
        else if (touch.State == MTouchState.Release)
        {
            // UserData is kept: the tool buttons and the tray read it on this same release.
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
        if (touch != null)
        {
            // Follows the finger on the plane of its resting place.
            transform.position = touch.ScreenPositionAtDepthOnPlane(OrgPos.z);
        }
        else
        {
            transform.position = Vector3.Lerp(transform.position, OrgPos, Time.deltaTime * 20f);
        }
    }
}
