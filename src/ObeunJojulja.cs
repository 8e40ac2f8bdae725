/*
 * Runs an oven whose hatch and pan animate open and closed, and which bakes the table food while
 * closed. A touch on the hatch or body toggles the oven on release. Closing pins the table food to
 * the pan and runs Close; opening runs Open and later unpins the food. Update eases the hatch
 * angle and pan offset toward their targets. After Close sets isClosed, Update accumulates
 * CookingTime and applies baking until CookingDuration passes, and then CookFinished reopens the
 * oven. Coroutines are started by name so that the opposite one can be stopped.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ObeunJojulja : Singleton<ObeunJojulja>
{
    private float CookingTime;
    private enum Direction
    {
        Up,
        Down,
        None
    }
    private MTouch touch;
    public Collider HatchCollider;
    public Collider BodyCollider;
    public Transform Hatch;
    public Transform ObeunPan;
    public GiguBupoom ComponentToAttach;
    /// <summary>
    /// A prevDirection of Down means the oven is open or opening, and the release handler uses it
    /// to choose between closing and opening.
    /// </summary>
    private Direction direction;
    private Direction prevDirection;
    /// <summary>
    /// Update eases the hatch X angle toward this target: 78.5 when open, 0 when closed.
    /// </summary>
    private float targetRotation;
    private float targetRotationX;
    private float originalXRot;
    private float animateDoorTime = 0;
    private float originalPanZ;
    /// <summary>
    /// Target pan Z offset from the pan's starting local Z: 0.25 once open, 0 when closing.
    /// </summary>
    private float targetPanZOffset;
    private float panZOffset;
    private EumsikJojulja EumsikJojulja;
    public float CookingDuration = 5f;
    public bool isClosed;
    public bool liquidFilling;

    public Texture ovenOffTexture;
    public Texture ovenOnTexture;
    public Transform ovenBody;
    private Material ovenBodyMat;

    public bool isMoving = false;

    public SoriJeryo ovenIngAudio;

    void Awake()
    {
        this.animateDoorTime = 0;
    }

    /// <summary>
    /// Adds an ObeunFood component to each food spawned between Start and OnDestroy, which
    /// subscribe and unsubscribe this handler.
    /// </summary>
    private void OnFoodGameObjectSpawned(EumsikMulchae fgo)
    {
        fgo.gameObject.AddComponent<ObeunFood>();
    }

    void Start()
    {
        Singleton<TouchSystem>.Instance.AddTouchDelegate(OnTouch, TouchWoosun.SHELVES);
        direction = Direction.Down;
        prevDirection = Direction.Down;
        originalXRot = 0;
        targetRotation = 78.5f;
        originalPanZ = this.ObeunPan.localPosition.z;
        targetPanZOffset = 0;
        panZOffset = 0;
        EumsikJojulja = Singleton<EumsikJojulja>.Instance;
        EumsikJojulja.OnFoodGameObjectSpawned += OnFoodGameObjectSpawned;

        ovenBodyMat = ovenBody.GetComponent<Renderer>().material;

        // Started by name so that the release handler can stop it with StopCoroutine.
        StartCoroutine("Open");

        StartCoroutine(DelaySpawnFoodCo());
    }

    void OnDestroy()
    {
        if (Singleton<TouchSystem>.Instance != null)
        {
            Singleton<TouchSystem>.Instance.RemoveTouchDelegate(OnTouch);
        }
        if (EumsikJojulja != null)
        {
            EumsikJojulja.OnFoodGameObjectSpawned -= OnFoodGameObjectSpawned;
        }
    }

    void OnTouch(List<MTouch> touches)
    {
        if (touch == null)
        {
            // Only a new press that hits the hatch or body collider is captured, and it is marked
            // used.
            touch = TouchSystem.FilterTouch(touches, MTouchState.Press, TouchFilter, false);
            if (touch == null)
            {
                return;
            }
            touch.Used = true;
        }
        else if (touch.State == MTouchState.Release)
        {
            this.touch = null;            
            if (prevDirection == Direction.Down)
            {
                // Food is pinned only when the table holds some, but the close sequence runs
                // either way.
                if (Singleton<EumsikJojulja>.Instance.GetTableFood().Count() > 0)
                {                  
                    this.StartCoroutine("SetRigid");
                }
                
                this.StopCoroutine("Open");
                this.StartCoroutine("Close");
                
            }
            else
            {
                // Reopening cuts every sound effect, including close sounds that are still
                // playing.
                Singleton<SoriJojulja>.Instance.StopAllEffects();
                this.StopCoroutine("Close");
                this.StartCoroutine("Open");
                if (Singleton<EumsikJojulja>.Instance.GetTableFood().Count() > 0)
                {
                    this.StartCoroutine("FinishRigid");
                }
            }
        }
    }
    void OnRelease()
    {
    }
    bool TouchFilter(MTouch filterTouch)
    {
        RaycastHit hit;
        return HatchCollider.Raycast(filterTouch.ToRay(), out hit, 1000) || BodyCollider.Raycast(filterTouch.ToRay(), out hit, 1000);
    }

    private void Update()
    {
        Vector3 eulerAngles = Hatch.localEulerAngles;
        Vector3 localPosition = this.ObeunPan.localPosition;

        // LerpAngle takes the shortest way round, so the hatch eases between 78.5 and 0 without
        // wrapping through 360.
        eulerAngles.x = Mathf.LerpAngle(eulerAngles.x, this.targetRotation, Time.deltaTime * 5f);
        Hatch.localEulerAngles = eulerAngles;

        this.panZOffset = Mathf.Lerp(this.panZOffset, this.targetPanZOffset, Time.deltaTime * 3f);
        localPosition.z = this.originalPanZ + this.panZOffset;
        ObeunPan.localPosition = localPosition;

        if (this.isClosed)
        {
            // Because CookFinished resets CookingTime and Open clears isClosed in the same frame,
            // this fires once per closing.
            this.CookingTime += Time.deltaTime;
            this.ApplyCookingEffect();
            if (CookingTime > this.CookingDuration)
            {
                this.CookFinished();
            }            
        }

        // The loop plays at volume 0.6 while CookingTime is above zero and at 0 otherwise. The
        // returned source is kept so that the next frame updates the same loop.
        ovenIngAudio = Singleton<SoriJojulja>.Instance.PlayLoop(Singleton<PicaSoriJungsim>.Instance.OvenIng, ovenIngAudio, 0.6f * (this.CookingTime > 0 ? 1 : 0), 1f);

        if (!isClosed)
        {
            return;           
        }
    }


    /// <summary>
    /// Resets the cooking state and hatch target at once, with no sound, texture change or pan
    /// movement.
    /// </summary>
    private void ForceOpen()
    {
        isClosed = false;
        CookingTime = 0;
        direction = Direction.Down;
        prevDirection = Direction.Down;
        targetRotation = 78.5f;
    }

    private void CookFinished()
    {
        Singleton<SoriJojulja>.Instance.PlayEffect(Singleton<PicaSoriJungsim>.Instance.OvenOff, 0.3f);
        this.StartCoroutine("Open");
        this.StartCoroutine("FinishRigid");
        CookingTime = 0;
    }

    protected void ApplyCookingEffect()
    {
        // A full cook adds about 1 in total. For example, with CookingDuration 5 at 60 frames per
        // second, each frame adds about 0.0033 and 300 frames add 1.
        float dt = Time.deltaTime / this.CookingDuration;
        foreach (EumsikGakChae eachFood in Singleton<EumsikJojulja>.Instance.activeFood)
        {
            eachFood.RootApplyToolEffect(dt, GiguHyogwa.BAKEING);
        }
        foreach (LiquidFoodInstance instance in EumsikJojulja.tableLiquidFood)
        {
            instance.RootApplyToolEffect(dt, GiguHyogwa.BAKEING);
        }
    }

    /// <summary>
    /// StartCoroutine runs this up to its first wait immediately, so isClosed and CookingTime are
    /// cleared in the calling frame. The pan slides out 0.5 seconds later, after the hatch has
    /// begun to open.
    /// </summary>
    IEnumerator Open()
    {
        this.isClosed = false;
        isMoving = true;
        this.CookingTime = 0;
        ovenBodyMat.SetTexture("_MainTex", ovenOffTexture);
        Singleton<SoriJojulja>.Instance.PlayEffect(Singleton<PicaSoriJungsim>.Instance.OvenOpen, 0.9f);
        direction = Direction.Down;
        this.prevDirection = Direction.Down;
        targetRotation = 78.5f;

        yield return new WaitForSeconds(0.5f);

        targetPanZOffset = 0.25f;
        isMoving = false;
        yield return null;
    }

    /// <summary>
    /// The pan slides in first, and the hatch starts shutting 0.5 seconds later. Cooking begins one
    /// second after that, when isClosed is set and the lit texture is shown.
    /// </summary>
    IEnumerator Close()
    {
        isMoving = true;
        Singleton<SoriJojulja>.Instance.PlayEffect(Singleton<PicaSoriJungsim>.Instance.OvenClose, 0.3f);
        targetPanZOffset = 0;

        yield return new WaitForSeconds(0.5f);

        Singleton<SoriJojulja>.Instance.PlayEffect(Singleton<PicaSoriJungsim>.Instance.OvenOn, 0.3f);
        direction = Direction.Up;
        this.prevDirection = Direction.Up;
        targetRotation = 0;

        yield return new WaitForSeconds(1f);

        this.isClosed = true;
        ovenBodyMat.SetTexture("_MainTex", ovenOnTexture);
        isMoving = false;
        yield return null;
    }
    /// <summary>
    /// Waits 0.6 seconds, then unpins each table food that has an ObeunFood component.
    /// </summary>
    IEnumerator FinishRigid()
    {
        yield return new WaitForSeconds(0.6f);
        foreach (EumsikGakChae eachFood in Singleton<EumsikJojulja>.Instance.GetTableFood())
        {
            if ((eachFood.Object.GetComponent<ObeunFood>()) != null)
            {
                ObeunFood foodCom = eachFood.Object.GetComponent<ObeunFood>();
                foodCom.FinishRigid();
            }
        }        
        yield return null;
    }

    IEnumerator SetRigid()
    {
        foreach (EumsikGakChae eachFood in Singleton<EumsikJojulja>.Instance.GetTableFood())
        {
            if ((eachFood.Object.GetComponent<ObeunFood>()) != null)
            {
                ObeunFood foodCom = eachFood.Object.GetComponent<ObeunFood>();

                foodCom.SetRigid();
            }
        }
        yield return null;
    }

    //auto spawn food
    IEnumerator DelaySpawnFoodCo()
    {
        // After one second, if autoFoodImport is anything other than -1, that food is spawned on
        // the tray and then moved into place.
        yield return new WaitForSeconds(1f);

        if (Singleton<GiguLoader>.Instance.autoFoodImport != -1)
        {
            Singleton<SunbanJojulja>.Instance.SpawnTrayFood(Singleton<GiguLoader>.Instance.autoFoodImport);
            StartCoroutine(SpawnFoodCo());
        }
        yield return null;
    }
    IEnumerator SpawnFoodCo()
    {
        // Waits until the end of the frame so the newly spawned food is in the table lists. All
        // solid table food is moved to the spawn point and dropped, but only the first liquid.
        yield return new WaitForEndOfFrame();
        if (Singleton<EumsikJojulja>.Instance.tableFood.Count > 0)
        {
            foreach (EumsikGakChae gc in Singleton<EumsikJojulja>.Instance.tableFood)
            {
                gc.Object.trans.position = Singleton<GiguJojulja>.Instance.spawnPos.position;
                gc.Object.drag.ReleaseTouch(false);
            }
        }
        if (Singleton<EumsikJojulja>.Instance.tableLiquidFood.Count > 0)
        {
            LiquidFoodInstance lgc = Singleton<EumsikJojulja>.Instance.tableLiquidFood[0];
            lgc.Object.trans.position = Singleton<GiguJojulja>.Instance.spawnPos.position;
            lgc.Object.drag.ReleaseTouch(false);
        }
        yield return null;
    }

}
