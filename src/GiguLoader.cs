/*
 * Switches between tool scenes behind a white fade. Load hides the buttons, rejects a call while
 * loading or for the current scene, records the target and fades to white. The FadedToWhite event
 * runs SetScene, which starts fading back, optionally after an ad. It tears down the current tool
 * and either loads the target additively or, for the kitchen scene, turns the camera to the
 * kitchen camera. The FadedToClear event runs LoadFinished, which clears the loading flag and
 * raises OnToolLoaded when a tool exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GiguLoader : Singleton<GiguLoader>
{ 
    public delegate void ToolLoaderDL();

    public string CharacterViewScene;
    public string JubangScene;
    public string DefaultScene;
    public string currentScene;
    string targetScene;
    public string beforeScene;
    bool loadingScene;
    public GameObject trayRootButton;
    public GameObject backButton;
    public int autoFoodImport = -1;
    GiguJojulja lastToolRoot;

    public FadingJojulja FadingJojulja;

    public event ToolLoaderDL OnToolWillBeDestroyed;
    public event ToolLoaderDL OnToolDestroyed;
    public event ToolLoaderDL OnToolLoaded;

    void Start()
    {
        // The character view scene is loaded additively at startup and counts as the current
        // scene.
        Application.LoadLevelAdditive(CharacterViewScene);
        currentScene = CharacterViewScene;
        FadingJojulja.FadedToWhite += SetScene;
        FadingJojulja.FadedToClear += LoadFinished;
    }

    public void Load(string sceneName , int autoFoodImport = -1)
    {
        // The buttons are hidden even when the load is rejected just below.
        Singleton<GuiJojulja>.Instance.plateDeCoButton.SetActive(false);
        Singleton<GuiJojulja>.Instance.backButton.SetActive(false);
        Singleton<GuiJojulja>.Instance.trayRootButton.SetActive(false);

        if (loadingScene || sceneName == currentScene)
            return;

        Singleton<TrayToolButton>.Instance.jplate.Clear();
        // Set before the fade so any further Load call is ignored until LoadFinished.
        loadingScene = true;
        this.autoFoodImport = autoFoodImport;
        targetScene = sceneName;
        FadeToWhite();
    }

    void SetScene()
    {
        // The fade back starts first, so the scene work below happens while the screen is still
        // white.
        if (LocalDataController.Instance.GetAdsMode() == (int)AdsMode.ON) StartCoroutine(FadeToClearAdCo());
        else FadeToClear();
        Singleton<SoriJojulja>.Instance.StopAllEffects();
        // Before any Load, targetScene is null, so a fade to white only stops sounds and fades
        // back.
        if (targetScene == null)
            return;
        if (Singleton<SunbanJojulja>.Instance.IsClosed == false)
            Singleton<SunbanJojulja>.Instance.Close();
        beforeScene = currentScene;

        // The kitchen scene is not loaded; the current tool is destroyed and the camera turned to
        // jubangCam.
        if (targetScene == JubangScene)
        {
            if (LocalDataController.Instance.GetAdsMode() == (int)AdsMode.ON)
            {
                AdmobJojuljaBanner.Instance.gameObject.SetActive(true);
                AdmobJojuljaBanner.Instance.ShowBanner();
                Singleton<GuiJojulja>.Instance.bannerBottomBar.gameObject.SetActive(true);
            }
            if(Singleton<GiguJojulja>.Instance != null)
                DestroyTool();


            Transform targetCamera = Singleton<JubangViewRootController>.Instance.jubangCam.transform;
            MoveCamera(targetCamera);
            
        }
        else
        {
            if (LocalDataController.Instance.GetAdsMode() == (int)AdsMode.ON)
            {
                AdmobJojuljaBanner.Instance.gameObject.SetActive(false);
                Singleton<GuiJojulja>.Instance.bannerBottomBar.gameObject.SetActive(false);
            }
            // The additive load completes on a later frame, so the new tool's GiguJojulja sets the
            // camera in its own Start.
            Application.LoadLevelAdditive(targetScene);
            if (Singleton<GiguJojulja>.Instance != null)
            {
                DestroyTool();
                Transform targetCamera = Singleton<GiguJojulja>.Instance.targetCam;
                MoveCamera(targetCamera);
            }
            
        }
        currentScene = targetScene;
        StartCoroutine(DelayCo());
    }

    public void FadeToClear()
    {
        FadingJojulja.FadeToClearFromWhite();
    }
    public void FadeToWhite()
    {
        FadingJojulja.FadeToWhite();
    }

    public void DestroyTool()
    {
        if (Singleton<GiguJojulja>.Instance != null) lastToolRoot = Singleton<GiguJojulja>.Instance;
        // Cleared on every teardown, so an import request applies to a single load.
        autoFoodImport = -1;
        if (lastToolRoot != null)
        {        
            // OnToolWillBeDestroyed fires before the tool is destroyed and OnToolDestroyed after,
            // only when a tool existed.
            if (OnToolWillBeDestroyed != null)
            {
                   OnToolWillBeDestroyed();
            }
            lastToolRoot.DestroyTool();
            lastToolRoot = null;
            if (OnToolDestroyed != null)
            {
                OnToolDestroyed();
            }
        }
    }
    public void MoveCamera(Transform targetCam)
    {
        Vector3 lockAdPosition = targetCam.transform.GetComponent<CamAdPosition>().AdPosition;
        Vector3 lockDefPosition = targetCam.transform.GetComponent<CamAdPosition>().DefPosition;

        // With ads on, the camera rests at AdPosition; otherwise at DefPosition.
        Singleton<GameCamera>.Instance.OrgPos = (LocalDataController.Instance.GetAdsMode() == (int)AdsMode.ON) ? lockAdPosition : lockDefPosition;
        Singleton<GameCamera>.Instance.transform.rotation = targetCam.transform.rotation;
    }

    public void LoadFinished()
    {
        loadingScene = false;
        if (Singleton<GiguJojulja>.Instance == null)
            return;
        if (OnToolLoaded != null)
        {
            OnToolLoaded();
        }
    }

    IEnumerator FadeToClearAdCo()
    {
        AdmobJojulja.Instance.LoadAd();
        // The counter goes 0 to 4 over four scene changes and the ad shows on the fifth, 1 s in,
        // with 0.5 s more before fading.
        if (Singleton<PicaJojulja>.Instance.sceneAdCounter == 4)
        {
            yield return new WaitForSeconds(1);
            AdmobJojulja.Instance.ShowAd();
            Singleton<PicaJojulja>.Instance.sceneAdCounter = 0;
            yield return new WaitForSeconds(0.5f);
        }
        else Singleton<PicaJojulja>.Instance.sceneAdCounter += 1;
        FadeToClear();
        yield return null;
    }

    IEnumerator DelayCo()
    {
        yield return new WaitForSeconds(1);
    }
}
