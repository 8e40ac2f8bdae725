/*
 * Turns a character's eyes and neck toward the point where the player holds a finger, then eases
 * them back when the touch ends. OnTouch is registered in Start; it keeps at most one held touch
 * and drops it on release. LateUpdate reads that touch each frame and ramps touchTimer up while it
 * is held and down afterwards. The timer feeds EyeLookCurve and an eye weight, which cap how many
 * degrees the bones may turn per frame. Disable clears the touch and blocks new ones until Enable.
 */
using System.Collections.Generic;
using UnityEngine;

public class JuingongNoonJojulja : Singleton<JuingongNoonJojulja>
{
	private MTouch touch;

	public Transform RightEye;

	public Transform LeftEye;

	public Transform NeckBone;

	public Transform HeadBone;

	public AnimationCurve EyeLookCurve;

	private Quaternion lr;

	private Quaternion rr;

	private Quaternion nr;

	private Quaternion hr;

	private float touchTimer;

	private Vector3 lookTarget;

	private Vector3 neckTarget;

	private bool isActive;

	public bool ReverseBending;

	public Vector3 MouthCenter;

	private JuingongJojulja juingong;

	public float ExtraRotation;

	private Quaternion li;

	private Quaternion ri;

	private Quaternion ni;

	private Quaternion hi;

	private EumsikMulchae lookFood;

	private float lookAtFoodTimer;

	private Transform lookTransform;

	private float lookAtTransformTime;

	private bool lookFoodOverRide;

	private float lookBackDelay = 1f;

	private float touchTime;

	public float DepthToCamera;

	private void Start()
	{
		this.isActive = true;
		Singleton<TouchSystem>.Instance.AddTouchDelegate(new TouchSystem.OnTouchDelegate(this.OnTouch), TouchWoosun.LAST);
		// ni is multiplied after the neck's look rotation in LateUpdate, so changing its Euler
		// steps changes which bone axis ends up facing the target.
		this.li = Quaternion.Euler(0f, -90f, 0f);
		this.ri = Quaternion.Euler(180f, 0f, 0f) * Quaternion.Euler(0f, -90f, 0f);
		this.ni = Quaternion.Euler(90f, 0f, 0f) * Quaternion.Euler(0f, 0f, 90f) * Quaternion.Euler(0f, -90f, 0f);
		this.hi = Quaternion.Euler(90f, 0f, 0f) * Quaternion.Euler(0f, 0f, 90f) * Quaternion.Euler(0f, -90f, 0f);
	}

	public void OnTouch(List<MTouch> touches)
	{
		if (!this.isActive)
		{
			return;
		}
		if (this.touch == null)
		{
			// A touch counts only once FilterTouch returns one in the Hold state, and marking it
			// Used claims it. touchTime is stamped on each try, and LateUpdate waits 0.1 s past it
			// before reacting.
			this.touch = TouchSystem.FilterTouch(touches, MTouchState.Hold, true);
			this.touchTime = Time.time;
			if (this.touch == null)
			{
				return;
			}
			this.touch.Used = true;
		}
		else
		{
			// Every call returns here while the touch is held; only its Release frees the slot for
			// a new touch.
			if (this.touch.State != MTouchState.Release)
			{
				return;
			}
			this.touch = null;
		}
	}

	private void OnDestroy()
	{
		if (Singleton<TouchSystem>.Instance != null)
		{
			Singleton<TouchSystem>.Instance.RemoveTouchDelegate(new TouchSystem.OnTouchDelegate(this.OnTouch));
		}
	}

