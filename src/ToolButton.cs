/*
 * Kitchen tool button. A plate dropped on it, or a plain hold on it, loads the tool scene. The
 * button subscribes to scene and tool events in Start: OnTouch is registered under the GUI
 * priority whenever the kitchen scene loads or a tool is destroyed, and it is removed when a tool
 * loads. OnTouch filters releases of plates by their contents and runs ReleaseJplate for accepted
 * plates. Update plays the highlight animation and sound while a tracked touch is held over the
 * button. isAniPlaying records whether the highlight is showing, so every exit path returns
 * jbGiguAni to idle exactly once.
 */
using System.Collections;
using UnityEngine;
public class ToolButton : MonoBehaviour
{
    private MTouch touch;
    private Collider col;
    public string ToolScene;
    private Vector3 originalScale;
    private float time;
    public Animation IconAnimation;
    
    private ShelfController shelfController;
    private bool animationActive;
    private float d;
    private float startTime;
    private Vector3 newPos;
    private Camera gameCamera;
    private Camera shelfCamera;
    private Vector3 originalPosition;
    public float XLerpOffset;
    public float YLerpOffset;
    public bool isDoma;
    public JubangGiguAni jbGiguAni;
    public FadingJojulja FadingJojulja;

    public bool isReleaseTouchOpen;
    private bool isAniPlaying;
    public bool limitLiquid;

    public SoriHyogwa releaseSound;
    private float currentLerpValue = 2f;
    private void Start()
    {
        col = GetComponent<Collider>();
        Singleton<SceneLoader>.Instance.OnSceneLoaded += OnJubangLoaded;
        Singleton<GiguLoader>.Instance.OnToolDestroyed += OnJubangLoaded;
        Singleton<GiguLoader>.Instance.OnToolLoaded += OnMoveToAnotherScene;
    }

    /// <summary>
    /// Registers only when the current scene is the kitchen. The same handler serves both
    /// scene-loaded and tool-destroyed events.
    /// </summary>
    private void OnJubangLoaded()
    {
        if (Singleton<SceneLoader>.Instance.currentScene == SceneLoader.SceneList.Jubang)
            TouchSystem.Instance.AddTouchDelegate(OnTouch, TouchWoosun.GUI);
    }

    public void OnTouch(System.Collections.Generic.List<MTouch> touches)
    {
        // Touches are ignored while a tool controller exists or the shop is open.
        if (Singleton<GiguJojulja>.Instance != null || Singleton<GuiJojulja>.Instance.isShopOpen)
            return;
        foreach (MTouch touch in touches)
        {
            RaycastHit hitInfo;
            // A touch is tracked only when it hits this button's collider. A held plate stays
            // tracked so Update can highlight the button.
            if (col.Raycast(touch.ToRay(), out hitInfo, 1000f))
            {
                this.touch = touch;
                if (touch.State == MTouchState.Release)
                {
                    JubangPlate plate = touch.UserData as JubangPlate;
                    if (plate == null)
                        return;


                    // When limitLiquid is set, a plate that already has liquid is refused.
                    if (limitLiquid && plate.JpLiquidFoods.Count != 0)
                    {
                        if (isAniPlaying)
                        {
                            jbGiguAni.PlayIdleAnimation();
                            isAniPlaying = false;
                        }
                        this.touch = null;
                        return;
                    }

                    // An empty plate is refused.
                    if (plate.JpFoods.Count == 0 && plate.JpLiquidFoods.Count == 0)
                    {
                        if (isAniPlaying)
                        {
                            jbGiguAni.PlayIdleAnimation();
                            isAniPlaying = false;
                        }

                        this.touch = null;
                        return;
                    }

                    // When isDoma is set, a plate with more than four foods is refused.
                    if (plate.JpFoods.Count > 4 && isDoma)
                    {
                        if (isAniPlaying)
                        {
                            jbGiguAni.PlayIdleAnimation();
                            isAniPlaying = false;
                        }
                        this.touch = null;
                        return;
                    }
                    this.StartCoroutine(this.ReleaseJplate(plate));
                    this.touch = null;
                }
                // A held plate only lights the tool up (Update); it opens the tool on release.
                if (touch.State == MTouchState.Hold && !(touch.UserData is JubangPlate))
                {
                    this.StartCoroutine(this.LoadToolAnimation());
                    this.touch = null;

                }
            }
        }
        if (this.touch == null)
            return;
    }

    private void Update()
    {
        if (this.touch == null)
            return;
        if (Singleton<GuiJojulja>.Instance.isShopOpen)
        {
            return;
        }
        // Only a held touch drives the highlight. The sound and animation start once on entry and
        // fall back to idle when the finger leaves the collider.
        if (this.touch.State == MTouchState.Hold)
        {
            RaycastHit hitInfo;
            if (this.col.Raycast(this.touch.ToRay(), out hitInfo, 1000f))
            {
                if (!isAniPlaying)
                {
                    Singleton<SoriJojulja>.Instance.PlayEffect(this.releaseSound, 0.6f, -1f);
                    jbGiguAni.PlayAnimation();
                    isAniPlaying = true;
                }
            }
            else if (isAniPlaying)
            {
                jbGiguAni.PlayIdleAnimation();
                isAniPlaying = false;
            }
        }
    }

    private void OnMoveToAnotherScene()
    {
        // Removing the delegate while a tool scene is shown keeps this button from reacting behind
        // it.
        TouchSystem.Instance.RemoveTouchDelegate(OnTouch);
    }

    public bool TouchFilter(MTouch touch)
    {
        RaycastHit hitInfo;
        return this.col.Raycast(touch.ToRay(), out hitInfo, 1000f);
    }

    /// <summary>
    /// isAnimIng stays true on the plate's drag component for the whole sequence.
    /// </summary>
    private IEnumerator ReleaseJplate(JubangPlate jplate)
    {
        Singleton<SoriJojulja>.Instance.PlayEffect(Singleton<PicaSoriJungsim>.Instance.PlateOnGigu, 0.2f, -1f);
        jplate.GetComponent<JubangPlateDrag>().isAnimIng = true;
        Animation anim = jplate.GetComponent<Animation>();
        if (!jplate.GetComponent<JubangPlateDrag>().isCup)
        {
            anim.Play("jubangplate");
            // Waits the clip length minus half a second. For example, a 1.5 s clip gives a 1.0 s
            // wait, so loading starts before the plate animation ends.
            yield return new WaitForSeconds(anim.GetClip("jubangplate").length - 0.5f);
        }
        else
        {
            anim.Play("jubangcup");
            yield return new WaitForSeconds(anim.GetClip("jubangcup").length - 0.5f);
        }

        int plateIdx = jplate.transform.GetComponent<JubangPlateDrag>().jplateIdx;

        // The plate's index goes to the loader, and the sequence then waits the tool animation's
        // length before resetting the highlight.
        this.StartCoroutine(this.LoadToolAnimation(plateIdx));
        yield return new WaitForSeconds(this.jbGiguAni.GetAniLen());

        if (isAniPlaying)
        {
            jbGiguAni.PlayIdleAnimation();
            isAniPlaying = false;
        }
        jplate.GetComponent<JubangPlateDrag>().isAnimIng = false;
        yield return null;
    }

    /// <summary>
    /// Resets the kitchen hint, then loads the tool scene. A value of −1 means no plate was
    /// dropped.
    /// </summary>
    private IEnumerator LoadToolAnimation(int autoFoodInit = -1)
    {
        Singleton<JubangTableController>.Instance.InitHint();

        Singleton<GiguLoader>.Instance.Load(ToolScene, autoFoodInit);
        yield return null;
    }
}
