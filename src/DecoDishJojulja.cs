using System.Collections;
using UnityEngine;

/// <summary>
/// Deco dish: nothing cooks here. It takes the food of a plate carried in, and keeps
/// liquidFilling on while a poured liquid plays its fill (LiquidFoodGameObject.Fill). The deco
/// containers are tongDecoEumsikSpawner.
/// </summary>
public class DecoDishJojulja : Singleton<DecoDishJojulja>
{
	public bool liquidFilling;

	void Start()
	{
		// -1 means no plate was carried in.
		if (Singleton<GiguLoader>.Instance.autoFoodImport != -1)
		{
			Singleton<SunbanJojulja>.Instance.SpawnTrayFood(Singleton<GiguLoader>.Instance.autoFoodImport);
			StartCoroutine(SpawnFoodCo());
		}
	}

	/// <summary>
	/// Drops the carried plate's foods and liquids at the spawn point; the juicer's too.
	/// </summary>
	public static IEnumerator SpawnFoodCo()
	{
		// Waiting until the end of the frame lets the spawned tray items exist before they move.
		yield return new WaitForEndOfFrame();

		foreach (EumsikGakChae food in Singleton<EumsikJojulja>.Instance.tableFood)
		{
			food.Object.drag.ReleaseTouch();
			food.Object.trans.position = Singleton<GiguJojulja>.Instance.spawnPos.position;
		}

		// Every liquid is moved too; its release pours it.
		foreach (LiquidFoodInstance liquid in Singleton<EumsikJojulja>.Instance.tableLiquidFood)
		{
			liquid.Object.trans.position = Singleton<GiguJojulja>.Instance.spawnPos.position;
			liquid.Object.drag.ReleaseTouch();
		}
	}
}
