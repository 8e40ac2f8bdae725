using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The heroine: eats what is taken from a served plate and dropped on her mouth, drinks through the
/// table cup's straw, and reacts with an animation to new food, new dishes and how each bite scores
/// on her FoodEvaluation sheet.
/// </summary>
public class JuingongJojulja : Singleton<JuingongJojulja>
{
	public enum State
	{
		Default,
		Eating,
		Drinking,
		Reacting
	}

	// Animation clips on her own Animation.
	public const string IdleClip = "idle";
	public const string EatClip = "eat";
	public const string MouthOpenClip = "mouthOpen";
	public const string DrinkClip = "drink";
	public const string MouthCloseClip = "mouthClose";
	public const string LookFoodClip = "lookFood";
	public const string DishClip = "dish";
	public const string HotDishClip = "hotDish";
	public const string RefuseClip = "refuse";
	public const string LoveClip = "love";
	public const string LikeClip = "like";
	public const string NormalClip = "normal";
	public const string DislikeClip = "dislike";
	public const string HateClip = "hate";
	public const string SaltyClip = "tooSalty";
	public const string PepperyClip = "tooPeppery";
	public const string HotClip = "tooHot";
	public const string SourClip = "tooSour";

	public JuingongEumsikPyungga FoodEvaluation;

	// Anything but Default keeps the served table from being cleared.
	public State state;

	private Animation anim;

	// A food (or a group of them) or a liquid held after a press on a served plate.
	private MTouch touch;
	private JubangPlate pickedPlate;
	private List<JubangPlateFood> pickedFoods = new List<JubangPlateFood>();
	private List<Vector3> pickedOrigins = new List<Vector3>();
	private List<Vector3> pickedOffsets = new List<Vector3>();
	private LiquidFoodGameObjectSikdang pickedLiquid;
	private float depthToCam;

	// Filled by PlateFilter for the press it accepts.
	private JubangPlate hitPlate;
	private JubangPlateFood hitFood;

	private void Start()
	{
		anim = GetComponent<Animation>();
		Singleton<TouchSystem>.Instance.AddTouchDelegate(OnTouch, TouchWoosun.FOOD);
		Idle();
	}

	private void OnDestroy()
	{
		if (Singleton<TouchSystem>.Instance != null)
		{
			Singleton<TouchSystem>.Instance.RemoveTouchDelegate(OnTouch);
		}
	}

	public void OnTouch(List<MTouch> touches)
	{
		if (touch == null)
		{
			// Served plates are only at hand in the dining room.
			if (Singleton<SceneLoader>.Instance.currentScene != SceneLoader.SceneList.Sikdang)
			{
				return;
			}
			touch = TouchSystem.FilterTouch(touches, MTouchState.Press, PlateFilter, false);
			if (touch != null)
			{
				touch.Used = true;
				Pick();
			}
		}
		else if (touch.State == MTouchState.Release)
		{
			RaycastHit hit;
			bool onMouth = Singleton<JuingongLip>.Instance.InnerCollider.Raycast(touch.ToRay(), out hit, 1000f);
			if (pickedLiquid != null)
			{
				// LiquidDragSikdang takes the liquid off the plate, or puts it back, on this same
				// release.
				if (onMouth)
				{
					Taste(pickedLiquid.Instance.RootEvaluateFood(FoodEvaluation, true), pickedLiquid.Instance.RootEvaluateOverSpice());
				}
			}
			else if (onMouth)
			{
				EatPicked();
			}
			else
			{
				for (int i = 0; i < pickedFoods.Count; i++)
				{
					pickedFoods[i].transform.localPosition = pickedOrigins[i];
				}
			}
			pickedFoods.Clear();
			pickedLiquid = null;
			touch = null;
		}
	}

