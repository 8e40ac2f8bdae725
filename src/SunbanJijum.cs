using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One spot on the tray shelf (base of SunbanJubsi). It keeps the tray foods and liquids placed on
/// it, makes tray items from a food, a liquid or a colour, hands them back to an open tool, and
/// draws them.
/// </summary>
public abstract class SunbanJijum : MonoBehaviour
{
    protected List<SunbanEumsik> TrayFoods = new List<SunbanEumsik>();
    protected List<TrayLiquidFood> TrayLiquidFoods = new List<TrayLiquidFood>();

    // Layers the tools give their own foods (CreateFood ... 10) and liquids (LiquidDrag, 13).
    const int ToolFoodLayer = 10;
    const int ToolLiquidLayer = 13;

    public List<SunbanEumsik> GetTrayFoods()
    {
        return TrayFoods;
    }

    public List<TrayLiquidFood> GetTrayLiquids()
    {
        return TrayLiquidFoods;
    }

    /// <summary>
    /// A food with no object of its own (the dining table's, on the way to the kitchen) goes
    /// straight to the spot's centre.
    /// </summary>
    public virtual SunbanEumsik AddFood(EumsikGakChae food, float extraRotation, bool isJubangTableFood, bool fastMove)
    {
        return MakeTrayFood(food, extraRotation, 0f);
    }

    public abstract SunbanEumsik AddFood(EumsikMulchae fgo, float extraRotation = 0f, float extraPosition = 0f, bool isJubangTableFood = false, bool fastMove = false);

    public abstract TrayLiquidFood AddLiquidFood(LiquidFoodInstance lqdInst, float extraRotation = 0f);

    public abstract TrayLiquidFood AddLiquidFood(Color color, CupWater cw, float extraRotation = 0f);

    public abstract TrayLiquidFood AddLiquidFood(LiquidFoodInstance lqdInst, LiquidFoodGameObject lgo, float extraRotation = 0f);

    internal abstract void DetachFood(SunbanEumsik food);

    internal abstract void DetachLiquid(TrayLiquidFood liquid);

    /// <summary>
    /// The tray item starts where the food was dropped and eases onto the spot (SunbanEumsik).
    /// </summary>
    protected SunbanEumsik AddTrayFood(EumsikMulchae fgo, float extraRotation, float extraPosition)
    {
        SunbanEumsik trayFood = MakeTrayFood(fgo.Instance, extraRotation, extraPosition);
        trayFood.transform.position = fgo.trans.position;
        return trayFood;
    }

    protected TrayLiquidFood AddTrayLiquid(LiquidFoodInstance lqdInst, float extraRotation)
    {
        GameObject go = NewItem("TrayLiquidFood", extraRotation, 0f);
        TrayLiquidFood trayLiquid = go.AddComponent<TrayLiquidFood>();
        trayLiquid.Instance = lqdInst;
        trayLiquid.Spot = this;
        TrayLiquidFoods.Add(trayLiquid);
        return trayLiquid;
    }

    protected TrayLiquidFood AddTrayLiquid(Color color, float extraRotation)
    {
        return AddTrayLiquid(new LiquidFoodInstance(color), extraRotation);
    }

    /// <summary>
    /// The food comes back at the open tool's spawn point as table food held by the touch; the
    /// tool then drops it (its SpawnFoodCo).
    /// </summary>
    public void SpawnFoodI(SunbanEumsik food, MTouch touch)
    {
        Transform spawnPos = Singleton<GiguJojulja>.Instance.spawnPos;
        Singleton<EumsikJojulja>.Instance.CreateTableFood(food.Instance, touch, spawnPos.position, spawnPos.rotation, ToolFoodLayer);
    }

    /// <summary>
    /// The liquid comes back as the open tool's liquid object (GiguJojulja.liquid) at its spawn
    /// point, on the table and held by the touch until the tool releases it, which pours it.
    /// </summary>
    public void SpawnLiquidI(TrayLiquidFood liquid, MTouch touch)
    {
        GiguJojulja tool = Singleton<GiguJojulja>.Instance;
        GameObject go = Instantiate(tool.liquid, tool.spawnPos.position, tool.spawnPos.rotation);
        LiquidFoodGameObject lgo = go.GetComponent<LiquidFoodGameObject>();
        LiquidFoodInstance instance = liquid.Instance;
        instance.Object = lgo;
        lgo.Init(instance.GetColor(), instance, Vector3.one, false, System.IntPtr.Zero, false, ToolLiquidLayer);
        Singleton<EumsikJojulja>.Instance.addTableLiquid(instance);
        lgo.drag.TakeTouch(touch);
    }

    /// <summary>
    /// Each item with a mesh takes the next render queue; a liquid made from a colour has none.
    /// </summary>
    public void Render(ref int renderQueue)
    {
        foreach (SunbanEumsik food in TrayFoods)
        {
            Matrix4x4 m = food.transform.localToWorldMatrix;
            food.Instance.RootRender(ref m, gameObject.layer, ref renderQueue, false);
        }
        foreach (TrayLiquidFood liquid in TrayLiquidFoods)
        {
            if (liquid.Instance.DisplayMesh == null)
                continue;
            Matrix4x4 m = liquid.transform.localToWorldMatrix;
            liquid.Instance.RootRender(ref m, gameObject.layer, ref renderQueue, false);
        }
    }

    private SunbanEumsik MakeTrayFood(EumsikGakChae food, float extraRotation, float extraPosition)
    {
        GameObject go = NewItem("SunbanEumsik", extraRotation, extraPosition);
        SunbanEumsik trayFood = go.AddComponent<SunbanEumsik>();
        trayFood.Instance = food;
        trayFood.Spot = this;
        TrayFoods.Add(trayFood);
        return trayFood;
    }

    // A child of the spot on the spot's layer, turned by extraRotation degrees in the view plane.
    private GameObject NewItem(string name, float extraRotation, float extraPosition)
    {
        GameObject go = new GameObject(name);
        go.layer = gameObject.layer;
        go.transform.parent = transform;
        go.transform.localPosition = new Vector3(extraPosition, 0f, 0f);
        go.transform.localRotation = Quaternion.Euler(0f, 0f, extraRotation);
        go.transform.localScale = Vector3.one;
        return go;
    }
}
