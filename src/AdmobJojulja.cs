/*
 * Keeps one persistent instance that creates an interstitial ad only when LocalDataController
 * reports ads mode ON. At Start it hooks the ad's load, open, fail and close events, builds one
 * shared AdRequest and starts loading. Callers show ads through ShowAdRoutine, which shows and
 * then requests the next ad, or ShowAdRoutineAccum, which shows only on every second call.
 * isAdShowing follows the open, fail and close events, and a close requests a fresh ad.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class AdmobJojulja : MonoBehaviour
{
    public static AdmobJojulja Instance;
    private InterstitialAd interstitial;
    private AdRequest.Builder builder;
    public AdRequest request;


    public int AdCounter = 0;

    public bool isAdShowing = false;

    public enum CallState
    {
        Default, CallFromSceneLoader, Mixing, EmptyMixing, ClosingLid
    }

    public CallState curCallstate = CallState.Default;

    private void Awake()
    {
        // The first instance claims Instance and survives scene loads; a later duplicate removes
        // only this component and leaves its GameObject in place.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }

        else
        {
            Destroy(this);
        }
    }

    void Start()
    {
        if (LocalDataController.Instance.GetAdsMode() == (int)AdsMode.ON)
        {
            interstitial = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");

            // 전면 광고 이벤트 리스닝 리시버 등록
            interstitial.OnAdLoaded += HandleInterstitialLoaded;
            interstitial.OnAdOpening += HandleInterstitialOpening;
            interstitial.OnAdFailedToLoad += HandleInterstitialFailed;
            interstitial.OnAdClosed += HandleInterstitialClosed;

            // 광고 리퀘스트 초기화 (에디터, 탑승단말기 등록)
            builder = new AdRequest.Builder();
            // The same built request is reused for every interstitial load and is also read by the
            // banner component.
            request = builder.AddTestDevice("SIMULATOR").AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
            LoadAd();
        }
    }

    public void LoadAd()
    {
        // The ads-mode test comes first so that, with ads off and interstitial never created, the
        // && stops before touching it; a load is skipped while an ad is already ready.
        if (LocalDataController.Instance.GetAdsMode() == (int)AdsMode.ON && !interstitial.IsLoaded())
        {
            interstitial.LoadAd(request);
        }
    }

    public bool IsLoaded()
    {
        return interstitial.IsLoaded();
    }

    public void ShowAd()
    {
        if (LocalDataController.Instance.GetAdsMode() == (int)AdsMode.ON && interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }

    public void ShowAdRoutine()
    {
        if (LocalDataController.Instance.GetAdsMode() == (int)AdsMode.ON)
        {
            Instance.ShowAd();
            // LoadAd runs even when ShowAd found nothing ready, so a call with no ad loaded still
            // starts a request.
            Instance.LoadAd();
        }
    }

    public void ShowAdRoutineAccum()
    {
        if (LocalDataController.Instance.GetAdsMode() == (int)AdsMode.ON)
        {
            // AdCounter counts skipped calls: from 0 the first call only raises it to 1, and the
            // second shows, reloads and resets to 0, so ads appear on every second call.
            if (AdCounter == 1)
            {
                ShowAd();
                LoadAd();
                AdCounter = 0;
            }

            else
            {
                AdCounter++;
            }
        }
    }

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialOpening(object sender, EventArgs args)
    {
		isAdShowing = true;
        print("HandleInterstitialShowing event received.");
    }

    public void HandleInterstitialFailed(object sender, EventArgs args)
    {
		isAdShowing = false;
		print("HandleInterstitialFailed event received.");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
		isAdShowing = false;
		print("HandleInterstitialClosed event received");
        Instance.LoadAd();
    }
}
