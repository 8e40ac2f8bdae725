/*
 * Switches the single game camera between the Jubang and Sikdang views behind a white fade.
 * LoadScene stores the target and fades to white. The fader's FadedToWhite event then calls
 * SetScene, which starts the fade back, after an interstitial step when ads mode is on. SetScene
 * also repositions the camera and resets Jubang state. The FadedToClear event raises
 * OnSceneLoaded. Start must run before any LoadScene so these handlers are hooked up.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
public class SceneLoader : Singleton<SceneLoader>
{

    /// <summary>
    /// Starts as Sikdang and is updated to the target only at the end of SetScene, after the camera
    /// has moved.
    /// </summary>
    public SceneList currentScene;
    SceneList targetScene;

    public Camera jubangCam;
    public Camera sikdangCam;
    public Camera jubangPlateCam;
    public FadingJojulja FadingJojulja;

    int AdCounter;
    public delegate void SceneLoaderHandler();
    public event SceneLoaderHandler OnSceneLoaded;
    public event SceneLoaderHandler OnSceneFinished;


    void Start()
    {
        
        currentScene = SceneList.Sikdang;
        
        // FadedToWhite drives SetScene and FadedToClear drives LoadFinished, so each LoadScene
        // runs as fade out, scene switch, fade in, then OnSceneLoaded.
        this.FadingJojulja.FadedToWhite += SetScene;
        this.FadingJojulja.FadedToClear += LoadFinished;
    }
    public void LoadScene(SceneList targetScene)
    {
        this.targetScene = targetScene;
        FadeToWhite();
    }
    void SetScene() {

        // The fade back is requested before the switch below. With ads on and the counter at 4,
        // the fade is held back for 1.5 s around the ad. Otherwise the coroutine calls FadeToClear
        // before it first yields.
        if (LocalDataController.Instance.GetAdsMode() == (int)AdsMode.ON)
        {
            StartCoroutine(FadeToClearAdCo());
        }
        else
        {
            FadeToClear();
        }




        switch (this.targetScene) {

            case SceneList.Jubang:
                Singleton<GiguLoader>.Instance.currentScene = "JuBang";
                Singleton<TrayToolButton>.Instance.trayTime = 0f;
                // GiguLoader.currentScene is set before MoveCamera because SetFov reads it to pick
                // the narrow-screen FOV.
                MoveCamera(Singleton<GameCamera>.Instance.getCam(), this.jubangCam);
                Singleton<JubangViewRootController>.Instance.Awake();

                // Both branches set the character idle and resync the tray spot. Only a closed
                // tray also reinitialises Sikdang state and moves food, with AddTableFood running
                // before SyncTraySpot and DestroyTableFood.
                if (Singleton<JuingongViewJojulja>.Instance.isTrayClosed)
                {
                Singleton<JuingongViewJojulja>.Instance.initSikdang();
                Singleton<JuingongJojulja>.Instance.SetIdle();
                Singleton<SunbanJojulja>.Instance.AddTableFood();
                     Singleton<JubangTableController>.Instance.SyncTraySpot();
                    
                    Singleton<EumsikJojulja>.Instance.DestroyTableFood();
                }
                else
                {
                    Singleton<JuingongJojulja>.Instance.SetIdle();
                    Singleton<JubangTableController>.Instance.SyncTraySpot();
                }
                break;

            case SceneList.Sikdang:
                Singleton<GiguLoader>.Instance.currentScene = "SikDang";
                MoveCamera(Singleton<GameCamera>.Instance.getCam(), this.sikdangCam);

                break;

        }
        // Sound effects stop on every switch. A target with no case here, such as Deco, changes no
        // camera but still becomes currentScene.
        Singleton<SoriJojulja>.Instance.StopAllEffects();
        this.currentScene = this.targetScene;
    }

    /// <summary>
    /// The game camera's position is not changed here. Only GameCamera.OrgPos is set, to the
    /// target's CamAdPosition ad position or default position depending on ads mode. Rotation and
    /// FOV are copied at once. The target camera must carry a CamAdPosition component.
    /// </summary>
    public void MoveCamera(Camera movingCamera, Camera targetCamera)
    {

        Vector3 adCameraPos = targetCamera.transform.GetComponent<CamAdPosition>().AdPosition;
        Vector3 defCameraPos = targetCamera.transform.GetComponent<CamAdPosition>().DefPosition;

        Singleton<GameCamera>.Instance.OrgPos = LocalDataController.Instance.GetAdsMode() == (int)AdsMode.ON ? adCameraPos : defCameraPos; 


        movingCamera.transform.rotation = targetCamera.transform.rotation;

        SetFov(movingCamera, targetCamera);
    }

    public void SetFov(Camera movingCamera, Camera targetCamera)
    {

       
      

        // Screens (as GameCamera.Start saw them, before FixCamRes letterboxes the camera) 1.7 or
        // wider (16:9) and 1.5 or wider (3:2) copy the target camera's FOV; narrower screens such
        // as 4:3 get fixed FOVs of 28 in the kitchen and 24 in the dining room.
        if ((float)Screen.width / Screen.height >= 1.7)
        {

            movingCamera.fieldOfView = targetCamera.fieldOfView;
        }
        else if ((float)Screen.width / Screen.height >= 1.5)
        {
            movingCamera.fieldOfView = targetCamera.fieldOfView;
           
        }
        else
        {
            // GiguLoader.currentScene already holds the destination, because SetScene updates it
            // before calling MoveCamera.
            if (Singleton<GiguLoader>.Instance.currentScene == "JuBang")
            {
                movingCamera.fieldOfView = 28;
            }
            else
            {
                movingCamera.fieldOfView = 24;
            }
            Debug.Log("4:3");

        }
    }


    public void LoadFinished()
    {
        // Returns quietly when nothing has subscribed, since invoking a null event would throw.
        if (OnSceneLoaded == null)
        {
            return;
        }
        OnSceneLoaded();
    }

    public void SceneFinished()
    {
    }

    public void FadeToClear()
    {
        this.FadingJojulja.FadeToClearFromWhite();
    }

    public void FadeToWhite()
    {
        this.FadingJojulja.FadeToWhite();
    }

    IEnumerator DelayCo()
    {
        yield return new WaitForSeconds(1.0f);
    }

    /// <summary>
    /// Ad pacing uses the counter shared on the PicaJojulja singleton. Values 0 to 3 only
    /// increment; the call that finds 4 shows the ad after one second and resets the counter.
    /// Starting from 0, calls one to four count up and the fifth shows an ad, so one in five
    /// ad-mode switches shows one. LoadAd runs on every call.
    /// </summary>
    IEnumerator FadeToClearAdCo() {

        AdmobJojulja.Instance.LoadAd();
        
       
        if(Singleton<PicaJojulja>.Instance.sceneAdCounter == 4)
        {
            
            yield return new WaitForSeconds(1.0f);
            AdmobJojulja.Instance.ShowAd();
            Singleton<PicaJojulja>.Instance.sceneAdCounter = 0;
            // The extra half second keeps the screen white after ShowAd, before fading back in.
            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            Singleton<PicaJojulja>.Instance.sceneAdCounter += 1;
        }
        

        FadeToClear();
        yield return null;
    }


    public enum SceneList
    {
        Jubang, Sikdang, Deco
    }
}
