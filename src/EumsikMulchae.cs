using UnityEngine;

/// <summary>
/// One food in the world. It follows its drag or the tray's float target while held; otherwise it
/// falls under gravity and is kept above the ground and between the walls (the dining room's
/// markers, or the tool's surface and radius).
/// </summary>
public class EumsikMulchae : MonoBehaviour
{
    // Model
    public EumsikGakChae Instance;

    // Useful
    [HideInInspector]
    public Transform trans;
    [HideInInspector]
    public bool floating;
    [HideInInspector]
    public Vector3 Scale;
    [HideInInspector]
    public float customRenderScale = 1f;
    [HideInInspector]
    public EumsikKkulGi drag;
    [HideInInspector]
    public BoxCollider colBox;
    [HideInInspector]
    public Rigidbody rigid;
    [HideInInspector]
    public bool grounded;

    bool started;
    int orgLayer;

    // FirstDrag
    public Vector3 floatPos;
    Vector3 floatPosTarget;

    // Attach scaling: a floating food shrinks toward the tray's size.
    public float attachScale = 1f;
    public float targetAttachScale = 1f;

    // Event delegates
    public delegate void OnPinchDelegate();

    void Start()
    {
        // Init calls Start first so the fields exist; the guard stops Unity's own Start from
        // running the setup twice.
        if (started)
            return;
        started = true;

        trans = transform;
        drag = GetComponent<EumsikKkulGi>();
        colBox = GetComponent<BoxCollider>();
        rigid = GetComponent<Rigidbody>();
    }

    internal void Init(EumsikGakChae instance, int layer)
    {
        Start();

        // Food in a tool belongs to the tool and goes with it.
        if (Singleton<GiguJojulja>.Instance != null)
        {
            trans.parent = Singleton<GiguJojulja>.Instance.toolGigu;
        }

        Instance = instance;
        instance.Object = this;
        instance.attachmentCollider = colBox;

        Scale = Vector3.one * FoodScale(instance.OriginBlueprint);
        trans.localScale = Scale;

        gameObject.layer = layer;
        orgLayer = layer;

        colBox.center = instance.rootAABBCenter;
        colBox.size = instance.rootAABBSize;

        floatPos = trans.position;
        floatPosTarget = trans.position;
    }

    /// <summary>
    /// The blueprint's scale for where the food is: the cutting board, another tool (times the
    /// tool's foodScale) or the dining room. An unset (0) scale counts as 1.
    /// </summary>
    static float FoodScale(EumsikBoksa blueprint)
    {
        GiguJojulja tool = Singleton<GiguJojulja>.Instance;
        float s = blueprint.SikdangScale;
        if (tool != null)
        {
            s = (tool.isDoma ? blueprint.DomaScale : blueprint.Scale) * (tool.foodScale > 0f ? tool.foodScale : 1f);
        }
        return s > 0f ? s : 1f;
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
            ChangeLayersRecursively(trans, Layer);
        }

        floating = true;
        floatPos = trans.position;
        floatPosTarget = trans.position;

