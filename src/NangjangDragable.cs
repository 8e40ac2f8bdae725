/*
 * Lets a food on a fridge shelf be picked up by touch, then either dropped onto the table or fed
 * to the character. A press on the collider claims the touch and starts a 0.2 s long-press timer.
 * Holding that long, or moving more than 1 unit sideways, switches to full drag. While still
 * limited, a mostly vertical move hands the touch to NangJangJojulja instead. On release, the food
 * may become table food or be eaten, and both destroy it. Otherwise Update eases it back to its
 * slot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NangjangDragable : MonoBehaviour
{
    private Collider col;

    [HideInInspector]
    public MTouch touch;
    private Vector3 prevPos;
    [HideInInspector]
    public Vector3 OrgPos;
    private Transform trans;

    private float tapTime;

    private NangJangJojulja NangJangJojulja;

    private int normalRenderQueue = 0;
    private Transform originalParentTransform;

    private Vector3 orgTouchPos;

    /// <summary>
    /// LIMITED means the touch is held but the food has not left its slot. FULL means it follows
    /// the finger.
    /// </summary>
    private DragState dragState = DragState.LIMITED;
    private bool longPressing = false;
    private float prevDistanceToOrigin = 0f;
    private float DepthToCamera;

    void Start()
    {

        col = GetComponent<Collider>();
        trans = transform;

        Singleton<TouchSystem>.Instance.AddTouchDelegate(OnTouch, TouchWoosun.SHELVES_FOOD);

        NangJangJojulja = Singleton<NangJangJojulja>.Instance;
        // Base camera depth for the dragged food; Update adds a small offset on top of it.
        DepthToCamera = 1f;
        originalParentTransform = trans.parent;
    }
    void OnDestroy()
    {
        if (Singleton<TouchSystem>.Instance != null)
        {
            touch = null;
            Singleton<TouchSystem>.Instance.RemoveTouchDelegate(OnTouch);
        }
    }
    void OnTouch(List<MTouch> touches)
    {
        if (touch == null)
        {
            // Presses are ignored while the fridge is animating.
            if (NangJangJojulja.Animating())
            {
                return;
            }
            if (col == null)
            {
                return;
            }
            touch = TouchSystem.FilterTouch(touches, MTouchState.Press, TouchFilter);
            if (touch == null || longPressing)
            {
                return;
            }
            // A touch already claimed by another handler, such as the bottom bar, is let go.
            if (touch.Used)
            {
                touch = null;
                return;
            }
            // While the spawner shows an ads button, a tap on the food is passed to that button
            // and the food is not picked up.
            if(trans.parent.GetComponent<NangjangEumsikSpawner>().playBtn != null){
              trans.parent.GetComponent<NangjangEumsikSpawner>().playBtn.GetComponent<PlayAdsButton>().OnRelease(trans.parent.GetComponent<NangjangEumsikSpawner>());
              touch = null;
              return;
            }
            touch.Used = true;
            touch.UserData = GetComponent<NangjangEumsik>();
            tapTime = Time.time;
            // Remembers where the press began on the plane; the long-press and limited-drag checks
            // measure from it.
            orgTouchPos = prevPos = touch.ScreenPositionAtDepthOnPlane(0f);
            dragState = DragState.LIMITED;
            // Started by name so that StopLongPress can stop it with StopCoroutine("LongPress").
            StartCoroutine("LongPress");
        }
        else if (touch.State == MTouchState.Release)
        {
            // Nothing is spawned or eaten once the table holds 10 foods. In that case, and when
            // the food is released inside the fridge or is refused by JuingongJojulja, it just
            // returns to its slot.
            if (Singleton<EumsikJojulja>.Instance.tableFood.Count < 10)
            {
                if (TouchOutsideEatBoundFilter(touch) && (TouchOutsideFridgeFilter(touch)))
                {
                    // The throw velocity has a random direction with x in 0.2–1 and y in 0.5–1,
                    // normalized and scaled to length 10.
                    GetComponent<NangjangEumsik>().SpawnFood(null, new Vector2(Random.Range(0.2f, 1f), Random.Range(0.5f, 1f)).normalized * 10);
                    GetComponent<NangjangEumsik>().spawner.DeleteCurrentFood();
                    Destroy(gameObject);
                }
                else if (!TouchOutsideEatBoundFilter(touch) && !Singleton<JuingongJojulja>.Instance.WillIgnoreFood(GetComponent<NangjangEumsik>().GetFoodInstance()))
                {
                    GetComponent<NangjangEumsik>().spawner.DeleteCurrentFood();
                    Destroy(gameObject);
                }
            }
            Release();
        } else if (touch.State == MTouchState.Hold && longPressing)
        {
            Vector3 curTouchPos = touch.ScreenPositionAtDepthOnPlane(0f);
            // A vertical move over 0.5 cancels the long press, so the drag can stay limited and be
            // handed off.
            if(Mathf.Abs(curTouchPos.y - orgTouchPos.y) > 0.5f){
              StopLongPress();
            }
            // A sideways move over 1 unit starts full drag at once, without waiting for the timer.
            if(Mathf.Abs(curTouchPos.x - orgTouchPos.x) > 1f){
              if(touch != null){
                SetFullDrag();
                StopLongPress();
              }
            }
        }
    }
    private bool TouchInsideIngreFilter(MTouch touch)
    {
        Ray ray = touch.ToRay();
        RaycastHit hit;
        return Singleton<IngreController>.Instance.IngreArea.Raycast(ray, out hit, 1000f);
    }
    private bool TouchOutsideEatBoundFilter(MTouch touch)
    {
        Ray ray = touch.ToRay();
        RaycastHit hit;
        return !Singleton<JuingongLip>.Instance.InnerCollider.Raycast(ray, out hit, 1000f);
    }
    private bool TouchOutsideFridgeFilter(MTouch touch)
    {
        Ray ray = touch.ToRay();
        RaycastHit hit;
        return !Singleton<NangJangJojulja>.Instance.FridgeArea.Raycast(ray, out hit, 1000f);
    }
    void Update()
    {
        if (touch != null)
        {
            Vector3 cur = trans.transform.position;
            float addedZ = -0.2f;

            // The food sits 0.2 closer to the camera while over the fridge and 0.05 farther once
            // outside. With a blueprint offset of 0, the depths are 0.8 and 1.05.
            if (TouchOutsideFridgeFilter(touch))
            {
                addedZ = 0.05f;
            }

            Vector3 pos = touch.ScreenPositionAtDepthOnCameraPlane(
              DepthToCamera + addedZ +
              GetComponent<NangjangEumsik>().GetFoodInstance().OriginBlueprint.FridgeFoodDragOffset
            );

            // Keeps the food from being dragged below a height of 0.28.
            if (pos.y < 0.28f){
                pos.y = 0.28f;
            }

            if (dragState == DragState.LIMITED)
            {
                Vector3 dragDelta = orgTouchPos - pos;

                // True when the vertical move is more than twice the horizontal one. For example,
                // dx 0.1 and dy 0.3 give 20 < 30, so the touch is handed to NangJangJojulja.
                if (Mathf.Abs(dragDelta.x * 200f) < Mathf.Abs(dragDelta.y * 100f))
                {
                    Singleton<NangJangJojulja>.Instance.TakeDrag(touch);
                    return;
                }
            }
            // In limited state the food stays where it is; only FULL moves it.
            if (dragState != DragState.FULL)
            {
                return;
            }
            Vector3 drag = Vector3.Lerp(cur, pos, Time.deltaTime * 30f);
            // In ads mode the lowest allowed height rises to 0.32.
            if(LocalDataController.Instance.GetAdsMode() == (int)AdsMode.ON){
                if(drag.y < 0.32f){
                    drag.y = 0.32f;
                }
            }
            trans.transform.position = drag;
        } else {
            // With no touch, the food eases back to its parent spawner's origin at 20 × deltaTime
            // per frame.
            Vector3 pos = Vector3.Lerp(trans.transform.localPosition, Vector3.zero, Time.deltaTime * 20f);
            trans.transform.localPosition = pos;
        }
    }

    private void SetUpDragging(MTouch touch)
    {
    }
    private void SetFullDrag()
    {
        SetUpDragging(touch);
        dragState = DragState.FULL;
    }
    public void Release()
    {
        if (touch == null)
        {
            return;
        }
        // Stopping the timer here keeps a finished touch from switching to full drag later.
        StopLongPress();
        Singleton<NangJangJojulja>.Instance.fridgeSelected = false;
        touch = null;
    }

    private void StopLongPress(){
        StopCoroutine("LongPress");
        longPressing = false;
    }

    private bool TouchFilter(MTouch touch)
    {
        Ray ray = touch.ToRay();
        RaycastHit hit;
        return col.Raycast(ray, out hit, 1000f);
    }
    /// <summary>
    /// NangjangEumsik.Render uses this to draw the food in the top render queue while it is being
    /// dragged.
    /// </summary>
    internal bool IsDragging()
    {
        if (touch != null)
        {
            return dragState == DragState.FULL;
        }
        return false;
    }
    IEnumerator LongPress(){
      longPressing = true;
      yield return new WaitForSeconds(0.2f);
      // The press is promoted to a full drag only if the same touch is still held after 0.2 s.
      if(touch != null && touch.State == MTouchState.Hold){
        Singleton<NangJangJojulja>.Instance.fridgeSelected = true;
        dragState = DragState.FULL;
      }
      yield return null;
    }
    enum DragState
    {
        LIMITED,
        FULL
    }
}
