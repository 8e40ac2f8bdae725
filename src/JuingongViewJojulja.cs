/*
 * Presents served dishes on a tray at the table and clears them once everything is eaten.
 * setDishFinished hides the tray and moves the plates listed in TrayToolButton into the center, A
 * and B holders, turning drink plates into new cup objects. It then tells JuingongJojulja that a
 * dish arrived. Every frame, Update polls the first child of each holder and EumsikJojulja's table
 * lists. When nothing is left, the tray is open and the Sikdang scene is loaded, it starts
 * InitTrayCo to clear the holders and restore the tray, and starts ShowGiftBoxCo once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JuingongViewJojulja : Singleton<JuingongViewJojulja>
{
	public Transform tray;

	public Transform plateHolderCenter;

	public Transform plateHolderA;

	public Transform plateHolderB;

	private Vector3 origP;

	/// <summary>
	/// Hiding spot 5 units back along z from the tray position captured in Start.
	/// </summary>
	private Vector3 hiddenP;

	public GameObject liquid;

	public GameObject plateCup;

	/// <summary>
	/// True while InitTrayCo runs; the coroutine clears it at the end, which stops Update from
	/// starting a second copy.
	/// </summary>
	public bool initTray;

	/// <summary>
	/// Becomes false in setDishFinished and true again when InitTrayCo puts the tray back. Update
	/// only detects a finished meal while it is false.
	/// </summary>
	public bool isTrayClosed = true;

	public bool isEatFinished = true;

	/// <summary>
	/// Set when the gift box coroutine starts and cleared only by initSikdang, so the gift box
	/// check runs at most once per meal.
	/// </summary>
	private bool isAdOn;

	private int AdCounter;

	private int GiftBoxCounter;

	private void Start()
	{
		this.origP = this.tray.position;
		this.hiddenP = this.origP + new Vector3(0f, 0f, -5f);
	}

	public void initSikdang()
	{
		// The tray is reset only if the last meal finished, but isAdOn is always cleared.
		if (this.isEatFinished)
		{
			this.tray.position = this.origP;
			this.isTrayClosed = true;
		}
		this.isAdOn = false;
	}

	public void Update()
	{
		// Counts holders whose dish is still in use, checking only child 0 of each holder. In A
		// and B, a child without JubangPlate is treated as a JubangTableCup; the center checks
		// both components separately. A cup counts as unfinished while it is being touched, even
		// when its drink is finished.
		int unfinished = 0;
		if (this.plateHolderA.childCount != 0)
		{
			if (this.plateHolderA.GetChild(0).GetComponent<JubangPlate>() != null)
			{
				if (this.plateHolderA.GetChild(0).GetComponent<JubangPlate>().JpFoods.Count > 0 || this.plateHolderA.GetChild(0).GetComponent<JubangPlate>().JpLiquidFoods.Count > 0)
				{
					unfinished++;
				}
			}
			else if (!this.plateHolderA.GetChild(0).GetComponent<JubangTableCup>().cw.IsDrinkFinished() || this.plateHolderA.GetChild(0).GetComponent<JubangTableCup>().isTouching())
			{
				unfinished++;
			}
		}
		if (this.plateHolderB.childCount != 0)
		{
			if (this.plateHolderB.GetChild(0).GetComponent<JubangPlate>() != null)
			{
				if (this.plateHolderB.GetChild(0).GetComponent<JubangPlate>().JpFoods.Count > 0 || this.plateHolderB.GetChild(0).GetComponent<JubangPlate>().JpLiquidFoods.Count > 0)
				{
					unfinished++;
				}
			}
			else if (!this.plateHolderB.GetChild(0).GetComponent<JubangTableCup>().cw.IsDrinkFinished() || this.plateHolderB.GetChild(0).GetComponent<JubangTableCup>().isTouching())
			{
				unfinished++;
			}
		}
		if (this.plateHolderCenter.childCount != 0)
		{
			if (this.plateHolderCenter.GetChild(0).GetComponent<JubangPlate>() != null && (this.plateHolderCenter.GetChild(0).GetComponent<JubangPlate>().JpFoods.Count > 0 || this.plateHolderCenter.GetChild(0).GetComponent<JubangPlate>().JpLiquidFoods.Count > 0))
			{
				unfinished++;
			}
			if (this.plateHolderCenter.GetChild(0).GetComponent<JubangTableCup>() != null && (!this.plateHolderCenter.GetChild(0).GetComponent<JubangTableCup>().cw.IsDrinkFinished() || this.plateHolderCenter.GetChild(0).GetComponent<JubangTableCup>().isTouching()))
			{
				unfinished++;
			}
		}
		// All five conditions must hold: no dish in use in the holders, no food or liquid
		// registered on the table, the character in Default state, the tray open, and the Sikdang
		// scene current.
		if (unfinished == 0 && Singleton<EumsikJojulja>.Instance.tableFood.Count == 0 && Singleton<EumsikJojulja>.Instance.tableLiquidFood.Count == 0 && Singleton<JuingongJojulja>.Instance.state == JuingongJojulja.State.Default && !this.isTrayClosed && Singleton<SceneLoader>.Instance.currentScene == SceneLoader.SceneList.Sikdang)
		{
			// Recomputed every frame, so any leftover food sets it back to false.
			this.isEatFinished = true;
			if (!this.initTray)
			{
				this.initTray = true;
				base.StartCoroutine(this.InitTrayCo());
			}
			if (!this.isAdOn)
			{
				this.isAdOn = true;
				base.StartCoroutine(this.ShowGiftBoxCo());
			}
		}
		else
		{
			this.isEatFinished = false;
		}
	}

	/// <summary>
	/// Lowers each food on the plate 0.003 units in local space and sizes its box collider to half
	/// its display mesh bounds. Repeated calls lower the food again.
	/// </summary>
	public void SetPosFood(JubangPlate jplate)
	{
		if (jplate.JpFoods.Count == 0)
		{
			return;
		}
		using (List<JubangPlateFood>.Enumerator enumerator = jplate.JpFoods.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				JubangPlateFood jubangPlateFood = enumerator.Current;
				Vector3 localPosition = jubangPlateFood.transform.localPosition;
				jubangPlateFood.transform.localPosition = localPosition + new Vector3(0f, -0.003f, 0f);
				jubangPlateFood.boxCol.size = jubangPlateFood.Instance.DisplayMesh.bounds.size * 0.5f;
			}
		}
	}

	public void setDishFinished()
	{
		// Runs before the plate-count check, so even with no plates the tray is hidden and marked
		// open. The early return below then skips the clear and ReactToSpawnDish.
		this.tray.position = this.hiddenP;
		this.isTrayClosed = false;
		bool isHot = false;
		if (Singleton<TrayToolButton>.Instance.jplate.Count == 0)
		{
			return;
		}
		// A single dish goes to the center holder. If the center is occupied, the new dish goes to
		// A and the item already there moves to B.
		if (Singleton<TrayToolButton>.Instance.jplate.Count == 1)
		{
			JubangPlate jubangPlate = Singleton<TrayToolButton>.Instance.jplate[0];
			JubangPlateDrag drag = jubangPlate.transform.GetComponent<JubangPlateDrag>();
			Singleton<JubangTableController>.Instance.RemovePlateGrpMember(jubangPlate);
			this.SyncTray(jubangPlate.transform.GetComponent<JubangPlateDrag>().jplateIdx);
			if (!drag.isCup)
			{
				if (jubangPlate.GetComponent<JubangPlateSmoke>().IsHot())
				{
					// isHot becomes true if any moved plate reports hot, and is passed to
					// ReactToSpawnDish at the end.
					isHot = true;
				}
				if (this.plateHolderCenter.childCount != 0)
				{
					jubangPlate.transform.parent = this.plateHolderA;
					this.plateHolderCenter.GetChild(0).parent = this.plateHolderB;
					this.plateHolderB.GetChild(0).transform.localPosition = Vector3.zero;
				}
				else
				{
					jubangPlate.transform.parent = this.plateHolderCenter;
				}
				jubangPlate.transform.localPosition = Vector3.zero;
				// A single dish is turned 180 degrees about Y and scaled to 7. Its button and drag
				// components are disabled, so the plate can no longer be moved from the holder.
				jubangPlate.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
				jubangPlate.transform.localScale = new Vector3(7f, 7f, 7f);
				jubangPlate.transform.GetComponent<JubangPlateButton>().enabled = false;
				jubangPlate.transform.GetComponent<JubangPlateDrag>().enabled = false;
				// A plate with more than 5 foods is marked isGrpSel.
				if (jubangPlate.JpFoods.Count > 5)
				{
					jubangPlate.isGrpSel = true;
				}
				this.SetPosFood(jubangPlate);
			}
			else
			{
				// A drink is carried by a new plateCup clone. The first liquid's instance is
				// handed to the cup, its DisplayMesh is cleared, the water is tinted with its
				// colour, and the dragged plate is destroyed. This path needs at least one entry
				// in JpLiquidFoods.
				LiquidFoodInstance instance = jubangPlate.JpLiquidFoods[0].Instance;
				GameObject cup = UnityEngine.Object.Instantiate<GameObject>(this.plateCup, this.plateHolderCenter.transform.position, this.plateCup.transform.rotation);
				JubangTableCupWater cw = cup.GetComponent<JubangTableCup>().cw;
				cup.GetComponent<JubangTableCup>().Instance = instance;
				instance.DisplayMesh = null;
				cw.SetColor(instance.GetColor());
				if (this.plateHolderCenter.childCount != 0)
				{
					cup.transform.parent = this.plateHolderA;
					this.plateHolderCenter.GetChild(0).parent = this.plateHolderB;
					this.plateHolderB.GetChild(0).transform.localPosition = Vector3.zero;
				}
				else
				{
					cup.transform.parent = this.plateHolderCenter;
				}
				cup.transform.localPosition = Vector3.zero;
				UnityEngine.Object.Destroy(jubangPlate.gameObject);
			}
		}
		else if (Singleton<TrayToolButton>.Instance.jplate.Count == 2)
		{
			JubangPlate firstPlate = Singleton<TrayToolButton>.Instance.jplate[0];
			JubangPlateDrag drag = firstPlate.transform.GetComponent<JubangPlateDrag>();
			Singleton<JubangTableController>.Instance.RemovePlateGrpMember(firstPlate);
			this.SyncTray(firstPlate.transform.GetComponent<JubangPlateDrag>().jplateIdx);
			if (!drag.isCup)
			{
				if (firstPlate.GetComponent<JubangPlateSmoke>().IsHot())
				{
					isHot = true;
				}
				firstPlate.transform.parent = this.plateHolderA;
				firstPlate.transform.localPosition = Vector3.zero;
				firstPlate.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
				firstPlate.transform.localScale = new Vector3(7f, 7f, 7f);
				firstPlate.transform.GetComponent<JubangPlateButton>().enabled = false;
				firstPlate.transform.GetComponent<JubangPlateDrag>().enabled = false;
				if (firstPlate.JpFoods.Count > 5)
				{
					firstPlate.isGrpSel = true;
				}
				this.SetPosFood(firstPlate);
			}
			else
			{
				LiquidFoodInstance instance = firstPlate.JpLiquidFoods[0].Instance;
				GameObject cup = UnityEngine.Object.Instantiate<GameObject>(this.plateCup, this.plateHolderA.transform.position, this.plateCup.transform.rotation);
				JubangTableCupWater cw = cup.GetComponent<JubangTableCup>().cw;
				cup.GetComponent<JubangTableCup>().Instance = instance;
				instance.DisplayMesh = null;
				cw.SetColor(instance.GetColor());
				cup.transform.parent = this.plateHolderA.transform;
				cup.transform.localPosition = Vector3.zero;
				UnityEngine.Object.Destroy(firstPlate.gameObject);
			}
			JubangPlate secondPlate = Singleton<TrayToolButton>.Instance.jplate[1];
			drag = secondPlate.transform.GetComponent<JubangPlateDrag>();
			Singleton<JubangTableController>.Instance.RemovePlateGrpMember(secondPlate);
			this.SyncTray(secondPlate.transform.GetComponent<JubangPlateDrag>().jplateIdx);
			if (!drag.isCup)
			{
				if (secondPlate.GetComponent<JubangPlateSmoke>().IsHot())
				{
					isHot = true;
				}
				secondPlate.transform.parent = this.plateHolderB;
				secondPlate.transform.localPosition = Vector3.zero;
				secondPlate.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
				secondPlate.transform.localScale = new Vector3(7f, 7f, 7f);
				secondPlate.transform.GetComponent<JubangPlateButton>().enabled = false;
				secondPlate.transform.GetComponent<JubangPlateDrag>().enabled = false;
				if (secondPlate.JpFoods.Count > 5)
				{
					secondPlate.isGrpSel = true;
				}
				this.SetPosFood(secondPlate);
			}
			else
			{
				LiquidFoodInstance instance = secondPlate.JpLiquidFoods[0].Instance;
				GameObject cup = UnityEngine.Object.Instantiate<GameObject>(this.plateCup, this.plateHolderB.transform.position, this.plateCup.transform.rotation);
				JubangTableCupWater cw = cup.GetComponent<JubangTableCup>().cw;
				cup.GetComponent<JubangTableCup>().Instance = instance;
				instance.DisplayMesh = null;
				cw.SetColor(instance.GetColor());
				cup.transform.parent = this.plateHolderB.transform;
				cup.transform.localPosition = Vector3.zero;
				UnityEngine.Object.Destroy(secondPlate.gameObject);
			}
		}
		// The list is cleared only after the dishes have moved, and only when at least one was
		// present.
		Singleton<TrayToolButton>.Instance.jplate.Clear();
		Singleton<JuingongJojulja>.Instance.ReactToSpawnDish(isHot);
	}

	/// <summary>
	/// Removes and destroys every food and liquid left on tray plate idx, and unregisters them from
	/// EumsikJojulja so that Update's table counts can reach zero. The loops run backwards so that
	/// removing the current entry does not skip the next one.
	/// </summary>
	private void SyncTray(int idx)
	{
		SunbanJubsi sunbanJubsi = Singleton<SunbanJojulja>.Instance.getPlates()[idx];
		if (sunbanJubsi.GetTrayFoods().Count != 0)
		{
			for (int i = sunbanJubsi.GetTrayFoods().Count - 1; i >= 0; i--)
			{
				SunbanEumsik sunbanEumsik = sunbanJubsi.GetTrayFoods()[i];
				sunbanJubsi.GetTrayFoods().Remove(sunbanEumsik);
				Singleton<EumsikJojulja>.Instance.RemoveFromTableFood(sunbanEumsik.Instance);
				UnityEngine.Object.Destroy(sunbanEumsik.gameObject);
			}
		}
		if (sunbanJubsi.GetTrayLiquids().Count != 0)
		{
			for (int j = sunbanJubsi.GetTrayLiquids().Count - 1; j >= 0; j--)
			{
				TrayLiquidFood trayLiquidFood = sunbanJubsi.GetTrayLiquids()[j];
				sunbanJubsi.GetTrayLiquids().Remove(trayLiquidFood);
				Singleton<EumsikJojulja>.Instance.RemoveFromTableLiquid(trayLiquidFood.Instance);
				UnityEngine.Object.Destroy(trayLiquidFood.gameObject);
			}
		}
	}

	private IEnumerator InitTrayCo()
	{
		// After 0.5 s, each holder's dish is nudged once along negative z and cups are marked
		// isFinished. After another 0.5 s, all three holders are emptied and the tray is restored.
		yield return new WaitForSeconds(0.5f);
		if (this.plateHolderCenter.childCount != 0)
		{
			if (this.plateHolderCenter.GetChild(0).GetComponent<JubangPlate>() != null)
			{
				Vector3 pos = this.plateHolderCenter.GetChild(0).transform.position;
				// This is a single Lerp step, not an animation. At 60 fps, Time.deltaTime × 3 is
				// about 0.05, so a plate moves about 0.025 of its 0.5 offset.
				this.plateHolderCenter.GetChild(0).transform.position = Vector3.Lerp(pos, pos + new Vector3(0f, 0f, -0.5f), Time.deltaTime * 3f);
			}
			if (this.plateHolderCenter.GetChild(0).GetComponent<JubangTableCup>() != null)
			{
				this.plateHolderCenter.GetChild(0).GetComponent<JubangTableCup>().isFinished = true;
				Vector3 pos = this.plateHolderCenter.GetChild(0).transform.position;
				this.plateHolderCenter.GetChild(0).transform.position = Vector3.Lerp(pos, pos + new Vector3(0f, 0f, -5f), Time.deltaTime * 3f);
			}
		}
		if (this.plateHolderA.childCount != 0)
		{
			if (this.plateHolderA.GetChild(0).GetComponent<JubangPlate>() != null)
			{
				Vector3 pos = this.plateHolderA.GetChild(0).transform.position;
				this.plateHolderA.GetChild(0).transform.position = Vector3.Lerp(pos, pos + new Vector3(0f, 0f, -0.5f), Time.deltaTime * 4f);
			}
			if (this.plateHolderA.GetChild(0).GetComponent<JubangTableCup>() != null)
			{
				this.plateHolderA.GetChild(0).GetComponent<JubangTableCup>().isFinished = true;
				Vector3 pos = this.plateHolderA.GetChild(0).transform.position;
				// Holders A and B use rate 4. At 60 fps that is about 0.067 of the offset, so a
				// cup moves about 0.33 of its 5 units.
				this.plateHolderA.GetChild(0).transform.position = Vector3.Lerp(pos, pos + new Vector3(0f, 0f, -5f), Time.deltaTime * 4f);
			}
		}
		if (this.plateHolderB.childCount != 0)
		{
			if (this.plateHolderB.GetChild(0).GetComponent<JubangPlate>() != null)
			{
				Vector3 pos = this.plateHolderB.GetChild(0).transform.position;
				this.plateHolderB.GetChild(0).transform.position = Vector3.Lerp(pos, pos + new Vector3(0f, 0f, -0.5f), Time.deltaTime * 4f);
			}
			if (this.plateHolderB.GetChild(0).GetComponent<JubangTableCup>() != null)
			{
				this.plateHolderB.GetChild(0).GetComponent<JubangTableCup>().isFinished = true;
				Vector3 pos = this.plateHolderB.GetChild(0).transform.position;
				this.plateHolderB.GetChild(0).transform.position = Vector3.Lerp(pos, pos + new Vector3(0f, 0f, -5f), Time.deltaTime * 4f);
			}
		}
		yield return new WaitForSeconds(0.5f);
		if (this.plateHolderCenter.childCount != 0)
		{
			UnityEngine.Object.Destroy(this.plateHolderCenter.GetChild(0).gameObject);
		}
		if (this.plateHolderA.childCount != 0)
		{
			UnityEngine.Object.Destroy(this.plateHolderA.GetChild(0).gameObject);
		}
		if (this.plateHolderB.childCount != 0)
		{
			UnityEngine.Object.Destroy(this.plateHolderB.GetChild(0).gameObject);
		}
		this.tray.position = this.origP;
		this.isTrayClosed = true;
		// Clearing initTray lets Update start this coroutine again for the next meal.
		this.initTray = false;
		yield return null;
		yield break;
	}

	private IEnumerator ShowGiftBoxCo()
	{
		// Releases the gift box after 1 s, and only while LocalDataController reports that not all
		// are opened.
		if (!LocalDataController.Instance.IsAllOpened())
		{
			yield return new WaitForSeconds(1f);
			Singleton<GiftBoxController>.Instance.ReleaseGiftBox();
		}
		yield return null;
		yield break;
	}
}
