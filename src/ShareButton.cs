/*
 * A share button on the GUI layer. Start places it near the top-left of the screen, registers
 * OnTouch with TouchSystem and records the tray positions. A pressed touch returned by TouchFilter
 * plays a camera-shot sound, and OnRelease calls ShareJojulja.ButtonShare when its ray hits the
 * collider. Update eases trayP toward its original or shifted x depending on isTrayOn, which
 * ChangeButton, trayOnF and trayOffF set.
 */
using UnityEngine;

public class ShareButton : MonoBehaviour
{

    protected MTouch touch;
    bool isVisible;
    Animation animation;
    public Collider col;
    public Transform trayOn;
    public Transform trayOff;
    public Transform trayP;
    Vector3 orgP;
    Vector3 downP;
    Vector3 targetP;
    float moveY = 0.2f;
    /// <summary>
    /// Initialised to true but reset to false in Start, so the tray starts at orgP.
    /// </summary>
    bool isTrayOn = true;
    void Start()
    {
        animation = GetComponentInChildren<Animation>();
        isVisible = false;
        isTrayOn = false;
        orgP = trayP.localPosition;
        // The shifted position is 0.8 units along negative x in trayP's local space.
        downP = orgP + new Vector3(-0.8f, 0, 0);
        targetP = orgP;
        Singleton<TouchSystem>.Instance.AddTouchDelegate(OnTouch, TouchWoosun.GUI);
        // Takes a screen point 12% across on the top edge and casts it from the GUI camera onto a
        // plane 0.3 units in front of it. The button takes that hit's x and z but keeps its own y.
        // For example, 1920×1080 gives (230.4, 1080).
        Vector2 screenPoint = new Vector2(Screen.width * 0.12f, Screen.height);
        Vector3 camForward = Singleton<GUICamera>.Instance.getCam().transform.forward;
        Vector3 camPos = Singleton<GUICamera>.Instance.getCam().transform.position;
        Plane fakeHitPlane = new Plane(camForward, camPos + camForward * 0.3f);
        Ray r = Singleton<GUICamera>.Instance.getCam().ScreenPointToRay(screenPoint);
        float hitDist;
        fakeHitPlane.Raycast(r, out hitDist);
        transform.position = new Vector3(r.GetPoint(hitDist).x, transform.position.y, r.GetPoint(hitDist).z);

    }

    public void OnTouch(System.Collections.Generic.List<MTouch> touches)
    {

        // Only one touch is tracked, and it is cleared in the same call, so each press is handled
        // once.
        if (touch == null)
        {
            touch = TouchSystem.FilterTouch(MTouchState.Press, TouchFilter, false);
            if (touch != null)
            {
                Singleton<SoriJojulja>.Instance.PlayEffect(Singleton<PicaSoriJungsim>.Instance.CameraShot, 1.5f, -1);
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
        Singleton<ShareJojulja>.Instance.ButtonShare();

    }

    public void Update()
    {

        Vector3 mp = trayP.localPosition;
        // A lerp factor of deltaTime×10 closes about a sixth of the gap per frame at 60 fps
        // (1/60×10 ≈ 0.167). This gives an ease-out that approaches the target without landing
        // exactly on it.
        mp.x = Mathf.Lerp(mp.x, isTrayOn ? downP.x : orgP.x, Time.deltaTime * 10);

        trayP.localPosition = mp;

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

    protected bool TouchFilter(MTouch touch)
    {
        RaycastHit hit;
        return col.Raycast(touch.ToRay(Singleton<GUICamera>.Instance.getCam()), out hit, 1000f);
    }

    public void Show()
    {

        // Only the isVisible flag changes here; no renderer is shown or hidden.
        if (isVisible && Singleton<SunbanJojulja>.Instance.IsClosed) return;
        isVisible = true;
    }

    public void Hide()
    {

        if (!isVisible && !Singleton<SunbanJojulja>.Instance.IsClosed) return;
        isVisible = false;
    }
    public bool IsVisible()
    {
        return isVisible;
    }
}
