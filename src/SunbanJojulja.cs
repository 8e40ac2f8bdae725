/*
 * Runs the serving tray. It slides a shelf of plates up and down, lets held foods, liquids and
 * cups be dragged over the tray and dropped onto the nearest plate, and lowers the game camera in
 * step with the shelf. Start registers OnTouch under the TRAY priority and builds three plates.
 * OnTouch starts a carry when a used touch is held over the tray and finishes it on release, while
 * Update slides the shelf and moves the carried items every frame. foodTouch ties these together:
 * OnTouch sets it on pickup and clears it on drop, and Update moves items only while it is set.
 * LateUpdate then gives the plates one shared render-queue counter in list order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SunbanJojulja : Singleton<SunbanJojulja>
{
    /// <summary>
    /// Plates in creation order. SpawnTrayFood uses the list index as the plate number.
    /// </summary>
    private List<SunbanJubsi> plates;
    /// <summary>
    /// Items currently selected for carrying. A count of exactly one takes the single-item path,
    /// and a count above one takes the group path.
    /// </summary>
    public List<EumsikMulchae> selFgoGrp;
    /// <summary>
    /// Members of selFgoGrp that have been set floating for a group carry. OnTouch adds to it and
    /// clears it on drop, and ReleaseLqdTouch also empties it.
    /// </summary>
    public List<EumsikMulchae> activeSelFgoGrp;
    public LiquidFoodGameObject selLiquid;
    public LiquidFoodGameObject activeLiquid;
    /// <summary>
    /// Set only while the tray is closed, to a held touch that passes OpenTouchFilter. It is
    /// dropped on release or once the filter fails.
    /// </summary>
    private MTouch openTouch;
    /// <summary>
    /// The touch that carries the current food, group, liquid or cup. Update moves the items only
    /// while it is non-null.
    /// </summary>
    private MTouch foodTouch;
    /// <summary>
    /// The first press on the tray collider. It stays held until release or LoseScrollTouch, and
    /// while it is set a press outside the tray does not close the tray.
    /// </summary>
    private MTouch scrollTouch;

    public Transform TrayItem43;
    public Transform TrayItem;
    public Transform PlateHolder;
    public Transform ScreenLeftSide;
    public Transform TrayShelf;
    public Transform TrayShelfGeo;
    public Transform TrayStuffHolder;
    public Transform TempSpotHolder;
    public Collider TrayCollider;
    public Collider TrayButtonCollider;
    public GameObject TrayCupPrefab;
    public GameObject PlatePrefab;
    public GameObject TempSpotPrefab;
    public GameObject TrayFoodPrefab;
    public GameObject TrayLiquidFoodPrefab;
    public GameObject TrayLiquid;
    public GameObject TrayLiquidFoodgo;
    private EumsikMulchae currentFoodGameObject;
    private JewsergiCup currentJewsergiCup;
    public int TrayLayer;
    private float trayOrgY;
    /// <summary>
    /// Shelf height when closed. Start sets it 0.05 above trayOrgY.
    /// </summary>
    private float trayHiddenY;
    public float CondimentWidth;
    private float holderTargetX;
    private float screenLeftSideX;
    private Vector3 orgScrollPos;
    private float trayLength;
    private float plateHolderOrgX;
    private float holderOrgX;
    private float orgHolderX;
    private float str;
    public float depthLen;
    private Vector3 scrollLastPos;
    public float trayMin;
    public float trayMax;
    public float camScrollY = 0.05f;
    /// <summary>
    /// FindAvailablePlateForFood returns no plate once the plate count reaches this value.
    /// </summary>
    private int maximumPlates = 6;
    /// <summary>
    /// Read by Update for the shelf target, by OnTouch to gate pickups, and by
    /// tongDecoEumsikSpawner to move its collider.
    /// </summary>
    public bool IsClosed = true;

    private void Start()
    {
        TouchSystem.Instance.AddTouchDelegate(OnTouch, TouchWoosun.TRAY);
        plates = new List<SunbanJubsi>();
        selFgoGrp = new List<EumsikMulchae>();
        activeSelFgoGrp = new List<EumsikMulchae>();
        trayOrgY = TrayShelf.localPosition.y;
        // The hidden height is 0.05 above the original height, and the shelf starts there, so the
        // tray begins closed.
        trayHiddenY = trayOrgY + 0.05f;
        Vector3 localPosition = TrayShelf.localPosition;
        localPosition.y = trayHiddenY;
        TrayShelf.localPosition = localPosition;
        trayLength = 20;
        // This reads the z component of the holder's local position, and holderTargetX adds
        // CondimentWidth to it.
        holderOrgX = TrayStuffHolder.localPosition.z;
        plateHolderOrgX = PlateHolder.transform.localPosition.x;
        holderTargetX = holderOrgX + CondimentWidth;
        // Screens narrower than 3:2, such as 4:3 at about 1.33, get the alternate tray item and
        // plates moved 0.015 along local z.
        if (SunbanCamera.Instance.getCam().aspect < 1.5)
        {
            TrayItem.gameObject.SetActive(false);
            TrayItem43.gameObject.SetActive(true);
          
            PlateHolder.transform.localPosition += new Vector3(0.0f, 0.0f, -0.015f);
        }

        // Three plates are created at startup, each placed after the previous one.
        AddPlate();
        AddPlate();
        AddPlate();
    }

    private void AddPlate()
    {
        GameObject plateObject = UnityEngine.Object.Instantiate(PlatePrefab);
        SunbanJubsi plate = plateObject.GetComponent<SunbanJubsi>();
        plateObject.transform.parent = PlateHolder;
        // The x offset is computed before the plate joins the list, so plates land at 0, 0.045 and
        // 0.09 with the wide spacing.
        plateObject.transform.localPosition = new Vector3(this.TotalSpotsWidth(), 0.0f, 0.0f);
        this.plates.Add(plate);
        this.RecomputeTrayLength();
    }

    private float TotalSpotsWidth()
    {
        // Spacing between plate centres. It is tighter on screens narrower than 3:2.
        float plateSpacing = 0.045f;
        if (SunbanCamera.Instance.getCam().aspect < 1.5)
            plateSpacing = 0.04f;
        // Example: three plates at 4:3 give 3 × 0.04 = 0.12.
        return this.plates.Count * plateSpacing;
    }

    private void RecomputeTrayLength()
    {
        // Tray length is the holder's original x plus the width taken by the plates. AddPlate
        // refreshes it after every new plate.
        trayLength = plateHolderOrgX + TotalSpotsWidth();
    }
    /// <summary>
    /// Lets another component drop the scroll touch, so the next OnTouch can take a new press.
    /// </summary>
    internal void LoseScrollTouch()
    {
        scrollTouch = null;
    }

    /// <summary>
    /// Scans every plate in a single pass and keeps the one nearest to p. On equal distances the
    /// earlier plate wins, and with no plates the result is null.
    /// </summary>
    private SunbanJijum FindClosestPlate(Vector3 p, List<SunbanJijum> ignores = null)
    {
        SunbanJijum result = null;
        float closestDistance = float.MaxValue;
        foreach (SunbanJubsi plate in plates)
        {
         
            float magnitude = (p - plate.transform.position).magnitude;
            if (magnitude < closestDistance && (ignores == null || !ignores.Contains(result)))
            {
                result = plate;
                closestDistance = magnitude;
            }
        }
        return result;
    }

    /// <summary>
    /// Both public helpers pass an empty ignore list, so they return the plate nearest the point
    /// whether or not it already holds items. The food argument is not read.
    /// </summary>
    public SunbanJijum FindClosestAvailablePlateForFood(EumsikGakChae food, Vector3 point)
    {
        List<SunbanJijum> ignores = new List<SunbanJijum>();

        return FindClosestPlate(point, ignores);
    }

    public SunbanJijum FindClosestAvailablePlateForLiquid(Vector3 point)
    {
        List<SunbanJijum> ignores = new List<SunbanJijum>();

        return FindClosestPlate(point, ignores);
    }
    
    /// <summary>
    /// Gives no plate once the plate count reaches maximumPlates (6); otherwise the first plate
    /// with no food and no liquid, or null if all are in use.
    /// </summary>
    private SunbanJijum FindAvailablePlateForFood()
    {
        
        // The first plate in list order that holds neither food nor liquid is used. When none is
        // free, or the plate count has reached maximumPlates, the result is null.
        List<SunbanJijum> ignores = new List<SunbanJijum>();
        SunbanJijum trayForFood = null;
        if (plates.Count < maximumPlates)
        {
            trayForFood = FindEmptySpot();
            if (trayForFood == null) {
                return null;
            }
            
            return trayForFood;

        }
        else {
            return trayForFood;
        }
    }

    /// <summary>
    /// Walks the plates in order and stops at the first one whose food and liquid lists are both
    /// empty.
    /// </summary>
    public SunbanJijum FindEmptySpot()
    {

            List<SunbanJijum> ignores = new List<SunbanJijum>();
            SunbanJijum result = null;

            using (List<SunbanJubsi>.Enumerator enumerator = plates.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    SunbanJijum jubsi = enumerator.Current;
                    if (jubsi.GetTrayFoods().Count == 0 && jubsi.GetTrayLiquids().Count == 0) {
                        result = jubsi;
                        break;
                    }
                }
            }
            return result;

    }

    /// <summary>
    /// Counts plates that hold at least one food or liquid. The else-if counts a plate with both
    /// only once.
    /// </summary>
    public int GetAvailableSpotCount()
    {
        int usedPlateCount = 0;

        using (List<SunbanJubsi>.Enumerator enumerator = plates.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                SunbanJubsi plate = enumerator.Current;
                if (plate.GetTrayFoods().Count != 0)
                    usedPlateCount++;
                else if (plate.GetTrayLiquids().Count != 0)
                    usedPlateCount++;
            }
        }
        return usedPlateCount;
    }

    /// <summary>
    /// Stops the single carried food floating and forgets it. foodTouch is left alone; OnTouch
    /// clears it on release.
    /// </summary>
    private void ReleaseFoodTouch()
    {
        if (currentFoodGameObject != null)
            currentFoodGameObject.StopFloat();
        currentFoodGameObject = null;
    }

    /// <summary>
    /// Stops every group member floating but keeps the list. The drop path in OnTouch clears it
    /// afterwards.
    /// </summary>
    private void ReleaseFoodGrpTouch()
    {
        if (activeSelFgoGrp.Count == 0)
            return;

        using (List<EumsikMulchae>.Enumerator enumerator = activeSelFgoGrp.GetEnumerator())
        {
            while (enumerator.MoveNext())
                enumerator.Current.StopFloat();
        }
    }

    /// <summary>
    /// Empties the active group first, then stops and forgets the carried liquid if there is one.
    /// </summary>
    private void ReleaseLqdTouch()
    {
        activeSelFgoGrp.Clear();
        if (activeLiquid == null)
            return;
        activeLiquid.StopFloat();
        activeLiquid = null;
    }

    private void ReleaseJewsergiCupTouch()
    {
        if (currentJewsergiCup != null)
            currentJewsergiCup.StopFloat();
        currentJewsergiCup = null;
    }
    
    /// <summary>
    /// Places each table food on a free plate in turn and stops at the first food that finds none.
    /// The plate lookup runs twice per food, and both calls return the same plate because nothing
    /// changes in between.
    /// </summary>
    public void AddTableFood()
    {
        foreach (EumsikGakChae tableFood in Singleton<EumsikJojulja>.Instance.GetTableFood())
        {
            if (FindAvailablePlateForFood() != null)
                FindAvailablePlateForFood().AddFood(tableFood, 0.0f, false, false);
            else
                break;
        }
    }

    /// <summary>
    /// plates[plateNum] throws if the number is outside the plate list.
    /// </summary>
    public void SpawnTrayFood(int plateNum)
    {

        SunbanJubsi jubsi = plates[plateNum];

        // Walks backwards because DetachFood removes the entry from the list being indexed, which
        // would skip items in a forward walk.
        for (int index = jubsi.GetTrayFoods().Count - 1; index >= 0; --index)
        {
            SunbanEumsik trayFood = jubsi.GetTrayFoods()[index];
            MTouch touch = new MTouch();
            
            trayFood.Spot.DetachFood(trayFood);
            // The food is respawned through its own spot with a fresh touch before the tray copy's
            // game object is destroyed.
            trayFood.Spot.SpawnFoodI(trayFood, touch);
            
            UnityEngine.Object.Destroy(trayFood.gameObject);
        }
        for (int index = jubsi.GetTrayLiquids().Count - 1; index >= 0; --index)
        {
            TrayLiquidFood trayLiquid = jubsi.GetTrayLiquids()[index];
            MTouch touch = new MTouch();
            // Liquids follow the same order as foods: detach, respawn with a fresh touch, then
            // destroy the tray object.
            trayLiquid.Spot.DetachLiquid(trayLiquid);
            trayLiquid.Spot.SpawnLiquidI(trayLiquid, touch);
            touch = null;
            UnityEngine.Object.Destroy(trayLiquid.gameObject);
        }
    }

    public void Close()
    {
        IsClosed = true;
    }

    public void Open()
    {
        IsClosed = false;
    }

    /// <summary>
    /// Clears the carry state only when the given touch is the one carrying food. Any other touch
    /// is ignored.
    /// </summary>
    internal void ReleaseTouch(MTouch touch)
    {
        if (foodTouch != touch)
            return;
        currentFoodGameObject = null;
        foodTouch = null;
    }

    private void LateUpdate()
    {
        // One counter is passed by reference through every plate, so each plate continues from the
        // value the previous plate left.
        int startingQueue = EumsikJojulja.MaxRenderQueue;
        using (List<SunbanJubsi>.Enumerator enumerator = plates.GetEnumerator())
        {
            while (enumerator.MoveNext())
                enumerator.Current.Render(ref startingQueue);
        }
    }

    private void Update()
    {
        Vector3 localPosition = TrayShelf.localPosition;
        // Eases the shelf 10 × deltaTime of the remaining gap each frame. It heads for the hidden
        // height when closed and for 0.015 above the original height when open.
        localPosition.y = Mathf.Lerp(localPosition.y, IsClosed ? trayHiddenY : trayOrgY + 0.015f, Time.deltaTime * 10f);
        TrayShelf.localPosition = localPosition;
        if (foodTouch != null)
        {
            if (currentFoodGameObject != null)
            {
                // If the touch leaves the tray collider, the item is released in place instead of
                // following the finger.
                if (!TouchFilter(foodTouch))
                {
                    ReleaseFoodTouch();
                }
                else
                {
                    // Carried items float at the distance from the game camera to the tray
                    // geometry, less 0.05. The cup uses 0.03 instead.
                    float depth = (TrayShelfGeo.position - Singleton<GameCamera>.Instance.transform.position).magnitude;


                    currentFoodGameObject.FloatTo(foodTouch.ScreenPositionAtDepthOnCameraPlane(depth - 0.05f, SunbanCamera.Instance.getCam()));
                }
            }
            // The group path runs only for more than one active item and moves every item of
            // selFgoGrp to the same point.
            if (activeSelFgoGrp.Count > 1)
            {
                float depth = (TrayShelfGeo.position - Singleton<GameCamera>.Instance.transform.position).magnitude;
                if (!TouchFilter(foodTouch))
                {
                    ReleaseFoodGrpTouch();
                }
                else
                {
                    using (List<EumsikMulchae>.Enumerator enumerator = selFgoGrp.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                            enumerator.Current.FloatTo(foodTouch.ScreenPositionAtDepthOnCameraPlane(depth - 0.05f, SunbanCamera.Instance.getCam()));
                    }
                }
            }
            if (activeLiquid != null)
            {

                float depth = (TrayShelfGeo.position - Singleton<GameCamera>.Instance.transform.position).magnitude;
                if (!TouchFilter(foodTouch))
                {
                    ReleaseLqdTouch();
                }
                else
                {
                    activeLiquid.FloatTo(foodTouch.ScreenPositionAtDepthOnCameraPlane(depth - 0.05f, SunbanCamera.Instance.getCam()));
                }
            }
            if (currentJewsergiCup != null)
            {
                if (!TouchFilter(foodTouch))
                {
                    ReleaseJewsergiCupTouch();
                }
                else
                {
                    float depth = (TrayShelfGeo.position - Singleton<GameCamera>.Instance.transform.position).magnitude;

                    currentJewsergiCup.FloatTo(foodTouch.ScreenPositionAtDepthOnCameraPlane(depth - 0.03f, SunbanCamera.Instance.getCam()));
                }
            }
        }
        // t tracks how far the shelf is from the closed height, as a fraction of the 0.05 travel.
        // When fully closed, t is 1 − 0.05/0.05 = 0. When open at trayOrgY + 0.015, t is 1 −
        // 0.015/0.05 = 0.7.
        float t = 1f - Mathf.Abs(localPosition.y - trayOrgY) / Mathf.Abs(trayOrgY - trayHiddenY);
        if (Singleton<GameCamera>.Instance != null)
        {
            // The scale falls back to 1 when no tool controller instance exists.
            float camDownOffsetScale = Singleton<GiguJojulja>.Instance != null ? Singleton<GiguJojulja>.Instance.trayCamDownOffsetScale : 1f;
            // Example: when open, with the default camScrollY and a scale of 1, the camera is
            // moved by 0.7 × 0.05 = 0.035.
            Singleton<GameCamera>.Instance.MoveY(t * this.camScrollY * camDownOffsetScale);
        }
    }
    private void OnTouch(List<MTouch> touches)
    {
        // A press on the tray button must not close the tray, because the button handles that
        // press itself.
        bool noTrayButtonPress = TouchSystem.FilterTouch(touches, MTouchState.Press, new TouchSystem.TouchCondition(TouchButtonFilter), true) == null;
        bool pressOutsideTray = TouchSystem.FilterTouch(touches, MTouchState.Press, new TouchSystem.TouchCondition(TouchOutsideFilter), true) != null;
        if (noTrayButtonPress && pressOutsideTray && scrollTouch == null)
        {
            using (List<MTouch>.Enumerator enumerator = touches.GetEnumerator())
            {
                int itemHitCount = 0;
                while (enumerator.MoveNext())
                {
                    MTouch current = enumerator.Current;
                    // Every touch in the list is raycast, not only presses. A hit on any food or
                    // cup component keeps the tray open.
                    foreach (RaycastHit raycastHit in Physics.RaycastAll(current.ToRay()))
                    {
                        if (raycastHit.transform.GetComponent<EumsikMulchae>() != null || raycastHit.transform.GetComponent<JewsergiCup>() != null)
                            ++itemHitCount;
                    }
                }
                // The tray closes only when it is open and nothing carried was hit. The tray
                // button plays its animation so it matches the closed state.
                if (itemHitCount == 0 && !IsClosed) {
                    Singleton<GuiJojulja>.Instance.trayRootButton.GetComponent<TrayButton>().trayP.transform.GetComponent<Animation>().Play("buttonAnim");
                    Close();
                }
            }
        }
        if (IsClosed && this.openTouch == null)
            this.openTouch = TouchSystem.FilterTouch(MTouchState.Hold, new TouchSystem.TouchCondition(this.OpenTouchFilter), true);
        if (this.openTouch != null && (this.openTouch.State == MTouchState.Release || !this.OpenTouchFilter(this.openTouch)))
                this.openTouch = null;
        // Pickups start only when nothing is carried and the tray is open. Touches must be held,
        // marked used, and over the tray collider.
        if (foodTouch == null && !IsClosed)
        {
            foreach (MTouch touch in touches)
            {
                if (this.TouchFilter(touch) && touch.State == MTouchState.Hold && touch.Used)
                {
                    // Each selected item not already in the active group is added and set floating
                    // once.
                    if (this.selFgoGrp.Count > 1)
                    {
                        using (List<EumsikMulchae>.Enumerator enumerator = this.selFgoGrp.GetEnumerator())
                        {
                            while (enumerator.MoveNext())
                            {
                                EumsikMulchae current = enumerator.Current;
                                if (!this.activeSelFgoGrp.Contains(current))
                                {
                                    this.activeSelFgoGrp.Add(current);
                                    current.StartFloat(this.TrayLayer);
                                }
                            }
                        }
                        this.foodTouch = touch;
                    }
                    if (this.selFgoGrp.Count == 1)
                    {
                        this.currentFoodGameObject = this.selFgoGrp[0];
                        this.currentFoodGameObject.StartFloat(this.TrayLayer);
                        this.foodTouch = touch;
                    }
                    // A selected liquid and a cup on the touch's user data are checked
                    // independently, so several kinds can be picked up by the same touch.
                    if (this.selLiquid != null)
                    {
                        this.activeLiquid = this.selLiquid;
                        this.selLiquid.StartFloat(this.TrayLayer);
                        this.foodTouch = touch;
                    }
                    JewsergiCup cup = touch.UserData as JewsergiCup;
                    if (cup != null)
                    {
                        this.currentJewsergiCup = cup;
                        this.foodTouch = touch;
                        cup.StartFloat(this.TrayLayer);
                    }
                }
            }
        }
        else if (this.foodTouch != null && this.foodTouch.State == MTouchState.Release)
        {
            // Taken before the plates destroy the carried foods, which leave selFgoGrp.
            bool carrying = this.selFgoGrp.Count > 0 || this.foodTouch.UserData is JewsergiCup || this.activeLiquid != null;
            // Each group member goes onto the plate nearest its own position.
            if (this.selFgoGrp.Count > 1)
            {
                foreach (EumsikMulchae activeSelFgo in this.activeSelFgoGrp)
                {
                    SunbanJijum trayForFood = this.FindClosestAvailablePlateForFood(activeSelFgo.Instance, activeSelFgo.trans.position);
                    trayForFood.AddFood(activeSelFgo, 0.0f, 0.0f, false, false);
                }
                this.ReleaseFoodGrpTouch();
                this.activeSelFgoGrp.Clear();
            }
            if (this.selFgoGrp.Count == 1)
            {
                SunbanJijum availablePlateForFood = this.FindClosestAvailablePlateForFood(this.selFgoGrp[0].Instance, this.selFgoGrp[0].trans.position);
                availablePlateForFood.AddFood(this.selFgoGrp[0], 0.0f, 0.0f, false, false);
                this.ReleaseFoodTouch();
            }
            if (this.foodTouch.UserData is JewsergiCup)
            {
                JewsergiCup jewsergiCup = this.foodTouch.UserData as JewsergiCup;
                // A cup is emptied onto the nearest plate only when it is filled. Its filling is
                // then reset, and the cup is released either way.
                if (jewsergiCup.cw.IsFilled())
                {
                    SunbanJijum plateForLiquid = this.FindClosestAvailablePlateForLiquid(jewsergiCup.transform.position);
                    plateForLiquid.AddLiquidFood(jewsergiCup.Instance, 0.0f);
                    jewsergiCup.cw.InitFilling();
                }
                this.ReleaseJewsergiCupTouch();
            }
            if (this.activeLiquid != null)
            {
                SunbanJijum plateForLiquid = this.FindClosestAvailablePlateForLiquid(this.activeLiquid.transform.position);
                Color color = this.activeLiquid.Instance.GetColor();
                plateForLiquid.AddLiquidFood(this.activeLiquid.Instance, this.activeLiquid, 0.0f);
                this.ReleaseLqdTouch();
            }
            // foodTouch is cleared only if something was being carried when the release began.
            // Otherwise the release leaves it set.
            if (carrying)
                this.foodTouch = null;
        }
        if (this.scrollTouch == null)
        {
            // The first press over the tray collider becomes the scroll touch and is marked used.
            this.scrollTouch = TouchSystem.FilterTouch(MTouchState.Press, new TouchSystem.TouchCondition(this.TouchFilter), false);
            if (this.scrollTouch != null)
            {
                this.scrollTouch.Used = true;
                float depth = (TrayShelfGeo.position - SunbanCamera.Instance.transform.position).magnitude;
                // Records where the press sits 0.03 in front of the tray and the holder's current
                // z, as the starting point for the scroll.
                this.orgScrollPos = this.scrollTouch.ScreenPositionAtDepthOnCameraPlane(depth - 0.03f, SunbanCamera.Instance.Cam);
                this.orgHolderX = TrayStuffHolder.localPosition.z;
                this.scrollLastPos = Vector3.zero;
            }
        }
        else if (this.scrollTouch.State == MTouchState.Release)
            this.scrollTouch = null;
    }
    /// <summary>
    /// Raycasts up to 1000 units against the tray collider from the tray camera.
    /// </summary>
    private bool TouchFilter(MTouch touch)
    {
        RaycastHit hitInfo;
        return this.TrayCollider.Raycast(touch.ToRay(SunbanCamera.Instance.getCam()), out hitInfo, 1000f);
    }

    /// <summary>
    /// Uses the game camera, unlike TouchFilter. It is true when the press misses the tray
    /// collider.
    /// </summary>
    private bool TouchOutsideFilter(MTouch touch)
    {
        RaycastHit hitInfo;
        return !this.TrayCollider.Raycast(touch.ToRay(Singleton<GameCamera>.Instance.getCam()), out hitInfo, 1000f);
    }
    /// <summary>
    /// Tests the tray button collider from the GUI camera.
    /// </summary>
    protected bool TouchButtonFilter(MTouch touch)
    {
        RaycastHit hitInfo;
        return this.TrayButtonCollider.Raycast(touch.ToRay(Singleton<GUICamera>.Instance.getCam()), out hitInfo, 1000f);
    }

    /// <summary>
    /// Requires a used touch carrying a food whose viewport y is below 0.2.
    /// </summary>
    private bool OpenTouchFilter(MTouch touch)
    {
        return touch.Used && touch.UserData is EumsikMulchae && touch.ViewPortPosition().y < 0.2f;
    }
    /// <summary>
    /// Returns the live list, so callers see and affect the same plates.
    /// </summary>
    public List<SunbanJubsi> getPlates() {
        return this.plates;
    }
}
