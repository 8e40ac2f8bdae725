/*
 * Plate on the serving tray. It turns dragged foods and liquids into tray items, and the dragged
 * objects are removed once their tray copy exists. Detach only removes entries from the plate's
 * lists and destroys nothing, which lets SunbanJojulja.SpawnTrayFood move items off before
 * destroying them.
 */
using System.Collections.Generic;
using UnityEngine;

public class SunbanJubsi : SunbanJijum
{
	public override SunbanEumsik AddFood(EumsikMulchae fgo, float extraRotation = 0.0f, float extraPosition = 0.0f, bool isJubangTableFood = false, bool fastMove = false)
	{
		// The tray copy is created before the dragged object is destroyed. With fastMove the copy
		// snaps to the plate's local origin.
		SunbanEumsik trayFood = this.AddTrayFood(fgo, extraRotation, extraPosition);
		if (fastMove)
			trayFood.transform.localPosition = Vector3.zero;
		Singleton<EumsikJojulja>.Instance.DestroyFoodGameObject(fgo);
		return trayFood;
	}

    public override TrayLiquidFood AddLiquidFood(LiquidFoodInstance lqdInst, float extraRotation = 0.0f)
    {
            // The rotation argument is not passed on; 0 is always used.
            return this.AddTrayLiquid(lqdInst, 0.0f);
    }

    /// <summary>
    /// Only the color is used; cw and the rotation are not passed on.
    /// </summary>
    public override TrayLiquidFood AddLiquidFood(Color color, CupWater cw, float extraRotation = 0.0f)
    {
            return this.AddTrayLiquid(color, 0.0f);
    }

    public override TrayLiquidFood AddLiquidFood(LiquidFoodInstance lqdInst, LiquidFoodGameObject lgo, float extraRotation = 0.0f)
    {
            // The tray liquid is created first, then the dragged liquid object is destroyed.
            TrayLiquidFood result = this.AddTrayLiquid(lqdInst, 0.0f);
            Singleton<EumsikJojulja>.Instance.DestroyLiquidFoodGameObject(lgo);
            return result;
    }

    internal override void DetachFood(SunbanEumsik food)
    {
        TrayFoods.Remove(food);
    }

    internal override void DetachLiquid(TrayLiquidFood liquid)
    {
        this.TrayLiquidFoods.Remove(liquid);
    }

    /// <summary>
    /// Counts foods only. A plate holding just liquid returns false.
    /// </summary>
    internal bool GotFood()
    {
        if(TrayFoods.Count == 0) {
            return false;
        }
        return true;
    }
}
