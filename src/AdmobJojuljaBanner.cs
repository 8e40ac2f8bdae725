/*
 * Keeps one persistent instance that, with ads mode ON, creates a bottom smart banner at Start,
 * loads it with AdmobJojulja's shared request and shows it. Disabling the component hides the
 * banner, and ShowBanner shows it again.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobJojuljaBanner : MonoBehaviour
{
    public static AdmobJojuljaBanner Instance;
    public BannerView bannerView;


    private void Awake()
    {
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

    public void Start()
	{
		if (LocalDataController.Instance.GetAdsMode() == (int)AdsMode.ON)
		{
			// 배너광고 로드
			bannerView = new BannerView("YOUR_ADMOB_BANNER_UNIT_ID", AdSize.SmartBanner, AdPosition.Bottom);
			bannerView.LoadAd(AdmobJojulja.Instance.request);
			bannerView.Show();
		}
	}

    public void ShowBanner()
    {
        bannerView.Show();
    }

    public void OnDisable()
    {
        // bannerView stays null when ads mode was off at Start.
        if (bannerView != null)
        {
            bannerView.Hide();
        }
    }
}
