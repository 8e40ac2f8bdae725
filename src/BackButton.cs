/*
 * Screen-corner back button: a press that hits its child collider, or an Android back event, plays
 * the press animation and sound and then loads "JuBang" through GiguLoader. It also slides the
 * trayP transform along local x, easing 0.8 units left while the tray flag is on and back to its
 * start when off; ChangeButton toggles the flag. Start anchors the button near the top-left of the
 * screen in front of the GUI camera.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 도마에 붙는 버튼.

public class BackButton : MonoBehaviour {

	protected MTouch touch;
	Renderer sprite;
	bool isVisible = false;
	new Animation animation = null;
	Collider col = null;

	public delegate void BackButtonHandler();
	public event BackButtonHandler OnToolLoaded;

	GiguJojulja curTool = null;
	bool isInJubang = false;

	public Animation anim;
	float moveY = 0.2f;

	public Transform trayP;

	Vector3 orgP;
	Vector3 downP;
	Vector3 targetP;

	bool isTrayOn = true;

	public void Start(){
		// The tray starts off here, overriding the true initializer, so trayP rests at its
		// original position.
		isTrayOn = false;
		orgP = trayP.localPosition;
		downP = orgP + new Vector3(-0.8f, 0, 0);

		targetP = orgP;

		animation = GetComponentInChildren<Animation>();

		isVisible = false;

		col = GetComponentInChildren<Collider>();
		
		Singleton<TouchSystem>.Instance.AddTouchDelegate(OnTouch, TouchWoosun.GUI);

        Singleton<PicaJojulja>.Instance.OnAndroidBackPressed += OnRelease;

        // The point 12% across the screen at its top edge is cast onto a plane facing the camera
        // 0.3 units ahead of it. Only x and z are taken from the hit, so the button keeps its own
        // height.
        Vector2 ScreenMovePoint = new Vector2(Screen.width * 0.12f, Screen.height);

        Vector3 normal = Singleton<GUICamera>.Instance.getCam().transform.forward;
        Vector3 Campos = Singleton<GUICamera>.Instance.getCam().transform.position;
        Plane MovingPlane = new Plane(normal, Campos + normal * 0.3f);   // 플레인의 방정식 구하기

        Ray RayScreenMove = Singleton<GUICamera>.Instance.getCam().ScreenPointToRay(ScreenMovePoint);
        float MoveDistance;
        MovingPlane.Raycast(RayScreenMove, out MoveDistance);

        transform.position = new Vector3(RayScreenMove.GetPoint(MoveDistance).x, transform.position.y, RayScreenMove.GetPoint(MoveDistance).z);
    }

    private void OnDestroy()
    {
        // Unsubscribes so the back event stops reaching a destroyed button; the null test covers
        // the singleton being gone first.
        if (Singleton<PicaJojulja>.Instance != null)
        {
            Singleton<PicaJojulja>.Instance.OnAndroidBackPressed -= OnRelease;
        }
    }

    public void OnTouch(List<MTouch> touches)
	{
        if (touch == null)
        {
			touch = TouchSystem.FilterTouch(MTouchState.Press, TouchFilter);

            if (touch == null)
				return;

            // Any press on the button silences all playing effects, even when isBackBtnLimit then
            // blocks the action because isBackAllowed is false.
            Singleton<SoriJojulja>.Instance.StopAllEffects();

			if (TouchFilter(touch)) 
			{
				if (Singleton<GiguJojulja>.Instance.isBackBtnLimit)
				{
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
        // Guards the back-event path, since a coroutine cannot be started on an inactive
        // GameObject.
        if (gameObject.activeSelf == false)
        {
            return;
        }

        if (Singleton<JuingongViewJojulja>.Instance != null)
        {
            StartCoroutine(ClickBtn());
            Singleton<SoriJojulja>.Instance.PlayEffect(Singleton<PicaSoriJungsim>.Instance.ToolBackButton, 1.0f, -1f);
        }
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

    public void Update()
    {
        Vector3 p = trayP.localPosition;
        // Lerp with factor deltaTime*10 eases exponentially: at 60 fps about a sixth of the
        // remaining gap closes each frame.
        p.x = Mathf.Lerp(p.x, isTrayOn ? downP.x : orgP.x, Time.deltaTime * 10.0f);
        trayP.localPosition = p;
    }

    // true if the touch should interact with the target
    protected bool TouchFilter(MTouch touch)
	{
		RaycastHit hit;
		return col.Raycast(touch.ToRay(Singleton<GUICamera>.Instance.getCam()), out hit, 1000f);
	}

    IEnumerator ClickBtn()
    {
        anim.Play("buttonAnimNormal");
        yield return new WaitForSeconds(anim.GetClip("buttonAnimNormal").length);

        Singleton<GiguLoader>.Instance.Load("JuBang", -1);

        anim.Play("buttonAnimIdle");
        yield return new WaitForSeconds(anim.GetClip("buttonAnimIdle").length);
        yield return null;
    }
}
