/*
 * Scene-aware controller that shows and hides GUI buttons and panels depending on the current
 * scene, loaded tools and whether the shop is open. Start fades in from white and shows the
 * restaurant (Sikdang) buttons once the fade is clear. Init must be called before the scene and
 * tool handlers can react to loader events. The ad and congrats panels only appear in Sikdang.
 * Opening the shop hides the current scene's own buttons, and closing it restores them based on
 * the scene at close time, so the shop should be opened and closed in the same scene.
 */
using UnityEngine;

public class GuiJojulja : Singleton<GuiJojulja> {

	public GameObject trayRootButton;
	public GameObject backButton;
    public GameObject plateBackButton;
    public GameObject plateDeCoButton;
    public GameObject plateDoneButton;
    public GameObject moveToJubangButton;
    public GameObject homeButton;
    public GameObject watchAdUI;
    public GameObject congratsAdUI;
    public GameObject decoSceneButton;
    public GameObject shopButton;
    public GameObject parentsLockPopup;
    public GameObject shop;
    public GameObject shopExitButton;
    public GameObject bannerBottomBar;

    public FadingJojulja FadingJojulja;

    [HideInInspector]
    public JubangPlate selectedTrayPlate;
    public int selectedTrayPlateIdx;

    public bool isShopOpen = false;

    // Use this for initialization
    void Start () {
        // This handler is subscribed before the fade starts so that it fires when the fade to
        // clear finishes.
        FadingJojulja.FadedToClear += ShowSikdangBtn;
        FadingJojulja.FadeToClearFromWhite();
        // The ads mode is stored as an int, so it is compared against the cast enum value. The
        // banner bar is shown and the ad routine started only when ads are on.
        if (LocalDataController.Instance.GetAdsMode() == (int)AdsMode.ON)
        {
            SetAdUI();
            AdmobJojulja.Instance.ShowAdRoutine();
        }
    }

    /// <summary>
    /// Only aspect ratios below 1.5 are scaled. For example, 1.33 passes both checks and each
    /// listed button shrinks to 80%, while 1.6 or 1.78 return unchanged. The scale is multiplied,
    /// so a second call shrinks the buttons to 64%.
    /// </summary>
    public void InitButtonScale()
    {
        Camera cam = Singleton<GameCamera>.Instance.getCam();
        if (cam.aspect >= 1.7f)
        {
            return;
        }
        if (cam.aspect >= 1.5f)
        {
            return;
        }

        trayRootButton.transform.localScale *= 0.8f;
        backButton.transform.localScale *= 0.8f;
        plateBackButton.transform.localScale *= 0.8f;
        plateDeCoButton.transform.localScale *= 0.8f;
        plateDoneButton.transform.localScale *= 0.8f;
        homeButton.transform.localScale *= 0.8f;
        decoSceneButton.transform.localScale *= 0.8f;
        shopButton.transform.localScale *= 0.8f;
    }

    public void SetAdUI()
    {
        bannerBottomBar.gameObject.SetActive(true);
    }
    public void SetAdUIOff()
    {
        bannerBottomBar.gameObject.SetActive(false);
    }

        /// <summary>
        /// Each call adds another subscription to the loader events. The tool events come from
        /// GiguLoader and the scene event from SceneLoader.
        /// </summary>
        public void Init(){
		Singleton<SceneLoader>.Instance.OnSceneLoaded += new SceneLoader.SceneLoaderHandler(OnSceneLoaded);
		Singleton<GiguLoader>.Instance.OnToolDestroyed += new GiguLoader.ToolLoaderDL(OnToolDestroyed);
		Singleton<GiguLoader>.Instance.OnToolLoaded += new GiguLoader.ToolLoaderDL(OnToolLoaded);
	}


	/// <summary>
	/// Tray and back buttons appear for every loaded tool. The deco button plays its idle animation
	/// and is shown only when GiguLoader's string scene name is JuBang; otherwise its hint color is
	/// reset and it is hidden.
	/// </summary>
	void OnToolLoaded(){
		ShowTrayBtn();
		ShowBackBtn();
        if(Singleton<GiguLoader>.Instance.currentScene == "JuBang")
        {
            plateDeCoButton.GetComponent<plateDeCoButton>().anim.CrossFadeQueued("buttonAnimIdle", 0.5f, QueueMode.PlayNow);
            plateDeCoButton.SetActive(true);
        }
        else
        {
            plateDeCoButton.GetComponent<plateDeCoButton>().SetHintColorOff();
            plateDeCoButton.SetActive(false);
        }
    }

