/*
 * Home button that reacts to a press on its collider and to the Android back event. In Start it
 * places itself near the top-left of the screen. When activated, it plays a click animation, saves
 * the last time and plays the back sound. After the animation it leaves Sikdang for Doip and hides
 * the restaurant buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HomeButton : MonoBehaviour {

    public delegate void BackButtonHandler();
    public event BackButton.BackButtonHandler OnToolLoaded;

    protected MTouch touch;
    private Renderer sprite;
    private bool isVisible;
    private Animation animation;
    private Collider col;
    private GiguJojulja curTool;
    private bool isInJubang;
    public Animation anim;
    float moveY = 0.2f;
    // Use this for initialization
    public void Start()
    {
        animation = GetComponentInChildren<Animation>();
        isVisible = false;
        col = GetComponentInChildren<Collider>();
        Singleton<TouchSystem>.Instance.AddTouchDelegate(OnTouch, TouchWoosun.GUI);
        Singleton<PicaJojulja>.Instance.OnAndroidBackPressed += OnRelease;

        // Screen.height is the top edge in Unity screen coordinates, so this point is 12% across
        // the top. Its ray is intersected with a plane 0.3 units in front of the GUI camera, and
        // only the hit's x and z are used, so the button keeps its own height.
        Vector2 touchScreenPosition = new Vector2((Screen.width * 0.12f), Screen.height);
        Vector3 cameraForward = Singleton<GUICamera>.Instance.getCam().transform.forward;
        Vector3 cameraPosition = Singleton<GUICamera>.Instance.getCam().transform.position;
        Plane plane = new Plane(cameraForward, cameraPosition + cameraForward * 0.3f);
        Ray ray3d = Singleton<GUICamera>.Instance.getCam().ScreenPointToRay(touchScreenPosition);
        float dist;
        plane.Raycast(ray3d, out dist);
        transform.position = new Vector3(ray3d.GetPoint(dist).x, this.transform.position.y, ray3d.GetPoint(dist).z);
    }

    void OnDestroy()
    {
        if (Singleton<TouchSystem>.Instance != null)
        {
            Singleton<TouchSystem>.Instance.RemoveTouchDelegate(OnTouch);
        }
        if (Singleton<PicaJojulja>.Instance != null)
        {
            Singleton<PicaJojulja>.Instance.OnAndroidBackPressed -= OnRelease;
        }
    }

    /// <summary>
    /// Unlike GUIButton, this acts on the press itself. A press over the collider fires OnRelease
    /// at once, and the touch is cleared in the same call, so no touch is held between frames.
    /// </summary>
    public void OnTouch(List<MTouch> touches)
    {

        if (touch == null)
        {
            touch = TouchSystem.FilterTouch(MTouchState.Press, TouchFilter);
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

    /// <summary>
    /// Shared by the touch handler and the Android back event. It is ignored while the object is
    /// inactive and does nothing unless a JuingongViewJojulja instance exists. The coroutine yields
    /// at its first wait, so the save and sound run before the scene change.
    /// </summary>
    public void OnRelease()
    {
        if (!gameObject.activeSelf) return;

        if (Singleton<JuingongViewJojulja>.Instance != null)
        {            
            StartCoroutine(ClickBtn());
            // 시간 저장
            Singleton<DataJaryo>.Instance.SaveLastTime();

            // Play back effect
            Singleton<SoriJojulja>.Instance.PlayEffect(Singleton<PicaSoriJungsim>.Instance.ToolBackButton, 1f, -1f);
        }
    }

    protected bool TouchFilter(MTouch touch)
    {
        RaycastHit hit;
        return col.Raycast(touch.ToRay(Singleton<GUICamera>.Instance.getCam()), out hit, 1000f);
    }

    /// <summary>
    /// Waiting for the normal clip's length lets the press animation finish before moving to Doip,
    /// which happens only from Sikdang. Hiding the restaurant buttons happens in any scene, and the
    /// idle wait then lets the reset animation play.
    /// </summary>
    private IEnumerator ClickBtn()
    {
        anim.Play("buttonAnimNormal");
        yield return new WaitForSeconds(anim.GetClip("buttonAnimNormal").length);

        if (Singleton<SceneLoader>.Instance.currentScene == SceneLoader.SceneList.Sikdang)
        {
            Singleton<PicaJojulja>.Instance.MoveToDoip();
        }
        Singleton<GuiJojulja>.Instance.HideSikdangBtn();

        anim.Play("buttonAnimIdle");
        yield return new WaitForSeconds(anim.GetClip("buttonAnimIdle").length);
        yield return null;
    }
}
