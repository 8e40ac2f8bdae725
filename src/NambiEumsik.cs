using UnityEngine;

/// <summary>
/// Added to each food spawned in the pot: while the pot boils, the food drifts in the water, as
/// TuigimgiEumsik does in the oil.
/// </summary>
public class NambiEumsik : GiguBupoom
{
	Transform trans;
	Rigidbody rigid;
	EumsikKkulGi EumsikKkulGi;
	NambiJojulja nambi;
	private float random;

	void Start()
	{
		trans = transform;
		rigid = GetComponent<Rigidbody>();
		EumsikKkulGi = trans.GetComponent<EumsikKkulGi>();
		nambi = Singleton<NambiJojulja>.Instance;
		random = UnityEngine.Random.Range(-1f, 1);
	}

	private void FixedUpdate()
	{
		// A dragged food is left to the finger.
		if (EumsikKkulGi.Dragging())
		{
			return;
		}
		float noiseX = MathHelper.Remap01(Mathf.PerlinNoise(Time.time * 1f, random * 10f), -1, 1);
		float noiseZ = MathHelper.Remap01(Mathf.PerlinNoise(random * 10f, Time.time * 1f), -1, 1);
		// At most 0.005 on each axis at a full boil, nothing when the pot is cold.
		rigid.AddForce(new Vector3(noiseX, 0, noiseZ) * 0.005f * nambi.BoilingPercentage);
	}
}
