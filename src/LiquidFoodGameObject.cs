/*
 * Holds one liquid food's LiquidFoodInstance and drives its look and motion. In FixedUpdate it
 * follows LiquidDrag's curDragPos or eases toward the tool; in Update it eases its uniform scale
 * toward targetAttachScale. Init calls Start directly and parents the object to the tool when
 * GiguJojulja exists. LiquidDrag starts playAnim on release and PickLiquid on a full drag, and
 * Fill picks its scale, flags and animation by which scene controller singleton is present.
 * isFilled is set by Fill and cleared by PickLiquid, and it drives the frying-pan bubble
 * particles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LiquidFoodGameObject : MonoBehaviour
{
    // Model
    public LiquidFoodInstance Instance;

    // Useful
    [HideInInspector]
    public Transform trans;
    [HideInInspector]
    public bool floating;
    [HideInInspector]
    public bool eating;
    [HideInInspector]
    public int LastRenderQueue;
    [HideInInspector]
    public Vector3 Scale;
    [HideInInspector]
    public LiquidDrag drag;
    [HideInInspector]
    public BoxCollider colBox;
    [HideInInspector]
    public float TestRadius;
    [HideInInspector]
    public bool falling;
    [HideInInspector]
    public bool destroying;
    GameObject go;

    [HideInInspector]
    EumsikJojulja EumsikJojulja;

    [HideInInspector]
    public bool attaching;
    [HideInInspector]
    public float zPosition;

    // Cache
    Dictionary<int, EumsikGakChae> colliderToFoodInstance;

    // FirstDrag
    public Vector3 floatPos;
    Vector3 floatPosTarget;
    Vector3 floatOffset;

    // Attach scaling
    Vector3 renderScale;
    public float attachScale;
    public float targetAttachScale;
    bool shrinking;

    bool frozen;
    public bool quickInit;

    // Event delegates
    public delegate void OnPinchDelegate();
    EumsikMulchae.OnPinchDelegate OnPinch;

    // animation
    Animation anim;
    public Color tgColor;

    public float multVal;

    public bool isFilled = false;

    /// <summary>
    /// attachScale starts at 1, so the first Update eases from full size.
    /// </summary>
    public LiquidFoodGameObject()
    {
        attachScale = 1f;
    }

    void Start()
    {
        floating = false;
        eating = false;

        trans = transform;
        EumsikJojulja = Singleton<EumsikJojulja>.Instance;
        drag = GetComponent<LiquidDrag>();

        colBox = GetComponent<BoxCollider>();
        TestRadius = 1.5f;

        go = gameObject;

        zPosition = 0;
        renderScale = Vector3.one;
        // A new object eases toward half size until another target is set.
        targetAttachScale = 0.5f;

        anim = GetComponent<Animation>();
    }

    internal void Init(Color color, LiquidFoodInstance instance, Vector3 scale, bool quickInit, System.IntPtr newBody, bool fromKnownPosition = false, int layer = 0)
    {
        Scale = scale;
        // Start is called here so trans, drag and the other cached references are ready before the
        // first frame.
        Start();

        if (Singleton<GiguJojulja>.Instance != null)
        {
            trans.parent = Singleton<GiguJojulja>.Instance.toolGigu;
        }

        Instance = instance;

        this.quickInit = quickInit;

        tgColor = color;

        gameObject.layer = layer;

        // Both float positions start at the current position so floating begins without a jump.
        floatPos = trans.position;
        floatPosTarget = trans.position;
    }

    public void ChangeLayersRecursively(Transform trans, int layer)
    {
        trans.gameObject.layer = layer;

        foreach (Transform child in trans)
        {
            ChangeLayersRecursively(child, layer);
        }
    }

    public void StartFloat(int Layer = -1)
    {
        if (Layer != -1)
        {
            gameObject.layer = Layer;
            // Applies the layer to the whole hierarchy, this object included.
            ChangeLayersRecursively(trans, Layer);
        }

        floating = true;

        floatOffset = Vector3.zero;

        floatPos = trans.position;

        // Floating shrinks the object toward 0.07 of its size; StopFloat restores 1 unless frozen.
        targetAttachScale = 0.07f;
    }

    public void StopFloat()
    {
        if (frozen)
            return;

        floating = false;
        targetAttachScale = 1f;
    }

    public void FloatTo(Vector3 pos)
    {
        floatPosTarget = pos;
    }

    internal bool CheckValidObject()
    {
        return true;
    }

    public void IgnoreAttaching()
    {
        drag.ignoreAttaching = true;
    }

    public void Render(ref int renderQueue)
    {
    }

    void Update()
    {
        if (falling)
        {
            int renderQueue = 0;
            Render(ref renderQueue);
        }

        if (floating || eating)
        {
            // Only while floating or eating does floatPos ease toward floatPosTarget, by
            // Time.deltaTime * 10 of the gap per frame.
            floatPos = Vector3.Lerp(floatPos, floatPosTarget, Time.deltaTime * 10f);            
        }

        // For example, at 60 fps the factor is about 0.167, so scaling from 1 toward 0.2 gives
        // about 0.867 after one frame.
        attachScale = Mathf.Lerp(attachScale, targetAttachScale, Time.deltaTime * 10f);
        trans.localScale = new Vector3(attachScale, attachScale, attachScale);

        if(Singleton<FryingPanController>.Instance != null)
        {
            // Bubbles spawn every tenth frame in the frying pan once filled, and every fifth frame
            // while the oven is closed, colored by the instance.
            if (isFilled && Time.frameCount % 10 == 0)
                Singleton<ParticleHub>.Instance.FireEffect(ref Singleton<ParticleHub>.Instance.HuraiLiquidBubble, this.transform.position + new Vector3(0, 0.025f, 0), Instance.GetColor(), 1);
        }

        if(Singleton<ObeunJojulja>.Instance != null)
        {
            if(Singleton<ObeunJojulja>.Instance.isClosed && Time.frameCount % 5 == 0)
                Singleton<ParticleHub>.Instance.FireEffect(ref Singleton<ParticleHub>.Instance.OvenLiquidBubble, this.transform.position + new Vector3(0, 0.01f, 0), Instance.GetColor(), 1);
        }
    }

    void FixedUpdate()
    {
        // isDragging is false while a touch is held and true after release. In FixedUpdate
        // Time.deltaTime is the fixed step, so at 0.02 the factor 100 gives 2, which Lerp clamps
        // to 1, and the object lands right on the target.
        if (!drag.isDragging)
        {
            if (floating)
            {
                Vector3 pos = Vector3.Lerp(floatPos, floatPosTarget, Time.deltaTime * 100f);                
                trans.position = pos;
            } 
            else
            {
                Vector3 pos = Vector3.Lerp(floatPos, drag.curDragPos, Time.deltaTime * 100f);                
                trans.position = pos;
            }
        }
        else
        {
            // After release, floatPos eases toward the tool by 3 times the step per update, ten
            // times faster while the oven is moving (0.06 versus 0.6 at a 0.02 step); only the z
            // rotation is reset.
            float speed = 1f;

            if (Singleton<ObeunJojulja>.Instance != null)
            {
                speed = Singleton<ObeunJojulja>.Instance.isMoving ? 10f : 1f;
            }

            floatPos = Vector3.Lerp(floatPos, Singleton<GiguJojulja>.Instance.toolGigu.transform.position, Time.deltaTime * 3f * speed);
            trans.position = floatPos;
            trans.rotation = Quaternion.Euler(trans.rotation.eulerAngles.x, trans.rotation.eulerAngles.y, 0f);
        }
    }

    public void playAnim()
    {
        StartCoroutine("Fill");

        // The water fade and color blend run only with more than one table liquid and a frying
        // pan. The first table liquid's color gains a tenth of this color, e.g. red (1,0,0,1) adds
        // (0.1,0,0,0.1), alpha included.
        if(Singleton<EumsikJojulja>.Instance.tableLiquidFood.Count > 1)
        if (Singleton<FryingPanController>.Instance != null)
        {
            this.GetComponentInChildren<HuraiPanWater>().SetFade();

                Singleton<EumsikJojulja>.Instance.tableLiquidFood[0].Object.tgColor = Singleton<EumsikJojulja>.Instance.tableLiquidFood[0].Object.tgColor + (this.tgColor * 0.2f / 2f);
        }
    }

    public LiquidFoodInstance FindFoodInstanceForCollider(Collider coll)
    {
        return Instance;
    }

    public LiquidFoodInstance GetFoodInstanceByPosition(Vector2 position)
    {
        // The ray starts 100 units toward -z of the object and points along +z; a collider hit and
        // the fallback both return Instance.
        Ray ray = new Ray(new Vector3(position.x, position.y, trans.position.z - 100f), Vector3.forward);

        foreach (BoxCollider collider in GetComponents<BoxCollider>())
        {
            RaycastHit info;

            if (collider.Raycast(ray, out info, 1000f))
            {
                return FindFoodInstanceForCollider(collider);
            }
        }

        return Instance;
    }

    public void SelectPop()
    {
        // Stops Fill and PickLiquid along with any other coroutine on this component.
        StopAllCoroutines();        
    }

    internal void StartAttach()
    {
        attaching = true;
    }

    internal void CancelAttach(bool withSoundFx = true)
    {
        attaching = false;
    }

    public void OnPinchResolved()
    {
        if (OnPinch != null)
        {
            OnPinch();
        }
    }

    public Vector3 GetCenter()
    {
        // Rotates the instance's root AABB center by the transform without translating it, then
        // applies Scale through UnitaryMul.
        return trans.TransformDirection(Instance.rootAABBCenter).UnitaryMul(Scale);
    }

    IEnumerator Fill()
    {
        // The first controller found decides the branch, checked in the order frying pan, deco
        // dish, NambiJojulja, JewsergiJojulja, oven. Where a liquidFilling flag is set, it stays
        // true for the length of the fill clip; isFilled is set only in the frying pan, deco dish
        // and oven branches.
        Singleton<SoriJojulja>.Instance.PlayEffect(Singleton<PicaSoriJungsim>.Instance.FlowLiquid, 0.3f);

        if (Singleton<FryingPanController>.Instance != null)
        {
            Singleton<SoriJojulja>.Instance.PlayEffect(Singleton<PicaSoriJungsim>.Instance.FryingMove, 0.8f);
            targetAttachScale = 0.95f;
            Singleton<FryingPanController>.Instance.liquidFilling = true;

            anim.CrossFadeQueued("fill", 0.05f, QueueMode.PlayNow, PlayMode.StopAll);
            yield return new WaitForSeconds(anim.GetClip("fill").length);

            Singleton<FryingPanController>.Instance.liquidFilling = false;
            isFilled = true;
        }
        else if (Singleton<DecoDishJojulja>.Instance != null)
        {
            targetAttachScale = 0.75f;
            Singleton<DecoDishJojulja>.Instance.liquidFilling = true;
            anim.CrossFadeQueued("fill", 0.05f, QueueMode.PlayNow, PlayMode.StopAll);
            yield return new WaitForSeconds(anim.GetClip("fill").length);
            Singleton<DecoDishJojulja>.Instance.liquidFilling = false;
            isFilled = true;
        }
        else if (Singleton<NambiJojulja>.Instance != null)
        {
            this.GetComponentInChildren<NambiWater>().SetFade();
            // The target color takes this liquid's RGB and raises the existing alpha by 0.2 per
            // fill; this branch does not wait for the clip.
            Singleton<NambiJojulja>.Instance.tgcolor = new Color(tgColor.r, tgColor.g, tgColor.b, Singleton<NambiJojulja>.Instance.tgcolor.a + 0.2f);
            targetAttachScale = 0.8f;
            anim.CrossFadeQueued("fill", 0.05f, QueueMode.PlayNow, PlayMode.StopAll);
        }
        else if (Singleton<JewsergiJojulja>.Instance != null)
        {
            targetAttachScale = 0.7f;
            Singleton<JewsergiJojulja>.Instance.liquidFilling = true;
            anim.CrossFadeQueued("fill", 0.05f, QueueMode.PlayNow, PlayMode.StopAll);
            yield return new WaitForSeconds(anim.GetClip("fill").length);
            Singleton<JewsergiJojulja>.Instance.liquidFilling = false;
        }
        else if (Singleton<ObeunJojulja>.Instance != null)
        {
                Singleton<ObeunJojulja>.Instance.liquidFilling = true;

                isFilled = true;
                targetAttachScale = 0.8f;
                anim.CrossFadeQueued("fill", 0.05f, QueueMode.PlayNow, PlayMode.StopAll);
                yield return new WaitForSeconds(anim.GetClip("fill").length);

            Singleton<ObeunJojulja>.Instance.liquidFilling = false;
        }

        yield return null;
    }

    IEnumerator PickLiquid()
    {
        // Waits 0.2 s before shrinking toward 0.2 and clearing isFilled, which stops the
        // frying-pan bubbles.
        yield return new WaitForSeconds(0.2f);

        targetAttachScale = 0.2f;

        isFilled = false;
        yield return null;
    }
}
