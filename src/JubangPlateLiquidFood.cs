using UnityEngine;

/// <summary>
/// One liquid shown on a kitchen-table plate, or filling a cup.
/// </summary>
public class JubangPlateLiquidFood : MonoBehaviour
{
    public LiquidFoodInstance Instance;
    // Shown as the cup's water rather than as its own mesh.
    public bool asCup;
}
