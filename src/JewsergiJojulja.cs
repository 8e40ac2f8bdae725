using System.Collections;
using UnityEngine;

/// <summary>
/// Juicer: each liquid poured in (LiquidFoodGameObject.Fill raises liquidFilling for one clip)
/// mixes with the ones before it; when a pour ends the stream runs the mix into the cup, which
/// then carries the mixed liquid.
/// </summary>
public class JewsergiJojulja : Singleton<JewsergiJojulja>
{
	public bool liquidFilling;

	public LiquidStream liquidStream;

	public JewsergiCup cup;

	// How long the stream runs into the cup after a pour.
	public float streamTime = 2f;

	private bool wasFilling;

	void Start()
	{
		// -1 means no plate was carried in; otherwise its liquid is poured in once it exists.
		if (Singleton<GiguLoader>.Instance.autoFoodImport != -1)
		{
			Singleton<SunbanJojulja>.Instance.SpawnTrayFood(Singleton<GiguLoader>.Instance.autoFoodImport);
			StartCoroutine(DecoDishJojulja.SpawnFoodCo());
		}
	}

	void Update()
	{
		if (wasFilling && !liquidFilling)
		{
			StopCoroutine("JuiceCo");
			StartCoroutine("JuiceCo");
		}
		wasFilling = liquidFilling;
	}

	/// <summary>
	/// The mean colour of the liquids poured in so far.
	/// </summary>
	public Color CalculateColor()
	{
		Color sum = Color.clear;
		foreach (LiquidFoodInstance liquid in Singleton<EumsikJojulja>.Instance.tableLiquidFood)
		{
			sum += liquid.GetColor();
		}
		int count = Singleton<EumsikJojulja>.Instance.tableLiquidFood.Count;
		return count == 0 ? sum : sum / count;
	}

	/// <summary>
	/// The cup's liquid takes the mix's colour and the cooking and seasoning of every liquid in it.
	/// </summary>
	IEnumerator JuiceCo()
	{
		LiquidFoodInstance juice = new LiquidFoodInstance(CalculateColor());
		foreach (LiquidFoodInstance liquid in Singleton<EumsikJojulja>.Instance.tableLiquidFood)
		{
			juice.AddCookingStateFromLqdFoodinst(liquid);
		}
		cup.Instance = juice;
		cup.cw.UpdateColor(juice.GetColor());
		cup.cw.StartFilling();
		liquidStream.startStream();

		yield return new WaitForSeconds(streamTime);

		liquidStream.endStream();
		cup.cw.StopFilling();
	}
}