	/// <summary>
	/// A press on a food of a served plate, or on a plate holding a liquid.
	/// </summary>
	private bool PlateFilter(MTouch filterTouch)
	{
		JuingongViewJojulja view = Singleton<JuingongViewJojulja>.Instance;
		Ray ray = filterTouch.ToRay(Singleton<GameCamera>.Instance.getCam());
		RaycastHit hit;
		foreach (Transform holder in new Transform[] { view.plateHolderCenter, view.plateHolderA, view.plateHolderB })
		{
			if (holder.childCount == 0)
			{
				continue;
			}
			JubangPlate plate = holder.GetChild(0).GetComponent<JubangPlate>();
			if (plate == null)
			{
				continue;
			}
			foreach (JubangPlateFood food in plate.JpFoods)
			{
				if (food.boxCol.Raycast(ray, out hit, 1000f))
				{
					hitPlate = plate;
					hitFood = food;
					return true;
				}
			}
			Collider plateCol = plate.GetComponent<Collider>();
			if (plate.JpLiquidFoods.Count > 0 && plateCol != null && plateCol.Raycast(ray, out hit, 1000f))
			{
				hitPlate = plate;
				hitFood = null;
				return true;
			}
		}
		return false;
	}

	private void Pick()
	{
		pickedPlate = hitPlate;
		Camera cam = Singleton<GameCamera>.Instance.getCam();
		if (hitFood == null)
		{
			// The plate's liquid is lifted as a LiquidFoodGameObjectSikdang that LiquidDragSikdang
			// drags and drops.
			LiquidFoodInstance lqd = pickedPlate.JpLiquidFoods[0].Instance;
			GameObject go = new GameObject("LiquidSikdang");
			go.transform.position = pickedPlate.transform.position;
			go.AddComponent<BoxCollider>();
			go.AddComponent<LiquidDragSikdang>();
			pickedLiquid = go.AddComponent<LiquidFoodGameObjectSikdang>();
			pickedLiquid.holder = pickedPlate.transform.parent;
			pickedLiquid.Init(lqd.GetColor(), lqd, Vector3.one, true, System.IntPtr.Zero);
			pickedLiquid.floatPos = go.transform.position;
			pickedLiquid.drag.curDragPos = go.transform.position;
			pickedLiquid.drag.TakeTouch(touch);
			return;
		}
		// A plate marked for group selection gives up all its foods at once.
		pickedFoods.Clear();
		if (pickedPlate.isGrpSel)
		{
			pickedFoods.AddRange(pickedPlate.JpFoods);
		}
		else
		{
			pickedFoods.Add(hitFood);
		}
		depthToCam = Vector3.Dot(hitFood.transform.position - cam.transform.position, cam.transform.forward);
		Vector3 touchPos = touch.ScreenPositionAtDepthOnCameraPlane(depthToCam, cam);
		pickedOrigins.Clear();
		pickedOffsets.Clear();
		foreach (JubangPlateFood food in pickedFoods)
		{
			pickedOrigins.Add(food.transform.localPosition);
			pickedOffsets.Add(food.transform.position - touchPos);
		}
	}

	private void Update()
	{
		if (touch == null || pickedFoods.Count == 0)
		{
			return;
		}
		// Held foods follow the finger at the depth they were picked at.
		Vector3 touchPos = touch.ScreenPositionAtDepthOnCameraPlane(depthToCam, Singleton<GameCamera>.Instance.getCam());
		for (int i = 0; i < pickedFoods.Count; i++)
		{
			Transform t = pickedFoods[i].transform;
			t.position = Vector3.Lerp(t.position, touchPos + pickedOffsets[i], Time.deltaTime * 20f);
		}
	}

	/// <summary>
	/// The held foods leave the plate and the table lists; a group is scored by its mean.
	/// </summary>
	private void EatPicked()
	{
		float score = 0f;
		EumsikGop overSpice = EumsikGop.NONE;
		foreach (JubangPlateFood food in pickedFoods)
		{
			pickedPlate.JpFoods.Remove(food);
			Singleton<EumsikJojulja>.Instance.RemoveFromTableFood(food.Instance);
			Object.Destroy(food.gameObject);
			score += food.Instance.RootEvaluateFood(FoodEvaluation, true);
			if (overSpice == EumsikGop.NONE)
			{
				overSpice = food.Instance.RootEvaluateOverSpice(FoodEvaluation);
			}
		}
		Taste(score / pickedFoods.Count, overSpice);
	}

