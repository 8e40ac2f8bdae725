/*
 * Runs a dispenser button that toggles filling a cup. Starting a fill triggers the stream and
 * CupWater after a 0.2 s delay, while stopping takes effect at once. OnTouch claims a single press
 * on the button collider. Update slides the button toward its pressed or raised depth and thins
 * the water colour while filling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JungsugiJojulja : Singleton<JungsugiJojulja>
{
	public Collider ButtonCollider;

	public Transform Button;

	private MTouch touch;

	public JungLiquidStream liquidStream;

	private float buttonTargetZ = 0.008470011f;

	public JungsugiJojulja.State state;

	public CupWater cW;

	public JewsergiCup jewsergiCup;

	private bool isOn;

	public Color waterColor;

	private void Start()
	{
		Singleton<TouchSystem>.Instance.AddTouchDelegate(new TouchSystem.OnTouchDelegate(this.OnTouch), TouchWoosun.TOOL);
	}

	private void OnDestroy()
	{
		if (Singleton<TouchSystem>.Instance != null)
		{
			Singleton<TouchSystem>.Instance.RemoveTouchDelegate(new TouchSystem.OnTouchDelegate(this.OnTouch));
		}
	}

	private void OnTouch(List<MTouch> touches)
	{
		if (this.touch == null)
		{
			this.touch = TouchSystem.FilterTouch(touches, MTouchState.Press, new TouchSystem.TouchCondition(this.ButtonTouchFilter), false);
			if (this.touch != null)
			{
				// isOn starts false, so the first press stops filling and arms the next press.
				// Filling starts only when armed and jewsergiCup.isInJewSergi is false.
				if (this.isOn && !this.jewsergiCup.isInJewSergi)
				{
					this.StartFilling();
					this.buttonTargetZ = 0.00758f;
					this.isOn = false;
				}
				else
				{
					this.StopFilling();
					this.buttonTargetZ = 0.00847f;
					this.isOn = true;
				}
			}
		}
		else
		{
			if (this.touch.State != MTouchState.Release)
			{
				return;
			}
			// Release raises the button again; Update holds it pressed while the touch lasts.
			this.buttonTargetZ = 0.00847f;
			this.touch = null;
		}
	}

	private bool ButtonTouchFilter(MTouch filterTouch)
	{
		RaycastHit raycastHit;
		return this.ButtonCollider.Raycast(filterTouch.ToRay(), out raycastHit, 1000f);
	}

	private void Update()
	{
		if (this.touch != null)
		{
			this.buttonTargetZ = 0.00758f;
		}
		if (this.state == JungsugiJojulja.State.Filling)
		{
			Color color = Singleton<CupWater>.Instance.GetColor();
			// Each frame while filling, alpha drops by 10% until it is 0.4 or below.
			if (color.a > 0.4f)
			{
				color.a *= 0.9f;
				Singleton<CupWater>.Instance.UpdateColor(color);
			}
		}
		Vector3 localPosition = this.Button.localPosition;
		localPosition.z = Mathf.Lerp(localPosition.z, this.buttonTargetZ, Time.deltaTime * 30f);
		this.Button.localPosition = localPosition;
	}

	private void OnFillingFinished()
	{
		this.state = JungsugiJojulja.State.Default;
		this.liquidStream.endStream();
		this.cW.StopFilling();
	}

	private void OnFilling()
	{
		this.state = JungsugiJojulja.State.Filling;
		this.liquidStream.startStream();
		this.cW.StartFilling();
	}

	public void StartFilling()
	{
		// The coroutine is started by name so that StopFilling can cancel a pending start with
		// StopCoroutine using the same name.
		base.StartCoroutine("StartFillingCo");
	}

	public void StopFilling()
	{
		base.StopCoroutine("StartFillingCo");
		this.OnFillingFinished();
	}

	private IEnumerator StartFillingCo()
	{
		yield return new WaitForSeconds(0.2f);
		this.OnFilling();
		yield return null;
		yield break;
	}

	public enum State
	{
		Default,
		Filling
	}
}