        // A floating food shrinks to tray size.
        GiguJojulja tool = Singleton<GiguJojulja>.Instance;
        targetAttachScale = 0.3f * (tool != null ? tool.TrayItemDownScale : 1f);
    }

    public void StopFloat()
    {
        if (!floating)
            return;

        floating = false;
        targetAttachScale = 1f;
        ChangeLayersRecursively(trans, orgLayer);
    }

    public void FloatTo(Vector3 pos)
    {
        floatPosTarget = pos;
    }

    public void IgnoreAttaching()
    {
        // A food never attaches to another (only liquids do, in LiquidDrag), so there is nothing to skip.
    }

    public Vector3 GetCenter()
    {
        // Rotates the AABB centre into world direction, then scales it per axis by Scale; position
        // is not added.
        return trans.TransformDirection(Instance.rootAABBCenter).UnitaryMul(Scale);
    }

    /// <summary>
    /// Draws the food's model at this object, scaled by customRenderScale.
    /// </summary>
    public void Render(ref int renderQueue)
    {
        Matrix4x4 model = trans.localToWorldMatrix * Matrix4x4.TRS(Vector3.zero, Quaternion.identity, Vector3.one * customRenderScale);
        Instance.RootRender(ref model, gameObject.layer, ref renderQueue, false);
    }

    void Update()
    {
        if (floating)
        {
            floatPos = Vector3.Lerp(floatPos, floatPosTarget, Time.deltaTime * 10f);
        }

        attachScale = Mathf.Lerp(attachScale, targetAttachScale, Time.deltaTime * 10f);
        trans.localScale = Scale * attachScale;
    }

    void FixedUpdate()
    {
        if (floating || drag.Dragging())
        {
            // Held: the tray's float target or the finger moves the food, not gravity.
            rigid.isKinematic = true;
            rigid.velocity = Vector3.zero;
            grounded = false;
            if (floating)
                trans.position = Vector3.Lerp(floatPos, floatPosTarget, Time.deltaTime * 100f);
            else if (drag.isToolFoodDraging)
                trans.position = Vector3.Lerp(trans.position, drag.curDragPos, Time.deltaTime * 30f);
            return;
        }

        rigid.isKinematic = false;
        KeepInBounds();
    }

    /// <summary>
    /// The stand-in for collisions: the body stops on the ground (the step that would take it
    /// below is cut short, and gravity rests while it lies there), slides to a stop, and stays
    /// between the walls. Runs before the physics step of the same tick.
    /// </summary>
    void KeepInBounds()
    {
        Vector3 p = trans.position;
        Vector3 v = rigid.velocity;
        Bounds b = colBox.bounds;
        float down = p.y - b.min.y;
        float dt = Time.fixedDeltaTime;

        float groundY;
        if (GetGround(out groundY))
        {
            float nextY = p.y + (v.y + Physics.gravity.y * dt) * dt;
            if (nextY - down <= groundY + 0.0005f)
            {
                p.y = groundY + down;
                if (v.y < 0f)
                    v.y = 0f;
                // Friction on the ground.
                v.x *= 0.8f;
                v.z *= 0.8f;
                grounded = true;
            }
            else
            {
                grounded = false;
            }
        }
        rigid.useGravity = !grounded;

        GiguJojulja tool = Singleton<GiguJojulja>.Instance;
        if (tool != null)
        {
            // Within the tool's radius on the XZ plane.
            if (tool.toolRadius > 0f)
            {
                Vector2 offset = Maegae2.NewY(p) - Maegae2.NewY(tool.tool.position);
                if (offset.magnitude > tool.toolRadius)
                {
                    offset = offset.normalized * tool.toolRadius;
                    p.x = tool.tool.position.x + offset.x;
                    p.z = tool.tool.position.z + offset.y;
                    v.x = 0f;
                    v.z = 0f;
                }
            }
        }
        else
        {
            float halfX = p.x - b.min.x;
            if (Singleton<LeftWallMarker>.Instance != null && p.x - halfX < Singleton<LeftWallMarker>.Instance.X)
            {
                p.x = Singleton<LeftWallMarker>.Instance.X + halfX;
                v.x = Mathf.Max(v.x, 0f);
            }
            if (Singleton<RightWallMarker>.Instance != null && p.x + halfX > Singleton<RightWallMarker>.Instance.X)
            {
                p.x = Singleton<RightWallMarker>.Instance.X - halfX;
                v.x = Mathf.Min(v.x, 0f);
            }
        }

        trans.position = p;
        rigid.velocity = v;
    }

    /// <summary>
    /// In a tool the ground is the tool's surface (GiguJojulja.tool); in the dining room it is the
    /// table height that GroundMarker marks.
    /// </summary>
    bool GetGround(out float y)
    {
        y = 0f;
        if (Singleton<GiguJojulja>.Instance != null)
        {
            y = Singleton<GiguJojulja>.Instance.tool.position.y;
            return true;
        }
        if (Singleton<GroundMarker>.Instance != null)
        {
            y = Singleton<GroundMarker>.Instance.transform.position.y;
            return true;
        }
        return false;
    }

    void OnDestroy()
    {
        // A food destroyed with its tool leaves the registry too.
        if (Singleton<EumsikJojulja>.Instance != null && Instance != null && Instance.Object == this)
        {
            Singleton<EumsikJojulja>.Instance.ForgetFood(Instance);
        }
    }
}
