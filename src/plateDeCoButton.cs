/*
 * A GUI button that leaves the Jubang view. A press plays the tap sound and the press animation,
 * hides the deco-scene button, then runs Move, which either starts an animation on TrayToolButton
 * or returns to Sikdang. It also handles the Android back event while GiguLoader reports JuBang,
 * and SetHintColor and SetHintColorOff blink a hint sprite. Start registers the touch delegate,
 * subscribes to the back event and places the button; OnDestroy unsubscribes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class plateDeCoButton : MonoBehaviour {
	
	protected MTouch touch;
    Collider col;
    public Animation anim;
	public Transform hintButton;
    /// <summary>
    /// Public, but overwritten in Start with hintButton's SpriteRenderer.
    /// </summary>
    public SpriteRenderer hintRender;
    
	public void Start() {
      
		// register for touch 
		Singleton<TouchSystem>.Instance.AddTouchDelegate(OnTouch, TouchWoosun.GUI);
        

		// get collider
		col = GetComponentInChildren<Collider>();
        hintRender = hintButton.GetComponent<SpriteRenderer>();
        // Paired with the removal in OnDestroy, so a destroyed button no longer receives back
        // presses.
        Singleton<PicaJojulja>.Instance.OnAndroidBackPressed += OnBackPressed;
        // Uses the same top-left placement as ShareButton: a point 12% across the top edge,
        // projected onto a plane 0.3 units in front of the GUI camera.
        Vector2 screenPoint = new Vector2(Screen.width * 0.12f, Screen.height);
        Vector3 camForward = Singleton<GUICamera>.Instance.getCam().transform.forward;
        Vector3 camPos = Singleton<GUICamera>.Instance.getCam().transform.position;
        Plane fakeHitPlane = new Plane(camForward, camPos + camForward * 0.3f);
        Ray r = Singleton<GUICamera>.Instance.getCam().ScreenPointToRay(screenPoint);
        float hitDist;
        fakeHitPlane.Raycast(r, out hitDist);
        transform.position = new Vector3(r.GetPoint(hitDist).x, transform.position.y, r.GetPoint(hitDist).z);
    }
    void OnDestroy()
    {
        // The singleton may already be gone when this object is destroyed, so it is checked before
        // unsubscribing.
        if (Singleton<PicaJojulja>.Instance != null)
        {
            Singleton<PicaJojulja>.Instance.OnAndroidBackPressed -= OnBackPressed;
        }
    }
	// touched 
	public void OnTouch(List<MTouch> touches) {

		
		if (touch == null) {
			touch = TouchSystem.FilterTouch(MTouchState.Press, TouchFilter, false);
			if (touch != null) {
                Singleton<SoriJojulja>.Instance.PlayEffect(Singleton<PicaSoriJungsim>.Instance.ToolBackButton, 1f, -1);
                if (TouchFilter(touch)) {
					OnRelease();
				}
				touch = null;
			}
		}
	}

    void OnBackPressed()
    {
        Debug.Log(Singleton<GiguLoader>.Instance.currentScene);
        // Back acts only in JuBang. It loads Sikdang directly, skipping the press animation and
        // Move's plate checks, and deactivates the button.
        if (Singleton<GiguLoader>.Instance.currentScene == "JuBang")
        {
            Debug.Log(Singleton<GiguLoader>.Instance.currentScene);
            Singleton<SceneLoader>.Instance.LoadScene(SceneLoader.SceneList.Sikdang);
            transform.gameObject.SetActive(false);
        }
    }
    public void OnRelease() {
        // Without a JuingongViewJojulja a press does nothing, since Move reads that singleton.
        if (Singleton<JuingongViewJojulja>.Instance != null) {
            StartCoroutine(ClickBtn());
        }
    }

	protected bool TouchFilter(MTouch touch) {
		RaycastHit hit;
		return col.Raycast(touch.ToRay(Singleton<GUICamera>.Instance.getCam()), out hit, 1000f);
	}


    /// <summary>
    /// If TrayToolButton.jplate has plates and holders A and B are both filled, Move only starts
    /// OnceAnimation and stays in Jubang. If there are plates but a holder is empty, it marks the
    /// dish finished and leaves. With no plates, it reinitialises Sikdang only when holders A, B
    /// and center are all empty, then leaves. Every leaving path loads Sikdang and deactivates this
    /// button.
    /// </summary>
    void Move()
    {
        if (Singleton<TrayToolButton>.Instance.jplate.Count != 0)
        {
            JuingongViewJojulja jVJ = Singleton<JuingongViewJojulja>.Instance;
            if (jVJ.plateHolderA.childCount != 0 && jVJ.plateHolderB.childCount != 0)
            {
                // Started by name, so TrayToolButton must have a coroutine method named exactly
                // OnceAnimation.
                Singleton<TrayToolButton>.Instance.StartCoroutine("OnceAnimation");
            }
            else
            {
                Singleton<JuingongViewJojulja>.Instance.setDishFinished();
                Singleton<SceneLoader>.Instance.LoadScene(SceneLoader.SceneList.Sikdang);
                transform.gameObject.SetActive(false);
            }
        }
        else
        {
            JuingongViewJojulja jVJ = Singleton<JuingongViewJojulja>.Instance;
            if (jVJ.plateHolderA.childCount == 0 && jVJ.plateHolderB.childCount == 0 && jVJ.plateHolderCenter.childCount == 0)
            {
                Singleton<JuingongViewJojulja>.Instance.initSikdang();
            }
            Singleton<SceneLoader>.Instance.LoadScene(SceneLoader.SceneList.Sikdang);
            transform.gameObject.SetActive(false);

        }
    }

    public void SetHintColor(float time)
    {
        if (hintRender == null)
        {
            return;
        }
        // Alpha follows sin(10·time), so it peaks at 1 every 0.628 s; for example, time 0.157
        // gives sin(1.57) ≈ 1. On half of each cycle the value is negative and is stored as it is.
        float t = Mathf.Sin(time * 10);
        hintRender.color = new Color(1, 1, 1,t);
        
    }
    public void SetHintColorOff()
    {
        if (hintRender == null)
        {
            return;
        }
        Color color = hintRender.color;
        color.a = 0;
        hintRender.color = color;
    }

    IEnumerator ClickBtn()
    {
        anim.Play("buttonAnimNormal");
        yield return new WaitForSeconds(anim.GetClip("buttonAnimNormal").length);
        // Move runs only after the press clip finishes, and the idle clip is played after Move
        // returns.
        Singleton<GuiJojulja>.Instance.decoSceneButton.SetActive(false);
        Move();
        anim.Play("buttonAnimIdle");
        yield return null;
    }
}