	private void LateUpdate()
	{
		// Both weights come from touchTimer, which rises to at most 0.5. value runs it through the
		// curve over 0.5 s. eyeWeight is 0 until 0.2 s and 1 from 0.32 s, so 0.26 s gives 0.5 and
		// lets the eyes turn 6 degrees per frame.
		float value = this.EyeLookCurve.Evaluate(Mathf.Clamp01(this.touchTimer / 0.5f));
		float eyeWeight = Mathf.Clamp01((this.touchTimer - 0.2f) / 0.12f);
		this.HeadBone.rotation = Quaternion.Euler(0f, this.ExtraRotation, 0f) * this.HeadBone.rotation;
		// The 0.1 s grace period keeps brief taps from turning the head.
		if (this.touch != null && Time.time - this.touchTime > 0.1f)
		{
			this.touchTimer = Mathf.Clamp(this.touchTimer + Time.deltaTime, 0f, 0.5f);
			Vector3 fingerTarget = this.touch.ScreenPositionAtDepthOnCameraPlane(this.DepthToCamera, Singleton<GameCamera>.Instance.getCam());
			// The camera-plane point is flipped on y and z and pushed out 1.5 times before the
			// targets follow it.
			fingerTarget.y *= -1.5f;
			fingerTarget.z *= -1.5f;
			// The neck target follows four times slower than the eye target (rate 5 against 20).
			this.neckTarget = Vector3.Lerp(this.neckTarget, fingerTarget, Time.deltaTime * 5f);
			this.lookTarget = Vector3.Lerp(this.lookTarget, fingerTarget, Time.deltaTime * 20f);
			this.lr = Quaternion.Slerp(this.lr, Quaternion.LookRotation(this.lookTarget - this.LeftEye.position, Vector3.up), Time.deltaTime * 6f);
			this.rr = Quaternion.Slerp(this.rr, Quaternion.LookRotation(this.lookTarget - this.RightEye.position, Vector3.up), Time.deltaTime * 6f);
			Debug.DrawRay(this.RightEye.position, this.RightEye.position - this.lookTarget);
			if (!this.ReverseBending)
			{
				// The neck looks along neck-minus-target, the reverse of the eyes' direction, and
				// ni is then applied. With ReverseBending set, the neck gets no new target here.
				this.nr = Quaternion.Slerp(this.nr, Quaternion.LookRotation(this.NeckBone.position - this.neckTarget, Vector3.up) * this.ni, Time.deltaTime * 6f);
				this.NeckBone.rotation = Quaternion.RotateTowards(this.NeckBone.rotation, this.nr, 10f * value);
			}
		}
		else
		{
			// Decays at 0.8 per second, so the timer takes 0.625 s to fall from 0.5 to 0.
			this.touchTimer = Mathf.Clamp(this.touchTimer - Time.deltaTime * 0.8f, 0f, 1.1f);
			// After release the neck keeps easing toward the last nr until the curve value drops
			// below 0.001. nr is written back so it matches the bone.
			if (value >= 0.001f)
			{
				Quaternion neckRotation = Quaternion.RotateTowards(this.NeckBone.rotation, this.nr, 10f * value);
				this.NeckBone.rotation = neckRotation;
				this.nr = neckRotation;
			}
		}
		if (value >= 0.001f)
		{
			// RotateTowards allows each eye at most 12 × eyeWeight degrees per frame.
			Quaternion leftEyeRotation = Quaternion.RotateTowards(this.LeftEye.rotation, this.lr, 12f * eyeWeight);
			this.LeftEye.rotation = leftEyeRotation;
			// lr and rr are overwritten with the rotation actually reached, so the next Slerp
			// starts from the real eye pose.
			this.lr = leftEyeRotation;
			Quaternion rightEyeRotation = Quaternion.RotateTowards(this.RightEye.rotation, this.rr, 12f * eyeWeight);
			this.RightEye.rotation = rightEyeRotation;
			this.rr = rightEyeRotation;
		}
	}

	internal void LookAtFood(EumsikMulchae fgo, float time = 2f, bool overRide = false)
	{
		if (!this.isActive)
		{
			return;
		}
		this.lookFoodOverRide = overRide;
		this.lookFood = fgo;
		this.lookAtFoodTimer = time;
	}

	public void Disable()
	{
		this.isActive = false;
		// Dropping the touch sends LateUpdate into its easing-back branch.
		this.touch = null;
	}

	public void Enable()
	{
		this.isActive = true;
	}
}
