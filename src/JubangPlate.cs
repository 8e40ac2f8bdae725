using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Kitchen-table plate (or cup) standing for one tray spot: it holds the spot's foods and liquid as
/// children and draws them.
/// </summary>
public class JubangPlate : MonoBehaviour
{
    public List<JubangPlateFood> JpFoods = new List<JubangPlateFood>();
    public List<JubangPlateLiquidFood> JpLiquidFoods = new List<JubangPlateLiquidFood>();

    // Set once a served plate holds more than five foods, so they are picked as a group.
    public bool isGrpSel;

    // Foods line up along x, this far apart in plate units.
    public float FoodSpacing = 0.03f;
    // Renderer tinted with a cup's liquid (the cup prefab's water); optional.
    public Renderer cupWater;

    /// <summary>
    /// Puts a food on the plate, turned by extraRotation degrees in the view plane, with a collider
    /// half the size of its mesh.
    /// </summary>
    public void AddFood(EumsikGakChae instance, float extraRotation, bool withCollider)
    {
        GameObject go = new GameObject("JubangPlateFood");
        go.layer = gameObject.layer;
        go.transform.SetParent(transform, false);
        go.transform.localRotation = Quaternion.Euler(0f, 0f, extraRotation);
        // The blueprint's kitchen scale is the food's size in plate units.
        go.transform.localScale = Vector3.one * instance.OriginBlueprint.JubangScale;

        JubangPlateFood food = go.AddComponent<JubangPlateFood>();
        food.Instance = instance;
        food.boxCol = go.AddComponent<BoxCollider>();
        food.boxCol.size = instance.DisplayMesh.bounds.size * 0.5f;
        JpFoods.Add(food);
        ArrangeFoods();
    }

    /// <summary>
    /// Puts a liquid on the plate. As a cup nothing is drawn: the cup's water takes the liquid's
    /// colour instead.
    /// </summary>
    public void AddLiquidFood(bool asCup, LiquidFoodInstance instance, float extraRotation)
    {
        GameObject go = new GameObject("JubangPlateLiquidFood");
        go.layer = gameObject.layer;
        go.transform.SetParent(transform, false);
        go.transform.localRotation = Quaternion.Euler(0f, 0f, extraRotation);

        JubangPlateLiquidFood liquid = go.AddComponent<JubangPlateLiquidFood>();
        liquid.Instance = instance;
        liquid.asCup = asCup;
        if (asCup && cupWater != null)
            cupWater.material.color = instance.GetColor();
        JpLiquidFoods.Add(liquid);
    }

    // Spreads the foods evenly around the plate centre, each a little in front of the previous.
    private void ArrangeFoods()
    {
        for (int i = 0; i < JpFoods.Count; i++)
        {
            float x = (i - (JpFoods.Count - 1) * 0.5f) * FoodSpacing;
            JpFoods[i].transform.localPosition = new Vector3(x, 0f, -0.001f * i);
        }
    }

    /// <summary>
    /// Draws the foods, then the liquids that have a mesh, each taking the next render queue.
    /// </summary>
    public void Render(ref int renderQueue)
    {
        foreach (JubangPlateFood food in JpFoods)
        {
            if (food == null || food.Instance.DisplayMesh == null)
                continue;
            Matrix4x4 m = food.transform.localToWorldMatrix;
            food.Instance.RootRender(ref m, gameObject.layer, ref renderQueue, false);
        }
        foreach (JubangPlateLiquidFood liquid in JpLiquidFoods)
        {
            if (liquid == null || liquid.asCup || liquid.Instance.DisplayMesh == null)
                continue;
            Matrix4x4 m = liquid.transform.localToWorldMatrix;
            liquid.Instance.RootRender(ref m, gameObject.layer, ref renderQueue, false);
        }
    }
}