	private void Taste(float score, EumsikGop overSpice)
	{
		string reaction = Reaction(score, overSpice);
		Debug.Log("Juingong tastes " + score + (overSpice != EumsikGop.NONE ? " (" + overSpice + ")" : "") + ": " + reaction);
		React(State.Eating, EatClip, reaction);
	}

	/// <summary>
	/// Over-seasoning wins over the score; the score is placed against the sheet's Love, Like,
	/// Dislike and Hate.
	/// </summary>
	private string Reaction(float score, EumsikGop overSpice)
	{
		switch (overSpice)
		{
			case EumsikGop.SALTY:
				return SaltyClip;
			case EumsikGop.PEPPERY:
				return PepperyClip;
			case EumsikGop.HOT:
				return HotClip;
			case EumsikGop.SOUR:
				return SourClip;
		}
		if (score >= FoodEvaluation.Love)
		{
			return LoveClip;
		}
		if (score >= FoodEvaluation.Like)
		{
			return LikeClip;
		}
		if (score <= FoodEvaluation.Hate)
		{
			return HateClip;
		}
		if (score <= FoodEvaluation.Dislike)
		{
			return DislikeClip;
		}
		return NormalClip;
	}

	/// <summary>
	/// Asked when a fridge food is dropped on her mouth: she turns away from a food that scores at
	/// or below Hate, and otherwise eats it.
	/// </summary>
	public bool WillIgnoreFood(EumsikGakChae food)
	{
		float score = food.RootEvaluateFood(FoodEvaluation, true);
		if (score <= FoodEvaluation.Hate)
		{
			Debug.Log("Juingong refuses " + food.OriginBlueprint.Type);
			React(State.Reacting, RefuseClip, null);
			return true;
		}
		Taste(score, food.RootEvaluateOverSpice(FoodEvaluation));
		return false;
	}

	public void ReactToSpawnFood(EumsikMulchae fgo)
	{
		if (Singleton<JuingongNoonJojulja>.Instance != null)
		{
			Singleton<JuingongNoonJojulja>.Instance.LookAtFood(fgo);
		}
		React(State.Reacting, LookFoodClip, null);
	}

	public void ReactToSpawnDish(bool isHot)
	{
		React(State.Reacting, isHot ? HotDishClip : DishClip, null);
	}

	public void MouthOpenDrink()
	{
		StopAllCoroutines();
		state = State.Drinking;
		anim.CrossFade(MouthOpenClip);
		anim.CrossFadeQueued(DrinkClip);
	}

	public void Drink()
	{
		// Called every frame of a sip; the sip loops until the mouth closes.
		state = State.Drinking;
		if (!anim.isPlaying)
		{
			anim.CrossFade(DrinkClip);
		}
	}

	/// <summary>
	/// The sip that empties the cup is tasted like a bite.
	/// </summary>
	public void MouthCloseDrink(JubangTableCup cup)
	{
		if (cup.cw.IsDrinkFinished() && cup.Instance != null)
		{
			float score = cup.Instance.RootEvaluateFood(FoodEvaluation, true);
			EumsikGop overSpice = cup.Instance.RootEvaluateOverSpice();
			string reaction = Reaction(score, overSpice);
			Debug.Log("Juingong drinks " + score + (overSpice != EumsikGop.NONE ? " (" + overSpice + ")" : "") + ": " + reaction);
			React(State.Drinking, MouthCloseClip, reaction);
		}
		else
		{
			React(State.Drinking, MouthCloseClip, null);
		}
	}

	public void SetIdle()
	{
		StopAllCoroutines();
		Idle();
	}

	private void Idle()
	{
		state = State.Default;
		anim.CrossFade(IdleClip);
	}

	private void React(State during, string clip, string then)
	{
		StopAllCoroutines();
		StartCoroutine(ReactCo(during, clip, then));
	}

	/// <summary>
	/// Plays clip, then the optional reaction, keeping state off Default until she is idle again.
	/// </summary>
	private IEnumerator ReactCo(State during, string clip, string then)
	{
		state = during;
		anim.CrossFade(clip);
		yield return new WaitForSeconds(anim.GetClip(clip).length);
		if (then != null)
		{
			state = State.Reacting;
			anim.CrossFade(then);
			yield return new WaitForSeconds(anim.GetClip(then).length);
		}
		Idle();
	}
}
