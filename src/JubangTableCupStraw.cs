/*
 * Moves a straw's top joint to the character's mouth and drives drinking from the cup. For two
 * seconds after Start, Update does nothing. After that, each frame compares the mouth with
 * midJoint. Once they stay within 0.035 vertically and 0.095 in depth for longer than DrinkDelay,
 * with the cup not yet empty, the mouth opens once, the top joint follows the mouth, and both the
 * character and the cup water drink. Leaving that range puts the joint back, resets the timer and
 * closes the mouth.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class JubangTableCupStraw : Singleton<JubangTableCupStraw>
{
	private const float DrinkingRange = 2.5f;

	private Transform trans;

	private JuingongJojulja juingong;

	public float DrinkDelay = 0.25f;

	private float StrawLength = 2f;

	public JubangTableCup jtCup;

	public JubangTableCupWater jtCupWater;

	private float drinkTime;
	private float drinkTime2;

	public Transform topJoint;

	public Transform midJoint;

	private Vector3 jntSubVec;

	private Transform midJointOrig;
	
	private Vector3 targetPos;
	private Vector3 targetPosTarget;

	private Vector3 origPos;
	
	public float DrinkForRealDelay = 0.25f;
	private bool isDrinkingForReal;
	private bool isAnimLimitOn = true;

	private float StrawLengthTarget;

	private JuingongLip lip;

	private bool needsToGetOut;
	private float getOutTimer;

	private Vector3 storedCP;

	private Transform mouth;

	private void Start()
	{
		juingong = Singleton<JuingongJojulja>.Instance;
		lip = Singleton<JuingongLip>.Instance;
		trans = base.transform;
		
		mouth = Singleton<JuingongLip>.Instance.mouth;

		// The mid-to-top joint offset is subtracted later, so the top joint's target is measured
		// from the same point as the mid joint.
		jntSubVec = midJoint.localPosition - topJoint.localPosition;

		origPos = topJoint.localPosition;		

		StartCoroutine(StartLimit());
	}

	private bool isLimitOn;
	
	public void Update()
	{
		var deltaY = mouth.position.y - midJoint.position.y;
		var deltaZ = mouth.position.z - midJoint.position.z;
		
		if (isLimitOn)
		{
			return;
		}
		
		// Drinking only counts after the mouth stays within range for longer than DrinkDelay.
		if (Mathf.Abs(deltaY) < 0.035f && Mathf.Abs(deltaZ) < 0.095f && !jtCupWater.IsDrinkFinished())
		{
			drinkTime += Time.deltaTime;
			if (this.drinkTime > this.DrinkDelay)
			{
				if (!isDrinkingForReal)
				{
					juingong.MouthOpenDrink();
					isDrinkingForReal = true;
				}
				
				drinkTime2 += Time.deltaTime;
				
				// The target is a point 0.02 above the mouth, in midJoint's local space, shifted
				// back by the joint offset.
				targetPos =
					midJoint.InverseTransformPoint(mouth.position + new Vector3(0, 0.02f, 0)) -
					jntSubVec;
				
				juingong.Drink();

				jtCup.cw.StartDrinking();
			}
		}
		else
		{
			targetPos = origPos;
			drinkTime = 0;
			
			// The stop calls run only on the frame drinking ends, not on every frame out of range.
			if (isDrinkingForReal)
			{
				jtCup.cw.StopDrinking();
				juingong.MouthCloseDrink(jtCup);
				isDrinkingForReal = false;
			}
		}

		topJoint.localPosition = targetPos;
	}

	private IEnumerator StartLimit()
	{
		isLimitOn = true;
		// The two-second wait gives the character time to settle before range checks begin.
		yield return new WaitForSeconds(2);
		isLimitOn = false;
		
		yield return null;
	}

}
