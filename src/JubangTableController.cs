/*
 * Rebuilds the table's plate and cup objects from the serving tray's spots whenever GiguLoader
 * raises OnToolDestroyed while the Jubang scene is current, then keeps them rendered in order.
 * SyncTraySpot clears the tray button's plate list, destroys plates spawned earlier, fetches the
 * spots from SunbanJojulja and calls SetPlate, which spawns one object per spot and copies that
 * spot's foods and liquids onto it. nPlates holds every spawned object, while plates holds those
 * that received contents and is what LateUpdate renders. IsJpTableEmpty scans nPlates for
 * contents.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class JubangTableController : Singleton<JubangTableController>
{
    /// <summary>
    /// Spots fetched in SyncTraySpot; SetPlate walks them in list order, and each position becomes
    /// that plate's jplateIdx.
    /// </summary>
    private List<SunbanJubsi> trayPlates;

    /// <summary>
    /// Plates that received food or liquid; only these are rendered in LateUpdate.
    /// </summary>
    private List<JubangPlate> plates;

    /// <summary>
    /// Every plate spawned by SetPlate, whether or not it has contents; its count sets the next
    /// plate's x offset.
    /// </summary>
    private List<JubangPlate> nPlates;

    public Transform JTStuffHolder;

    public GameObject PlatePrefab;

    public GameObject CupPrefab;

    public int JTLayer;

    private float trayOrgY;

    private float trayHiddenY;

    public float CondimentWidth;

    private float holderTargetX;

    private float screenLeftSideX;

    private float trayLength;

    private float plateHolderOrgX;

    private float holderOrgX;

    #region ProcessedFood

    public GameObject JpFoodPrefab;

    public GameObject JpLiquidPrefab;

    #endregion
    
    private void Start()
    {
        this.trayPlates = new List<SunbanJubsi>();
        this.plates = new List<JubangPlate>();
        this.nPlates = new List<JubangPlate>();
        this.holderOrgX = this.JTStuffHolder.localPosition.x;

        // Rebuilds run from this event, so nothing is spawned until a tool is destroyed.
        Singleton<GiguLoader>.Instance.OnToolDestroyed += OnJubangLoaded;
    }

    private void OnJubangLoaded()
    {
        if (Singleton<SceneLoader>.Instance.currentScene == SceneLoader.SceneList.Jubang)
        {
            // Food is moved back to the tray first so the spots read in SyncTraySpot include it.
            Singleton<EumsikJojulja>.Instance.RestoreTableFoodToTray();
            SyncTraySpot();
        }
    }
    
    public void SyncTraySpot()
    {
        // The serving tray's plates are among those rebuilt.
        Singleton<TrayToolButton>.Instance.jplate.Clear();
        if (nPlates.Count != 0)
        {
            DestroyPlate();
        }

        trayPlates = Singleton<SunbanJojulja>.Instance.getPlates();
        SetPlate();
    }

    private void DestroyPlate()
    {
        int plateCount = nPlates.Count;
        // Destroy only marks the objects, so the list is not changed inside this loop; both lists
        // are cleared afterward, so LateUpdate never renders a destroyed plate.
        for (int i = 0; i < plateCount; i++)
        {
            JubangPlate current = nPlates[i];
            UnityEngine.Object.Destroy(current.gameObject);
        }
        this.nPlates.Clear();
        this.plates.Clear();
    }

    public void RemovePlateGrpMember(JubangPlate jplate)
    {
        this.nPlates.Remove(jplate);
    }

    public void SetPlate() {
        int plateIdx = 0;
        foreach (SunbanJubsi spot in this.trayPlates)
        {
            GameObject plateObject;
            // A cup is used only when the spot has no solid food and its first liquid was never
            // baked, boiled, fried or deep-fried; any other liquid in the spot is not checked.
            if (spot.GetTrayFoods().Count == 0 && spot.GetTrayLiquids().Count != 0)
            {
                LiquidFoodInstance trayOne = spot.GetTrayLiquids()[0].Instance;
                if (trayOne.Baked == 0 && trayOne.Boiled == 0 && trayOne.Fryed == 0 && trayOne.DeepFryed == 0)
                {
                    plateObject = GameObject.Instantiate(this.CupPrefab);
                    plateObject.GetComponent<JubangPlateDrag>().isCup = true;
                }
                else
                {
                    plateObject = GameObject.Instantiate(this.PlatePrefab);
                }
            }
            else
            {
                plateObject = GameObject.Instantiate(this.PlatePrefab);
            }

            JubangPlate plate = plateObject.GetComponent<JubangPlate>();
            JubangPlateDrag drag = plateObject.GetComponent<JubangPlateDrag>();
            drag.jplateIdx = plateIdx;

            plateObject.transform.parent = this.JTStuffHolder;
            // The offset is read before the Add below, so plates land at x = 0, -0.22, -0.44 and
            // so on as nPlates grows.
            plateObject.transform.localPosition = new Vector3(-TotalSpotsWidth(), 0f, 0f);
            nPlates.Add(plate);
            if (spot.GetTrayFoods().Count != 0)
            {
                foreach (SunbanEumsik sunbanEumsik in spot.GetTrayFoods())
                {
                    // Sliced food and parsley get a random rotation between -180 and 180 degrees;
                    // all other food is placed at 0.
                    if (sunbanEumsik.Instance.Sliced)
                    {
                        plate.AddFood(sunbanEumsik.Instance, UnityEngine.Random.Range(-180f, 180f), true);
                    }
                    else
                    {
                        if (sunbanEumsik.Instance.OriginBlueprint.Type == EumsikJongryu.PARSLEY)
                        {
                            plate.AddFood(sunbanEumsik.Instance, UnityEngine.Random.Range(-180f, 180f), true);
                        }
                        else
                        {
                            plate.AddFood(sunbanEumsik.Instance, 0f, true);
                        }
                    }
                }
                plates.Add(plate);
            }
            if (spot.GetTrayLiquids().Count != 0)
            {
                LiquidFoodInstance trayOne = spot.GetTrayLiquids()[0].Instance;
                // The first argument is true under the same test that picked the cup prefab above.
                if (trayOne.Baked == 0 && trayOne.Boiled == 0 && trayOne.Fryed == 0 && trayOne.DeepFryed == 0 && spot.GetTrayFoods().Count == 0 )
                {
                    plate.AddLiquidFood(true, spot.GetTrayLiquids()[0].Instance, 0f);
                }
                else
                {
                    plate.AddLiquidFood(false, spot.GetTrayLiquids()[0].Instance, 0f);
                }
                // A spot with both food and liquid adds the same plate to plates a second time
                // here.
                plates.Add(plate);
            }
            plateIdx++;
        }
    }

    private void LateUpdate()
    {
        // The queue value is passed by ref, so each plate starts from whatever value the previous
        // plate's Render left.
        int renderQueue = EumsikJojulja.MaxRenderQueue;
        // Plates destroyed after eating drop out.
        this.plates.RemoveAll(p => p == null);
        foreach (JubangPlate current in this.plates)
        {
            current.Render(ref renderQueue);
        }
    }

    private void SetFood()
    {
    }

    public GameObject CheckHint;

    public void InitHint()
    {
        // The hint is reparented under this controller at its origin, and its pulse restarts from
        // t = 0.
        this.CheckHint.transform.parent = Singleton<JubangTableController>.Instance.transform;
        this.CheckHint.transform.localPosition = Vector3.zero;
        this.CheckHint.transform.GetComponent<JubangViewSelected>().SetTimeZero();
    }

    private float TotalSpotsWidth()
    {
        // Each spawned plate takes 0.22 units; with three plates this returns 0.66.
        return nPlates.Count * 0.22f;
    }
    private void RecomputeTrayLength()
    {
        trayLength = plateHolderOrgX + TotalSpotsWidth();
    }

    public bool IsJpTableEmpty()
    {
        // Only cooked or sliced foods and every liquid are counted, so a table holding only raw,
        // unsliced food, or no plates at all, reports empty.
        var count = 0;
        foreach (var plate in nPlates)
        {
            foreach (var food in plate.JpFoods)
            {
                if (food.Instance.Baked != 0 || food.Instance.Boiled != 0 || food.Instance.Fryed != 0 ||
                    food.Instance.DeepFryed != 0 || food.Instance.Sliced)
                {
                    count++;
                }
            }

            foreach (var liquid in plate.JpLiquidFoods)
            {
                count++;
            }
        }

        return count == 0;
    }
}
