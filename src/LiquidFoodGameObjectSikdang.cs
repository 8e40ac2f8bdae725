/*
 * Sikdang variant of the liquid food object. It holds a LiquidFoodInstance and eases its uniform
 * scale toward targetAttachScale each frame. In FixedUpdate it either follows LiquidDragSikdang's
 * curDragPos or eases toward the tool. There is no floating, fill animation or particle effect.
 * LiquidDragSikdang reads holder on release to find the JubangPlate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LiquidFoodGameObjectSikdang : MonoBehaviour
{
    // Model
    public LiquidFoodInstance Instance;

    // Useful
    [HideInInspector]
    public Transform trans;
    [HideInInspector]
    public bool eating;
    [HideInInspector]
    public Vector3 Scale;
    [HideInInspector]
    public LiquidDragSikdang drag;
    [HideInInspector]
    public BoxCollider colBox;
    [HideInInspector]
    public float TestRadius;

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

    // Attach scaling
    public float attachScale;
    public float targetAttachScale;

    // Event delegates
    public delegate void OnPinchDelegate();
    EumsikMulchae.OnPinchDelegate OnPinch;

    // Animation
    Animation anim;
    public Color tgColor;

    public Transform holder;
    public LiquidFoodGameObjectSikdang()
    {
        attachScale = 1f;
    }

    void Start()
    {
        eating = false;
        trans = transform;

        EumsikJojulja = Singleton<EumsikJojulja>.Instance;

        drag = GetComponent<LiquidDragSikdang>();

        colBox = GetComponent<BoxCollider>();
        TestRadius = 1.5f;        
        zPosition = 0;

        // Full size is the default target here; PickLiquid lowers it to 0.5.
        targetAttachScale = 1f;

        anim = GetComponent<Animation>();
    }

    internal void Init(Color color, LiquidFoodInstance instance, Vector3 scale, bool quickInit, System.IntPtr newBody, bool fromKnownPosition = false, int layer = 0)
    {
        Scale = scale;
        // Start is called directly so trans, drag and the other cached references exist right
        // after Init.
        Start();

        if (Singleton<GiguJojulja>.Instance != null)
        {
            trans.parent = Singleton<GiguJojulja>.Instance.toolGigu;
        }

        Instance = instance;

        tgColor = color;

        gameObject.layer = layer;
    }

    public void ChangeLayersRecursively(Transform trans, int layer)
    {
        trans.gameObject.layer = layer;

        foreach (Transform child in trans)
        {
            ChangeLayersRecursively(child, layer);
        }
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
        // For example, at 60 fps the factor is about 0.167, so scaling from 1 toward 0.5 gives
        // about 0.917 after one frame.
        attachScale = Mathf.Lerp(attachScale, targetAttachScale, Time.deltaTime * 10f);
        trans.localScale = new Vector3(attachScale, attachScale, attachScale);
    }

    void FixedUpdate()
    {
        // While isDragging is false, a 0.02 fixed step makes the factor 2, which Lerp clamps to 1,
        // so the object sits on curDragPos; floatPos is not moved in this branch.
        if (!drag.isDragging)
        {
            Vector3 pos = Vector3.Lerp(floatPos, drag.curDragPos, Time.deltaTime * 100f);
            trans.position = pos;
        }
        else
        {
            // Otherwise floatPos eases toward the tool by 0.06 of the gap per 0.02 step, and only
            // the z rotation is reset.
            floatPos = Vector3.Lerp(floatPos, Singleton<GiguJojulja>.Instance.toolGigu.transform.position, Time.deltaTime * 3f);
            trans.position = floatPos;
            trans.rotation = Quaternion.Euler(trans.rotation.eulerAngles.x, trans.rotation.eulerAngles.y, 0f);
        }
    }

    public LiquidFoodInstance FindFoodInstanceForCollider(Collider coll)
    {
        return Instance;
    }

    public LiquidFoodInstance GetFoodInstanceByPosition(Vector2 position)
    {
        // A collider hit and the fallback both return Instance.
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
        return trans.TransformDirection(Instance.rootAABBCenter).UnitaryMul(Scale);
    }


    IEnumerator PickLiquid()
    {
        // The liquid shrinks toward half size 0.2 s after the coroutine starts.
        yield return new WaitForSeconds(0.2f);

        targetAttachScale = 0.5f;


        yield return null;
    }
}