    /// <summary>
    /// When a tool is removed, the deco button is shown again whatever the scene is.
    /// </summary>
    void OnToolDestroyed(){
        HideBackBtn();
        HideTrayBtn();
        plateDeCoButton.SetActive(true);
    }

	/// <summary>
	/// Jubang shows the deco button and hides the restaurant buttons, and Sikdang shows them. Any
	/// other scene leaves every button as it was.
	/// </summary>
	void OnSceneLoaded(){
        if (Singleton<SceneLoader>.Instance.currentScene == SceneLoader.SceneList.Jubang)
        {
            plateDeCoButton.SetActive(true);
            HideSikdangBtn();
        }
        if (Singleton<SceneLoader>.Instance.currentScene== SceneLoader.SceneList.Sikdang){
			ShowSikdangBtn();
		}
	}

	void OnSceneFinished(){
		Debug.Log("OnSceneFinished");
	}

    /// <summary>
    /// The scene check means the fade callback shows nothing outside Sikdang.
    /// </summary>
    public void ShowSikdangBtn()
    {
        if (Singleton<SceneLoader>.Instance.currentScene == SceneLoader.SceneList.Sikdang)
        {
            moveToJubangButton.SetActive(true);
            homeButton.SetActive(true);

            shopButton.SetActive(true);
        }
    }

    public void HideSikdangBtn()
    {
        moveToJubangButton.SetActive(false);
        homeButton.SetActive(false);
        shopButton.SetActive(false);
    }

    /// <summary>
    /// Showing is limited to Sikdang, while hiding is unconditional; ShowCongratsUI follows the
    /// same rule.
    /// </summary>
    public void ShowAdsUI()
    {
        if (Singleton<SceneLoader>.Instance.currentScene == SceneLoader.SceneList.Sikdang)
        {
            watchAdUI.SetActive(true);
        }
    }

    public void HideAdsUI()
    {
        watchAdUI.SetActive(false);
    }

    /// <summary>
    /// In Sikdang the three navigation buttons are hidden; in any other scene only the deco button
    /// is hidden. HideShopUI re-shows whichever set matches the scene when it runs.
    /// </summary>
    public void ShowShopUI()
    {
        isShopOpen=true;
        shop.gameObject.SetActive(true);
        shopExitButton.gameObject.SetActive(true);

        if (Singleton<SceneLoader>.Instance.currentScene == SceneLoader.SceneList.Sikdang)
        {
            moveToJubangButton.gameObject.SetActive(false);
            shopButton.gameObject.SetActive(false);
            homeButton.gameObject.SetActive(false);
        }
        else
        {
            plateDeCoButton.gameObject.SetActive(false);
        }
    }

    public void HideShopUI()
    {
        isShopOpen = false;
        shop.gameObject.SetActive(false);
        shopExitButton.gameObject.SetActive(false);

        if (Singleton<SceneLoader>.Instance.currentScene == SceneLoader.SceneList.Sikdang)
        {
            moveToJubangButton.gameObject.SetActive(true);
            homeButton.gameObject.SetActive(true);

            shopButton.gameObject.SetActive(true);
        }
        else
        {
            plateDeCoButton.gameObject.SetActive(true);
        }
    }

    public void ShowCongratsUI()
    {
        if (Singleton<SceneLoader>.Instance.currentScene == SceneLoader.SceneList.Sikdang)
        {
            congratsAdUI.SetActive(true);
        }
    }

    public void HideCongratsUI()
    {
        congratsAdUI.SetActive(false);
    }

    public void ShowTrayBtn(){
		trayRootButton.SetActive(true);
	}

	public void HideTrayBtn(){
		trayRootButton.SetActive(false);
	}

	public void ShowBackBtn(){
		backButton.SetActive(true);
	}

    public void HideBackBtn(){
		backButton.SetActive(false);
	}
}
