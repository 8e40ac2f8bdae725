// Stand-in for the Google Mobile Ads Unity plugin 5.x API (GoogleMobileAds.Api); not a rebuilt ad
// service: a plain stand-in. Ads "load" at once and showing one prints an "[ad] ..." line through Engine.Print.
using System;
using UnityEngine;

// the stand-in never fails to load, but the game subscribes to the event
#pragma warning disable CS0067

namespace GoogleMobileAds.Api
{
    public partial class AdFailedToLoadEventArgs : EventArgs { }

    public partial class AdRequest
    {
        public partial class Builder
        {
            readonly AdRequest m_Request = new AdRequest();
            public Builder AddTestDevice(string deviceId) => this;
            public AdRequest Build() => m_Request;
        }
    }

    public enum AdPosition { Bottom = 1 }

    public partial class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public partial class InterstitialAd
    {
        bool m_Loaded;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { }
        /// <summary>Loads at once and raises OnAdLoaded.</summary>
        public void LoadAd(AdRequest request)
        {
            m_Loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }
        public bool IsLoaded() => m_Loaded;
        /// <summary>Prints "[ad] interstitial shown", raises OnAdOpening then OnAdClosed; the ad is used up.</summary>
        public void Show()
        {
            if (!IsLoaded()) return;
            Engine.Print("[ad] interstitial shown");
            m_Loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public partial class BannerView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
        /// <summary>Loads at once (a loaded banner is shown, as the plugin does).</summary>
        public void LoadAd(AdRequest request) { }
        public void Show() { Engine.Print("[ad] banner shown"); }
        public void Hide() { Engine.Print("[ad] banner hidden"); }
    }
}
