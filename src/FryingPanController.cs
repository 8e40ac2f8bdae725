/*
 * Runs a frying pan. It registers with EumsikJojulja so that each spawned food gets a component
 * added and a spawn position computed. It also claims one touch at a time through the touch
 * system. While that touch is held, Update turns its offset from the pan centre into a small
 * target displacement for CollisionRotationPivot, which slides toward the target and returns to
 * rest once it arrives. Every frame the cooking effect is applied to food lying at pan height and
 * the frying sound loop is kept playing. When autoFoodImport is set, SpawnFoodCo moves tray food
 * to the spawn point and swaps unpeeled eggs for a cracked egg that grows in.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class FryingPanController : Singleton<FryingPanController>
{
    public Transform PanTransform;
    /// <summary>
    /// Pan radius in world units, used to keep spawned food inside the pan rim.
    /// </summary>
    public float PanRadius;

    public GiguBupoom ComponentToAttach;

    public Transform CollisionRotationPivot;
    [HideInInspector]
    public Vector3 CollisionReactionMovement;
    public GiguHyogwa CookingEffect;
    /// <summary>
    /// Seconds over which the per-frame cooking amounts add up to 1, since each frame passes
    /// deltaTime/CookingDuration.
    /// </summary>
    public float CookingDuration = 10f;
    float startTime;

    private EumsikJojulja EumsikJojulja;

    Vector3 originalCollisionPos;
    Vector3 targetPosition;
    Quaternion originalCollisionRot;
    Quaternion targetRotation;

    /// <summary>
    /// The one touch this pan owns; null while no touch is claimed.
    /// </summary>
    protected MTouch touch;
    protected Vector3 prevPos;

    protected bool limitParticles;
    private float panArea;
    private Vector3 reactV;

    public bool liquidFilling = false;

    public SoriJeryo fryingLoop;

    void Start()
    {    startTime = Time.time; 
        EumsikJojulja = Singleton<EumsikJojulja>.Instance;
        // These subscriptions are removed in OnDestroy so the food controller never calls a
        // destroyed pan.
        EumsikJojulja.OnFoodGameObjectSpawned += new EumsikJojulja.OnFoodGameObjectSpawnedHandler(OnFoodGameObjectSpawned);
        EumsikJojulja.OnComputeFoodSpawnPosition += new EumsikJojulja.ComputeFoodPositionHandler(ComputeFoodSpawnPosition);
        Singleton<TouchSystem>.Instance.AddTouchDelegate(OnTouch, TouchWoosun.LAST);

        // Rest pose of the pivot, captured before any movement; Update returns the pivot here
        // after each reaction.
        originalCollisionPos = CollisionRotationPivot.position;
        targetPosition = originalCollisionPos;
        originalCollisionRot = CollisionRotationPivot.rotation;
        targetRotation = originalCollisionRot;
        panArea = Mathf.PI * (Mathf.Pow(PanRadius, 2f));


        // -1 means no food import was requested for this scene load.
        if (Singleton<GiguLoader>.Instance.autoFoodImport != -1)
        {
            Singleton<SunbanJojulja>.Instance.SpawnTrayFood(Singleton<GiguLoader>.Instance.autoFoodImport);
            StartCoroutine(SpawnFoodCo());
        }
    }

    void OnTouch(List<MTouch> touches)
    {
        // While a touch is owned, all others are ignored; on its release the slot is cleared and a
        // new press can be claimed on a later call.
        if (touch != null)
        {
            if (touch.State != MTouchState.Release)
                return;
            else
                touch = null;
        }
        else
        {
            foreach (MTouch nt in touches)
            {
                RaycastHit hit = new RaycastHit();
                Collider col = Singleton<GuiJojulja>.Instance.trayRootButton.GetComponent<TrayButton>().col;
                // Presses that hit the tray button's collider, cast through the GUI camera up to
                // 1000 units, are left to the button.
                bool isNotOnTrayButton = !col.Raycast(nt.ToRay(Singleton<GUICamera>.Instance.getCam()), out hit, 1000f);

                if (!nt.Used && nt.State == MTouchState.Press && isNotOnTrayButton)
                { if (!nt.Used)
                    {Singleton<SoriJojulja>.Instance.PlayEffect(Singleton<PicaSoriJungsim>.Instance.MovementInPan, 0.3f, -1);
                        touch = nt;
                        // Marking the touch Used stops this loop, and other handlers that check
                        // Used, from taking it again.
                        touch.Used = true;
                        prevPos = touch.ScreenPositionAtDepthOnPlane(0f);
                        break;
                    }
                }
            }
        }
    }
    public void OnDestroy()
    {
        if (Singleton<TouchSystem>.Instance != null)
        {
            Singleton<TouchSystem>.Instance.RemoveTouchDelegate(OnTouch);
        }

        if (EumsikJojulja != null)
        {
            EumsikJojulja.OnFoodGameObjectSpawned -= OnFoodGameObjectSpawned;
            EumsikJojulja.OnComputeFoodSpawnPosition -= ComputeFoodSpawnPosition;
        }
        // The loop is silenced and the oil-bubble particles are parked at the origin when the pan
        // goes away.
        fryingLoop.Source.volume = 0;
        Singleton<ParticleHub>.Instance.huraiOilbubble.trans.position = Vector3.zero;
    }
    public void ReactToMovement(Vector3 speed)
    {
        // The value is a displacement from the rest position, not a velocity; Update resets the
        // target once the pivot arrives.
        targetPosition = speed;
        targetPosition = originalCollisionPos + targetPosition;
    }

    private void OnFoodGameObjectSpawned(EumsikMulchae fgo)
    {
        // AddComponent(Type) creates a fresh component of the same runtime type, so field values
        // set on ComponentToAttach are not carried over.
        fgo.gameObject.AddComponent(ComponentToAttach.GetType());
    }

    void OnLiquidObjectSpawned(LiquidFoodGameObject fgo)
    {
    }

    public void Update()
    {
        CollisionRotationPivot.position = Vector3.Slerp(CollisionRotationPivot.position, targetPosition, Time.deltaTime * 15f);
        // Once within 0.01 units of its target, the pivot is sent back toward the rest position,
        // so each reaction is a short push and return.
        if (Vector3.Distance(CollisionRotationPivot.position, targetPosition) < 0.00999999977648258)
        {
            targetPosition = originalCollisionPos;
        }

        if (touch != null)
        {
            Vector3 t;
            t = touch.ScreenPositionAtCPosOnPlaneY(PanTransform.position);
            // Horizontal offset of the touch from the pan centre, with y dropped.
            Vector3 dis = (t - PanTransform.position).NewY(0);
            float distance = dis.magnitude;
            // Each axis is remapped with range arguments 0..0.15 to 0..0.01, so large finger
            // motions become small pivot displacements.
            dis.x = MathHelper.Remap(dis.x, 0, 0.15f, 0, 0.01f);
            dis.z = MathHelper.Remap(dis.z, 0, 0.15f, 0, 0.01f);
            ReactToMovement(dis);
            CollisionReactionMovement = dis;

            // This runs after the offset is recomputed each frame. With a fixed step of 0.02 s the
            // reduction is 0.4 units, so any offset shorter than that becomes zero while held.
            if (touch.State == MTouchState.Hold)
                CollisionReactionMovement = Vector3.MoveTowards(CollisionReactionMovement, Vector3.zero, 20 * Time.fixedDeltaTime);
        }
        else
        {
            CollisionReactionMovement = Vector2.zero;
        }

        ApplyCookingEffect();
        // The returned loop is stored and passed back next frame, so the same loop is reused
        // rather than restarted.
        fryingLoop = Singleton<SoriJojulja>.Instance.PlayLoop(Singleton<PicaSoriJungsim>.Instance.FryingLoop, fryingLoop, 0.6f, 1f);
    }

    /// <summary>
    /// Starts from the food's centre and makes a single pass over the active food. For each other
    /// food whose world bounds overlap, it proposes a point pushed away from that food's centre and
    /// averages the proposals. The result is then snapped inside the pan and the centre offset is
    /// removed.
    /// </summary>
    Vector3 ComputeFoodSpawnPosition(EumsikMulchae fgo)
    {
        float depth = fgo.trans.position.z;
        Vector2 centerOffset = fgo.GetCenter();
        Vector2 point = fgo.trans.position.New2() + centerOffset;
        Vector3 pos = point;

        for (int j = 0; j < 1; j++)
        {
            // The new food's root bounds are moved so they are centred on the candidate position
            // rather than on its current transform.
            Bounds rootBounds_inWorld = new Bounds(fgo.trans.TransformPoint(fgo.Instance.rootAABBCenter) - fgo.trans.position + pos,
                                                fgo.Instance.rootAABBSize.UnitaryMul(fgo.Scale));
            Vector3 offset = Vector3.zero;
            int offsetCount = 0;
            for (int i = 0; i < EumsikJojulja.activeFood.Count; ++i)
            {
                EumsikGakChae f = EumsikJojulja.activeFood[i];
                EumsikMulchae foodObject = f.Object;
                if (foodObject == null || foodObject == fgo)
                    continue;

                Bounds rootBounds_inWorld_inner = new Bounds(
                    foodObject.trans.TransformPoint(f.rootAABBCenter),
                    f.rootAABBSize.UnitaryMul(foodObject.Scale));

                if (rootBounds_inWorld.Intersects(rootBounds_inWorld_inner) == false)
                    continue;


                // Push distance is half the sum of the two bounds' larger x/y extents: two foods
                // each 0.2 across give (0.2+0.2)*0.5=0.2 from pos.
                offset += pos + (rootBounds_inWorld.center - rootBounds_inWorld_inner.center).normalized * (float)((Mathf.Max(rootBounds_inWorld_inner.size.x, rootBounds_inWorld_inner.size.y)
                    + Mathf.Max(rootBounds_inWorld.size.x, rootBounds_inWorld.size.y)) * 0.5);

                ++offsetCount;
            }

            // With no overlaps the starting centre is kept unchanged.
            if (offsetCount == 0)
                break;

            pos = offset / offsetCount;
        }


        // Food size used for snapping: the larger root extent times the x scale.
        float radius = Mathf.Max(fgo.Instance.rootAABBSize.x, fgo.Instance.rootAABBSize.y) * fgo.Scale.x;

        return (SnapPositionToPan(pos.New2(), radius) - centerOffset).New(0);
    }



    /// <summary>
    /// If p lies farther from the pan centre than PanRadius - radius/2, it is pulled straight back
    /// onto that circle. For example, PanRadius 1, radius 0.4 and a point 1.0 out give rad 0.8, so
    /// the point moves 0.2 inward.
    /// </summary>
    Vector2 SnapPositionToPan(Vector2 p, float radius)
    {
        Vector2 pos = p - PanTransform.position.New2();
        float length = pos.magnitude;

        float rad = PanRadius - radius * 0.5f;

        if (length > rad)
        {
            Vector2 offset = pos / length * (length - rad);
            p -= offset;
        }

        return p;
    }

    protected void ApplyCookingEffect()
    {
        float dt = Time.deltaTime / CookingDuration;

        foreach (var f in EumsikJojulja.activeFood)
        {
            // A food with no object is skipped.
            if (f.Object == null)
            {
                continue;
            }

            // Only food lower than 0.1 above the pan's origin counts as touching the pan and gets
            // cooked.
            if (f.Object.transform.position.y < PanTransform.position.y + 0.1f)
            {
                f.RootApplyToolEffect(dt, CookingEffect);
            }
        }
        foreach (var f in EumsikJojulja.tableLiquidFood)
        {
            if (f.Object == null)
            {
                continue;
            }
            if (f.Object.transform.position.y < PanTransform.position.y + 0.1f)
            {
                f.RootApplyToolEffect(dt, CookingEffect);
            }
        }
    }




    IEnumerator SpawnFoodCo()
    {
        // Waits for the end of the frame so the food spawned by SpawnTrayFood in Start is in place
        // before it is moved.
        yield return new WaitForEndOfFrame();

        List<EumsikGakChae> skinOnEggList = new List<EumsikGakChae>();
        if (Singleton<EumsikJojulja>.Instance.tableFood.Count > 0)
            foreach (EumsikGakChae fi in Singleton<EumsikJojulja>.Instance.tableFood)
            {
                // Whole eggs still in their shell are collected for replacement; every other table
                // food is dropped from drag and moved to the spawn point.
                if (fi.OriginBlueprint.Type == EumsikJongryu.EGG && fi.egg__isSkinOff == false && fi.Sliced == false)
                {
                    skinOnEggList.Add(fi);
                }
                else
                {
                    fi.Object.drag.ReleaseTouch(false);
                    fi.Object.trans.position = Singleton<GiguJojulja>.Instance.spawnPos.position;
                }
            }

        if (Singleton<EumsikJojulja>.Instance.tableLiquidFood.Count > 0)
        {
            // Only the first liquid on the table is moved to the spawn point.
            LiquidFoodInstance lq = Singleton<EumsikJojulja>.Instance.tableLiquidFood[0];
            lq.Object.trans.position = Singleton<GiguJojulja>.Instance.spawnPos.position;
            lq.Object.drag.ReleaseTouch(false);
        }

        if (skinOnEggList.Count != 0)
        {
            for (int j = 0; j < skinOnEggList.Count; j++)
            {
                EumsikGakChae f = skinOnEggList[j];
                // The drag touch is cleared before each egg is destroyed.
                f.Object.drag.Touch = null;
                Singleton<EumsikJojulja>.Instance.DestroyFoodGameObject(f.Object);
            }
            GameObject eggObj = GameObject.Instantiate(eggPrefab);
            eggObj.transform.position = Singleton<GiguJojulja>.Instance.spawnPos.position;
            eggObj.GetComponent<Animation>().Play("OpenEgg");
            EumsikGakChae huraiEgg = Singleton<EumsikJojulja>.Instance.CreateFoodInstance(huraiEggInstance);
            // A new MTouch is passed so CreateFood has a touch to bind the egg to; it is released
            // one frame later.
            MTouch trickTouch = new MTouch();
            // The cracked egg appears 0.15 below the spawn point with no rotation.
            Singleton<EumsikJojulja>.Instance.CreateFood(huraiEgg, trickTouch, Singleton<GiguJojulja>.Instance.spawnPos.position + new Vector3(0f, -0.15f, 0f), Quaternion.Euler(0f, 0f, 0f), false, false, 10);
            yield return new WaitForEndOfFrame();
            huraiEgg.Object.drag.ReleaseTouch(false);

            int counter = 0;
            while (counter < 10)
            {
                // The egg grows from 0.3 to 1 in ten steps of 0.07, one every 0.15 s.
                huraiEgg.Object.customRenderScale = Mathf.Lerp(0.3f, 1f, (counter + 1) / 10f);
                counter++;
                yield return new WaitForSeconds(0.15f);
            }
        }
        yield return null;
    }

    public EumsikBoksa huraiEggInstance;
    public GameObject eggPrefab;
}
