using UnityEngine;

/// <summary>
/// A liquid resting on a tray spot: the liquid's instance and the spot that holds it.
/// </summary>
public class TrayLiquidFood : MonoBehaviour
{
    public LiquidFoodInstance Instance;
    public SunbanJijum Spot;
}
