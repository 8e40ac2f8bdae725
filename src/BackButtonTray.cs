/*
 * Back button and tray slider like BackButton, but its collider is set in the inspector and it has
 * no Android back hook or active-object check. It also keeps an isVisible flag through Show and
 * Hide. A press on col, if GiguJojulja's back-button limit allows it, plays the press animation
 * and sound and loads "JuBang". ChangeButton toggles whether trayP eases 0.8 units left or back to
 * its start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 도마에 붙는 버튼.
public class BackButtonTray : MonoBehaviour {
	
	protected MTouch touch;

	bool isVisible = false;
	new Animation animation = null;

	public Collider col = null;

	public Transform trayOn;
	public Transform trayOff;

	public Transform trayP;

	public Animation anim;

    Vector3 orgP;
    Vector3 downP;
    Vector3 targetP;

    float moveY = 0.2f;

    bool isTrayOn = true;

    void Start(){
		animation = GetComponentInChildren<Animation>();

        isVisible = false;

        // Starts with the tray off so trayP rests at its recorded original position.
        isTrayOn = false;

        orgP = trayP.localPosition;
		downP = orgP + new Vector3(-0.8f, 0, 0);
		
		targetP = orgP;

		Singleton<TouchSystem>.Instance.AddTouchDelegate(OnTouch, TouchWoosun.GUI);

        // Anchors the button: the screen point 12% across at the top edge is raycast onto a plane
        // 0.3 units in front of the GUI camera, and only x and z of the hit are used.
        Vector2 ScreenMovePoint = new Vector2(Screen.width * 0.12f, Screen.height);

        Vector3 normal = Singleton<GUICamera>.Instance.getCam().transform.forward;
        Vector3 Campos = Singleton<GUICamera>.Instance.getCam().transform.position;
        Plane MovingPlane = new Plane(normal, Campos + normal * 0.3f);   // 플레인의 방정식 구하기

        Ray RayScreenMove = Singleton<GUICamera>.Instance.getCam().ScreenPointToRay(ScreenMovePoint);
        float MoveDistance;
        MovingPlane.Raycast(RayScreenMove, out MoveDistance);

        transform.position = new Vector3(RayScreenMove.GetPoint(MoveDistance).x, transform.position.y, RayScreenMove.GetPoint(MoveDistance).z);
    }

    public void OnTouch(List<MTouch> touches)
    {
        if (touch == null)
        {
            touch = TouchSystem.FilterTouch(MTouchState.Press, TouchFilter);

            if (touch == null)
                return;

            // Sound effects stop on any press that lands on col, before the back-allowed check
            // decides whether to act.
            Singleton<SoriJojulja>.Instance.StopAllEffects();

            if (TouchFilter(touch))
            {
                if (Singleton<GiguJojulja>.Instance.isBackBtnLimit)
                {
                    // With isBackBtnLimit set, the press acts only while isBackAllowed is true;
                    // otherwise every hit acts.
                    if (Singleton<GiguJojulja>.Instance.isBackAllowed)
                    {
                        OnRelease();
                    }
                }

                else
                {
                    OnRelease();
                }
            }

            touch = null;
        }
    }

    public void OnRelease() 
	{
        if (Singleton<JuingongViewJojulja>.Instance != null)
        {
            StartCoroutine(ClickBtn());
            Singleton<SoriJojulja>.Instance.PlayEffect(Singleton<PicaSoriJungsim>.Instance.ToolBackButton, 1.0f, -1f);
        }
	}

    public void Update()
    {
        Vector3 p = trayP.localPosition;
        // Exponential easing: factor deltaTime*10 is about 0.17 at 60 fps, and that share of the
        // remaining distance closes each frame.
        p.x = Mathf.Lerp(p.x, isTrayOn ? downP.x : orgP.x, Time.deltaTime * 10.0f);
        trayP.localPosition = p;
    }

    public void ChangeButton()
    {
        if (isTrayOn)
        {
            trayOffF();
        }
        else
        {
            trayOnF();
        }
    }

    public void trayOnF()
    {
        isTrayOn = true;
    }

    public void trayOffF()
    {
        isTrayOn = false;
    }

    // true if the touch should interact with the target
    protected bool TouchFilter(MTouch touch)
	{
		RaycastHit hit;
		return col.Raycast(touch.ToRay(Singleton<GUICamera>.Instance.getCam()), out hit, 1000f);
	}
	
	public void Show()
	{
        // The flag is only stored; IsVisible reports it and nothing here changes renderers.
        // SunbanJojulja's IsClosed decides only whether the early return is taken.
        if (isVisible && Singleton<SunbanJojulja>.Instance.IsClosed)
        {
            return;
        }

        isVisible = true;
    }
	
	public void Hide()
	{
        if (!isVisible && !Singleton<SunbanJojulja>.Instance.IsClosed)
        {
            return;
        }

        isVisible = false;
    }
	
	public bool IsVisible()
	{
		return isVisible;
	}

    IEnumerator ClickBtn()
    {
        anim.Play("buttonAnimNormal");
        yield return new WaitForSeconds(anim.GetClip("buttonAnimNormal").length);

        // Loads only after the press clip has played its full length, then plays the idle clip.
        Singleton<GiguLoader>.Instance.Load("JuBang", -1);

        anim.Play("buttonAnimIdle");
        yield return new WaitForSeconds(anim.GetClip("buttonAnimIdle").length);
        yield return null;
    }
}
