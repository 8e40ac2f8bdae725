using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Tray button shown in the tools: a tap opens or closes the tray shelf. Like BackButton, its
/// trayP panel slides 0.8 units left while the tray is on.
/// </summary>
public class TrayButton : MonoBehaviour {

	protected MTouch touch;

	public Collider col;

	public Transform trayP;

	Vector3 orgP;
	Vector3 downP;

	bool isTrayOn = false;

	void Start(){
		orgP = trayP.localPosition;
		downP = orgP + new Vector3(-0.8f, 0, 0);

		Singleton<TouchSystem>.Instance.AddTouchDelegate(OnTouch, TouchWoosun.GUI);
	}

	/// <summary>
	/// Each press on the collider is handled once, within the same call.
	/// </summary>
	public void OnTouch(List<MTouch> touches)
	{
		if (touch == null)
		{
			touch = TouchSystem.FilterTouch(MTouchState.Press, TouchFilter);

			if (touch == null)
				return;

			// Not marked Used: SunbanJojulja and FryingPanController look for presses on this
			// button themselves.
			OnRelease();
			touch = null;
		}
	}

	/// <summary>
	/// Opens or closes the shelf, and slides this button and the back button along with it, as
	/// LiquidDrag does when a long press opens the tray.
	/// </summary>
	public void OnRelease()
	{
		trayP.GetComponent<Animation>().Play("buttonAnim");

		if (Singleton<SunbanJojulja>.Instance.IsClosed)
			Singleton<SunbanJojulja>.Instance.Open();
		else
			Singleton<SunbanJojulja>.Instance.Close();

		ChangeButton();
		Singleton<GuiJojulja>.Instance.backButton.GetComponent<BackButton>().ChangeButton();
	}

	public void ChangeButton()
	{
		isTrayOn = !isTrayOn;
	}

	public void Update()
	{
		Vector3 p = trayP.localPosition;
		p.x = Mathf.Lerp(p.x, isTrayOn ? downP.x : orgP.x, Time.deltaTime * 10.0f);
		trayP.localPosition = p;
	}

	// true if the touch should interact with the target
	protected bool TouchFilter(MTouch touch)
	{
		RaycastHit hit;
		return col.Raycast(touch.ToRay(Singleton<GUICamera>.Instance.getCam()), out hit, 1000f);
	}
}
