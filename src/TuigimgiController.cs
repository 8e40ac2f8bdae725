/*
 * Drives the deep fryer tool. A tap on the button collider toggles isButtonPshd; every frame
 * FryingPercentage moves 0.01 toward 1 while it is on and toward 0 while off, and
 * FloatingPercentage moves toward 1 while the basket is down. Update eases the button mesh, keeps
 * the frying loop sound going and, while the button is on, cooks food sitting low enough. Each
 * spawned food gets a TuigimgiEumsik component, which reads these percentages to jitter and bob.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TuigimgiController : Singleton<TuigimgiController>
{
	private EumsikJojulja EumsikJojulja;
	public Transform tool;
	public Transform button;
	public Collider ButtonCollider;

	public float CookingDuration = 10f;
	public GiguBupoom ComponentToAttach;

	private DeepFryerBasket basket;

	public ParticleSystem Smoke;

	private MTouch touch;
	private float buttonTargetY;

	public bool isButtonPshd;
	private float pshdPosY;
	private float origPosY;
	public GiguHyogwa CookingEffect;

	public float FryingPercentage;
	public float FloatingPercentage;

	float startTime;
	public SoriJeryo tuigimAudio;

	void Start()
	{
		isButtonPshd = false;
		origPosY = button.localPosition.y;
		// The pressed position sits 0.0004 local units below the rest position.
		pshdPosY = origPosY - 0.0004f;
		
		EumsikJojulja = Singleton<EumsikJojulja>.Instance;
		basket = Singleton<DeepFryerBasket>.Instance;
		EumsikJojulja.OnFoodGameObjectSpawned += (OnFoodGameObjectSpawned);
		Singleton<TouchSystem>.Instance.AddTouchDelegate(OnTouch, TouchWoosun.TOOL);

		Smoke.Stop();
		
		// -1 means no food to import; otherwise it is spawned on the tray and moved into the fryer
		// after the frame ends.
		if (Singleton<GiguLoader>.Instance.autoFoodImport != -1)
		{
			Singleton<SunbanJojulja>.Instance.SpawnTrayFood(Singleton<GiguLoader>.Instance.autoFoodImport);
			StartCoroutine(SpawnFoodCo());
		}

    }

    void OnFoodGameObjectSpawned(EumsikMulchae fgo)
	{
		fgo.gameObject.AddComponent<TuigimgiEumsik>();
	}

	void OnDestroy()
	{
		// Singletons may already be gone during teardown, hence the null checks.
		if (Singleton<TouchSystem>.Instance != null)
		{
			Singleton<TouchSystem>.Instance.RemoveTouchDelegate(OnTouch);
		}

		if (EumsikJojulja != null)
		{
			EumsikJojulja.OnFoodGameObjectSpawned -= (OnFoodGameObjectSpawned);
		}

		tuigimAudio.Source.volume = 0;
	}

	void OnTouch(List<MTouch> touches)
	{
		// With no touch held, a new press on the button toggles it; while that touch is held,
		// calls do nothing until it is released, so one tap toggles once.
		if (touch == null)
		{
			touch = TouchSystem.FilterTouch(touches, MTouchState.Press, ButtonTouchFilter);

			if (touch != null)
			{
				if(isButtonPshd == true)
                {
					isButtonPshd = false;
                }
                else
                {
					isButtonPshd = true;
                }
			}
		}
		else
		{
			if (touch.State != MTouchState.Release)
			{
				return;
			}

			touch = null;
		}
	}

	bool ButtonTouchFilter(MTouch filterTouch)
	{
		RaycastHit hit;
		return ButtonCollider.Raycast(filterTouch.ToRay(), out hit, 1000f);
	}

	/// <summary>
	/// The step is per frame, not scaled by time: from 0 it reaches 1 after 100 frames, about 1.7 s
	/// at 60 fps.
	/// </summary>
	void updateFryingPercentage()
	{
		float attemptedFryingPercentage = FryingPercentage;

		if (isButtonPshd)
		{
			attemptedFryingPercentage += 0.01f;

		}
		else
		{
			attemptedFryingPercentage -= 0.01f;
		}
		FryingPercentage = Mathf.Clamp(attemptedFryingPercentage, 0, 1);
	}

	void updateFloatingPercentage()
	{
		float attemptedFloatingPercentage = FloatingPercentage;

		// Raising the basket lets the floating level fall.
		if (basket.StateUp)
		{
			attemptedFloatingPercentage -= 0.01f;
		}
		else
		{
			attemptedFloatingPercentage += 0.01f;
		}

		FloatingPercentage = Mathf.Clamp(attemptedFloatingPercentage, 0, 1);
	}

    private void Update()
    {
		updateFloatingPercentage();
		updateFryingPercentage();

		Vector3 buttonPos = button.localPosition;

		if (isButtonPshd)
		{
			buttonTargetY = pshdPosY;
		}
		else
		{
			buttonTargetY = origPosY;
		}

		// Eases toward the target. At 60 fps it covers half the remaining gap each frame.
		buttonPos.y = Mathf.Lerp(buttonPos.y, buttonTargetY, Time.deltaTime * 30f);
		button.localPosition = buttonPos;

		// With food on the table and the basket down, the third PlayLoop argument is 0.2;
		// otherwise it is 0.02.
		bool isUsing = Singleton<EumsikJojulja>.Instance.tableFood.Count > 0 && !basket.StateUp;
		tuigimAudio = Singleton<SoriJojulja>.Instance.PlayLoop(Singleton<PicaSoriJungsim>.Instance.DeepFryingLoop, tuigimAudio, 0.02f * (isUsing ? 10 : 1), 1f);
		
		if(isButtonPshd)
        {

            ApplyCookingEffect();
        }
    }

    protected void ApplyCookingEffect()
	{
		// Fraction of CookingDuration passed this frame; at 60 fps with 10 s it is about 0.0017,
		// so 600 frames add up to 1.
		float cookTime = Time.deltaTime / CookingDuration;

		foreach (EumsikGakChae food in EumsikJojulja.activeFood)
		{
			if (food.Object == null) {
				continue;
			}

			var foodPos = food.Object.transform.position;
			// Food counts as immersed when its y is below one unit above the tool's position.
			float immersionHeight = tool.position.y + 1f;

			if (foodPos.y < immersionHeight)
			{
				food.RootApplyToolEffect(cookTime, CookingEffect);
			}
		}
	}

	IEnumerator SpawnFoodCo()
	{
		// Waits to the end of the frame, then moves all table foods and only the first liquid food
		// to the tool's spawn position, releasing their drag.
		yield return new WaitForEndOfFrame();

		if (Singleton<EumsikJojulja>.Instance.tableFood.Count > 0)
		{
			foreach (EumsikGakChae food in Singleton<EumsikJojulja>.Instance.tableFood)
			{
				food.Object.drag.ReleaseTouch();
				food.Object.trans.position = Singleton<GiguJojulja>.Instance.spawnPos.position;
			}
		}

		if (Singleton<EumsikJojulja>.Instance.tableLiquidFood.Count > 0)
		{
			LiquidFoodInstance ingredient = Singleton<EumsikJojulja>.Instance.tableLiquidFood[0];
			ingredient.Object.trans.position = Singleton<GiguJojulja>.Instance.spawnPos.position;
			ingredient.Object.drag.ReleaseTouch();
		}

		yield return null;
	}

}
