/*
 * Lets the kitchen tray take dragged plates: when a touch carrying a JubangPlate with food is
 * released over the tray collider, the plate is parented to one of two slots and marked as in the
 * tray. OnTouch stores the last touch that hit the tray, and Update follows it while held to
 * switch the tray highlight animation on or off as the finger enters or leaves the collider.
 * Update also pulses the tray hint while the table holds food and both slots are empty. Touch
 * handling is added on entering Jubang and removed when a tool loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrayToolButton : Singleton<TrayToolButton>
{
    private MTouch touch;
	private Collider col;

	public string ToolScene;
	private Vector3 originalScale;
	private float time = 0;
	public Animation IconAnimation;
	private ShelfController shelfController;
	
	private bool animationActive;

	private float d;
	private float startTime;
	private float currentLerpValue = 2;
	private Vector3 newPos;
	private Camera gameCamera;
	private Camera shelfCamera;
	private Vector3 originalPosition;
	public float XLerpOffset = 0f;
	public float YLerpOffset = 0f;
	public JubangGiguAni jbGiguAni;

	public FadingJojulja FadingJojulja;

	public bool isReleaseTouchOpen = false;

	/// <summary>
	/// True while the highlight animation is playing, so PlayAnimation and PlayIdleAnimation are
	/// only called when that state changes.
	/// </summary>
	bool isAniPlaying = false;

	public Transform trayHint;
	private Material trayHintMtl;

	/// <summary>
	/// Seconds spent in the Jubang scene; it only advances there and drives both hint pulses.
	/// </summary>
	public float trayTime;

	public Transform slotA;
	public Transform slotB;
	/// <summary>
	/// Plates placed in the tray; its count after adding picks the slot in ReleaseJplate.
	/// </summary>
	public List<JubangPlate> jplate;
	
	
	private void Start()
	{	

		// Renderer.material gives this renderer its own material instance, so the alpha changes in
		// Update affect only the hint.
		trayHintMtl = trayHint.GetComponent<Renderer>().material;

		col = GetComponent<Collider>();
		// Touch handling is registered when a load lands in the kitchen (Jubang), and is removed
		// again whenever a tool loads.
		Singleton<SceneLoader>.Instance.OnSceneLoaded += OnJubangLoaded;
		Singleton<GiguLoader>.Instance.OnToolDestroyed += OnJubangLoaded;
		Singleton<GiguLoader>.Instance.OnToolLoaded += OnMoveToAnotherScene;

		jplate = new List<JubangPlate>();
	}

	private void OnJubangLoaded()
	{
		if (Singleton<SceneLoader>.Instance.currentScene == SceneLoader.SceneList.Jubang)
		{
			Singleton<TouchSystem>.Instance.AddTouchDelegate(OnTouch, TouchWoosun.TRAY);
		}

	}
	
	public void OnTouch(List<MTouch> touches)
	{
		// While a GiguJojulja instance exists, tray touches are ignored entirely.
		if (Singleton<GiguJojulja>.Instance != null)
		{
			return;
		}
		
		foreach (MTouch touch in touches)
		{
			RaycastHit hit;

			if (col.Raycast(touch.ToRay(), out hit, 1000f))
			{
				// Kept for Update, which follows this touch while it is held to drive the
				// highlight.
				this.touch = touch;

				if(touch.State == MTouchState.Release)
				{	
					JubangPlate grabbedPlate = touch.UserData as JubangPlate;
					// A plate already in the tray is not added again.
					if (grabbedPlate == null || grabbedPlate.GetComponent<JubangPlateDrag>().isInTray) return;

					if (isAniPlaying == true)
					{
						jbGiguAni.PlayIdleAnimation();
						isAniPlaying = false;
					}

					// Plates holding neither solid nor liquid food are refused; each return here
					// leaves the whole handler, so later touches in the list are not checked.
					if (grabbedPlate.JpFoods.Count == 0 && grabbedPlate.JpLiquidFoods.Count == 0)
					{
						this.touch = null;
						return;
					}
					
					if (slotA.childCount != 0 && slotB.childCount != 0)
                    {
                        this.touch = null;
                        return;
					}

					StartCoroutine(ReleaseJplate(grabbedPlate));
					
					this.touch = null;
				}

				if (touch.State == MTouchState.Press)
                {
					JubangPlate grabbedPlate = touch.UserData as JubangPlate;
					// A press with no plate keeps the touch stored; a press carrying a plate
					// clears it.
					if (grabbedPlate == null) return;

					this.touch = null;
				}


			}
		}

	}

	private void Update()
	{
		if (Singleton<SceneLoader>.Instance.currentScene == SceneLoader.SceneList.Jubang)
		{
			trayTime += Time.deltaTime;



			// The tray hint pulses only when the table has food and neither slot holds a plate,
			// and meanwhile the plate deco button hint is kept off.
			if (!Singleton<JubangTableController>.Instance.IsJpTableEmpty() && slotA.childCount == 0 && slotB.childCount == 0)
            {
				// Alpha follows sin(trayTime * 10), one cycle about every 0.63 s; at trayTime
				// 0.157 s it is 1.
				float t = Mathf.Sin(trayTime * 10);

				Color c = trayHintMtl.color;
				c.a = t;
                trayHintMtl.color = c;

				Singleton<GuiJojulja>.Instance.plateDeCoButton.GetComponent<plateDeCoButton>().SetHintColorOff();

			}
            else
            {
				Color c = trayHintMtl.color;
				c.a = 1;
                trayHintMtl.color = c;
				
				// Once a slot is filled the tray hint stays solid and the deco button hint takes
				// over, unless the table is empty.
				if(!Singleton<JubangTableController>.Instance.IsJpTableEmpty())
					Singleton<GuiJojulja>.Instance.plateDeCoButton.GetComponent<plateDeCoButton>().SetHintColor(trayTime);
				else
					Singleton<GuiJojulja>.Instance.plateDeCoButton.GetComponent<plateDeCoButton>().SetHintColorOff();
			}

		}

		if (touch == null )
		{
			return;
		}
		else if (touch.State == MTouchState.Hold)
        {
			// While the stored touch is held with a plate not yet in the tray, the highlight
			// tracks whether the finger is over the tray collider.
			JubangPlate grabbedPlate = touch.UserData as JubangPlate;
			if (grabbedPlate == null || grabbedPlate.GetComponent<JubangPlateDrag>().isInTray) return;
			

			RaycastHit hit;
			if (col.Raycast(touch.ToRay(), out hit, 1000f))
			{
				//HighLight 재생
				if (isAniPlaying == false)
				{
					jbGiguAni.PlayAnimation();
					isAniPlaying = true;
				}
			}
			else
			{
				//HighLight 끄기
				if (isAniPlaying == true)
				{
					jbGiguAni.PlayIdleAnimation();
					isAniPlaying = false;
				}
			}


		}
	}

	private void OnMoveToAnotherScene()
	{
		Singleton<TouchSystem>.Instance.RemoveTouchDelegate(OnTouch);
	}

	/// <summary>
	/// Reports whether the touch's ray hits the tray collider within 1000 units.
	/// </summary>
	public bool TouchFilter(MTouch touch)
	{
		RaycastHit hit;
		if (col.Raycast(touch.ToRay(), out hit, 1000f)) {
			return true;
		}
		else {
			return false;
		}
	}

	IEnumerator ReleaseJplate(JubangPlate plate)
    {

		if (this.jplate.Count != 2)
        {
			this.jplate.Add(plate);

		}
        else
        {
            yield return null;
        }

        // The first plate goes to slotA; for a second plate slotB is used unless it already has a
        // child, in which case slotA is used, and the chosen parent's position becomes the plate's
        // OrgPos.
        if (this.jplate.Count == 1)
        {
			plate.transform.parent = slotA;
			plate.GetComponent<JubangPlateDrag>().OrgPos = slotA.position;
			plate.GetComponent<JubangPlateDrag>().isInTray = true;

		}		
		else if (this.jplate.Count == 2)
        {
            if (slotB.childCount != 0)
            {
				plate.transform.parent = slotA;
			}
            else
            {
				plate.transform.parent = slotB;
			}
					
					plate.GetComponent<JubangPlateDrag>().OrgPos = plate.transform.parent.position;
					plate.GetComponent<JubangPlateDrag>().isInTray = true;
				
				
		}

		yield return null;
	}

	/// <summary>
	/// Plays the tray animation once, waits its length, then hides the deco button, marks the dish
	/// finished and loads the Sikdang scene.
	/// </summary>
	IEnumerator LoadToolAnimation(int autoFoodInit = -1)
	{
        jbGiguAni.PlayAnimation();

        yield return new WaitForSeconds(jbGiguAni.GetAniLen());

        jbGiguAni.PlayIdleAnimation();

		Singleton<GuiJojulja>.Instance.plateDeCoButton.SetActive(false);

        Singleton<JuingongViewJojulja>.Instance.setDishFinished();
		Singleton<SceneLoader>.Instance.LoadScene(SceneLoader.SceneList.Sikdang);
	}

    /// <summary>
    /// Same animation cycle without the scene change; callers must run it with StartCoroutine.
    /// </summary>
    public IEnumerator OnceAnimation()
    {
        jbGiguAni.PlayAnimation();

        yield return new WaitForSeconds(jbGiguAni.GetAniLen());

        jbGiguAni.PlayIdleAnimation();
    }

}
