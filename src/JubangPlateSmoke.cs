using UnityEngine;

/// <summary>
/// Tells whether a plate's dish is still hot, from the heat its foods and liquid kept from the
/// tools.
/// </summary>
public class JubangPlateSmoke : MonoBehaviour
{
    // Heat above this counts as hot (the tools set it to 1).
    public float HotThreshold = 0.5f;

    private JubangPlate plate;

    public bool IsHot()
    {
        if (plate == null)
            plate = GetComponent<JubangPlate>();
        foreach (JubangPlateFood food in plate.JpFoods)
        {
            if (food.Instance.Heat > HotThreshold)
                return true;
        }
        foreach (JubangPlateLiquidFood liquid in plate.JpLiquidFoods)
        {
            if (liquid.Instance.Heat > HotThreshold)
                return true;
        }
        return false;
    }
}
