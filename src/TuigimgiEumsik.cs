/*
 * Makes a piece of food behave in the fryer. Update derives a sideways drift force scaled by
 * FryingPercentage and a bob height from FloatingPercentage, firing bubbles every tenth frame
 * while floating. FixedUpdate, when the food is not being dragged and the button is on, pushes it
 * with that drift and, once it drops below y 0.35, locks its Y so it then rides at the basket
 * height plus the bob.
 */
using System;
using UnityEngine;

public class TuigimgiEumsik : GiguBupoom
{
	EumsikMulchae fgo;
	Transform trans;
	Rigidbody rigid;
	bool isReleased;
	float offsetY;
	float t;
	Vector2 BoilingJitterSpeed = new Vector2(1, 6.5f);
	Vector2 BoilingJitterAmount = new Vector2(0, 0.1f);


	TuigimgiController tuigimgi;
	float waveHeight;
	DeepFryerBasket basket;

	private Vector3 noise;
	bool isAttached;
	private float random;
	EumsikKkulGi EumsikKkulGi;
	
	void Start()
	{
		trans = transform;
		fgo = trans.GetComponent<EumsikMulchae>();
		rigid = GetComponent<Rigidbody>();
		offsetY = 0;
		tuigimgi = Singleton<TuigimgiController>.Instance;
		basket = Singleton<DeepFryerBasket>.Instance;
		EumsikKkulGi = trans.GetComponent<EumsikKkulGi>();
		random = UnityEngine.Random.Range(-1f, 1);
	}

	public void SetRigid()
	{
		rigid.constraints = RigidbodyConstraints.FreezePositionY;
		isReleased = true;
		
		Vector3 pos = basket.transform.position;
		// The basket-to-food gap is kept so FixedUpdate can place the food relative to the
		// basket's height.
		offsetY = pos.y - trans.position.y;
	}

	public void FinishRigid()
	{
		rigid.constraints = RigidbodyConstraints.None;
		isReleased = false;
	}

	void Update()
	{
		float noiseX = MathHelper.Remap01(Mathf.PerlinNoise(Time.time * 1f, random * 10f), -1, 1);
		float noiseZ = MathHelper.Remap01(Mathf.PerlinNoise(random * 10f, Time.time * 1f), -1, 1);
		noise = new Vector3(noiseX, 0, noiseZ) * 0.005f * tuigimgi.FryingPercentage;

		Vector3 foodPos = trans.position;

		float minT = Mathf.Lerp(0, 0.06f, tuigimgi.FryingPercentage);
		// minT, up to 0.06, is added every frame regardless of frame time.
		t += Time.deltaTime * tuigimgi.FloatingPercentage + minT;
		float amount = Mathf.Lerp(0, 0.03f, tuigimgi.FloatingPercentage);

		if (tuigimgi.FloatingPercentage > 0f && Time.frameCount % 10 == 0)
		{
			Singleton<ParticleHub>.Instance.FireEffect(ref Singleton<ParticleHub>.Instance.DeepFryerBubbels, trans.position);
		}

		// The sine part swings between 0.005 and -0.005; floating fully with sin(t) at 1 gives
		// 0.03 - 0.005 = 0.025.
		float remappedSin = Mathf.Lerp(0.005f, -0.005f, (1f + Mathf.Sin(t)) / 2f);
		waveHeight = amount + remappedSin;
	}

	private void FixedUpdate()
	{

		if (!EumsikKkulGi.Dragging())
		{
			if (isReleased)
			{
				trans.position = new Vector3(trans.position.x, basket.transform.position.y - offsetY + waveHeight, trans.position.z);
			}



			if (tuigimgi.isButtonPshd)
			{
				rigid.AddForce(noise);

				if (!isReleased)
				{
					if (trans.position.y < 0.35f)
					{
						SetRigid();
					}
				}
			}
		}
	}
}
