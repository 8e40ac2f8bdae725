/*
 * A gift box that opens the ads UI when tapped. Its touch handler takes the first press whose
 * game-camera ray hits the box's collider, shows the ads UI once for that press and ignores other
 * touches until the press is released. ReleaseGiftBox queues the "giftBoxDown" animation behind
 * any playing clip. DeleteGiftBox stops animation and returns the box to its local origin.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GiftBoxController : Singleton<GiftBoxController> {

    Vector3 originBoxPos;
    Collider Col;
    private MTouch touch;

    Transform trans;
    EumsikGakChae EumsikGakChae;
    Animation anim;
    void Awake()
    {
        originBoxPos = transform.localPosition;
    }

	void Start () {
        Col = GetComponent<Collider>();
        anim = GetComponent<Animation>();
        
        trans = transform;
        Singleton<TouchSystem>.Instance.AddTouchDelegate(OnTouch, TouchWoosun.TRAY_ITEMS);
	}

	public void OnTouch(List<MTouch> touches)
    {
        if (touch == null)
        {
            touch = TouchSystem.FilterTouch(touches, MTouchState.Press, TouchFilter, true);
            if (touch != null)
            {
                  Singleton<GuiJojulja>.Instance.ShowAdsUI();
                  Debug.Log("clicked!");
            }
        }

        else if (touch.State == MTouchState.Release) touch = null;
    }

    bool TouchFilter(MTouch filterTouch)
    {
        RaycastHit hit = new RaycastHit();

        return Col.Raycast(filterTouch.ToRay(Singleton<GameCamera>.Instance.getCam()), out hit, 1000f);
    }

    public void ReleaseGiftBox()
    {
        StartCoroutine(ReleaseGiftBoxCo());
    }    

    public void DeleteGiftBox()
    {
        anim.Stop();
        trans.localPosition = Vector3.zero;

    }


    IEnumerator ReleaseGiftBoxCo()
    {
        // CompleteOthers lets any current clip finish before the drop clip plays, blending over
        // 0.3 s.
        anim.CrossFadeQueued("giftBoxDown", 0.3f, QueueMode.CompleteOthers);
        yield return null;
    }
}
