/*
 * Spawns decoration food when its collider is pressed. Parsley spawners create three items per
 * press and all others create one. OnTouch holds a single press at a time and frees it on release,
 * so a press spawns only once however long it is held. Update slides the collider of non-parsley
 * spawners 5 units along world x while the tray is open and back when it closes.
 */
using UnityEngine;

public class tongDecoEumsikSpawner : MonoBehaviour
{
    protected MTouch touch;
    public Collider col;
    public EumsikBoksa decoEumsik;
    public bool isParsley;
    private Vector3 originColPos;

    private void Start()
    {
        TouchSystem.Instance.AddTouchDelegate(OnTouch, TouchWoosun.FOOD);
        // The starting world position is the anchor for the slide in Update.
        originColPos = col.transform.position;
    }

    private void OnTouch(System.Collections.Generic.List<MTouch> touches)
    {
        
        if (touch == null)
        {

            // A new press is accepted only after the previous one has been released.
            touch = TouchSystem.FilterTouch(MTouchState.Press, TouchFilter, false);
            if (touch != null)
            {
                if (isParsley)
                {
                    spawnFood();
                    spawnFood();
                    spawnFood();
                }
                else
                {
                    spawnFood();
                }
            }
        }
        else
        {
            if (touch.State == MTouchState.Release)
                touch = null;
        }
    }

    public void OnDestroy()
    {
        // Skips removal when the touch system is already gone.
        if (TouchSystem.Instance == null)
            return;
        TouchSystem.Instance.RemoveTouchDelegate(OnTouch);
    }

    protected bool TouchFilter(MTouch touch)
    {
        RaycastHit hitInfo;
        return col.Raycast(touch.ToRay(Singleton<GameCamera>.Instance.getCam()), out hitInfo, 1000f);
    }

    private void spawnFood()
    {
        // Places the food where the touch meets the horizontal plane at the tool's position, and
        // passes the touch to CreateFood with it.
        Vector3 worldPoint = touch.ScreenPositionAtCPosOnPlaneY(Singleton<GiguJojulja>.Instance.tool.position);
        EumsikGakChae fgInstance = Singleton<EumsikJojulja>.Instance.CreateFoodInstance(decoEumsik);
        Singleton<EumsikJojulja>.Instance.CreateFood(fgInstance, touch, worldPoint, Quaternion.Euler(0.0f, 0.0f, 0.0f), false, false, 10);
    }

    public void Update() {
        bool isOpen = SunbanJojulja.Instance.IsClosed == false;
        if (isParsley)
        {
            return;
        }
        Vector3 pos = col.transform.position;
        // Eases toward the target by 10 × deltaTime of the gap each frame. The target is
        // originColPos.x + 5 while the tray is open and originColPos.x while it is closed.
        pos.x = Mathf.Lerp(pos.x, !isOpen ? originColPos.x : originColPos.x + 5, Time.deltaTime * 10);

        col.transform.position = pos;
    }
}
