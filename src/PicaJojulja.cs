using System.Collections;
using UnityEngine;

/// <summary>
/// The game's root in the main scene: wires the GUI to the scene and tool loaders, fits the
/// buttons and cameras to the screen, passes on the Android back key, counts scene switches for
/// the interstitial ad, and goes back to the title.
/// </summary>
public class PicaJojulja : Singleton<PicaJojulja>
{
    public event System.Action OnAndroidBackPressed;

    // Raised by SceneLoader and GiguLoader on every switch; the ad shows when it reads 4.
    public int sceneAdCounter = 0;

    void Start()
    {
        // SceneLoader and GiguLoader exist from Awake on, and Init must run only once.
        Singleton<GuiJojulja>.Instance.Init();
        StartCoroutine(FitScreenCo());
    }

    IEnumerator FitScreenCo()
    {
        // Waits a frame so every Start (the camera's FOV, the tray's art) has read the screen's own
        // aspect before the cameras are letterboxed to 5:3.
        yield return null;
        Singleton<GuiJojulja>.Instance.InitButtonScale();
        Singleton<FixCamRes>.Instance.UpdateResolution();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && OnAndroidBackPressed != null)
        {
            OnAndroidBackPressed();
        }
    }

    public void MoveToDoip()
    {
        Application.LoadLevel("Doip");
    }
}
