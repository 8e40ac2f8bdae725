// Stand-in for the Google Mobile Ads Unity plugin 5.x API (GoogleMobileAds.Api); not a rebuilt ad
// service: a plain stand-in. Ads "load" at once and showing one prints an "[ad] ..." line through Engine.Print.
using System;
using System.Collections.Generic;
using UnityEngine;

// events the stand-in never raises (no user leaves the app, banners are never clicked) are kept for the callers
#pragma warning disable CS0067

namespace GoogleMobileAds.Api
{
    public partial class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public partial class AdRequest
    {
        public List<string> TestDevices { get; } = new List<string>();
        public HashSet<string> Keywords { get; } = new HashSet<string>();

        public partial class Builder
        {
            readonly AdRequest m_Request = new AdRequest();
            public Builder AddTestDevice(string deviceId) { m_Request.TestDevices.Add(deviceId); return this; }
            public Builder AddKeyword(string keyword) { m_Request.Keywords.Add(keyword); return this; }
            public AdRequest Build() => m_Request;
        }
    }

    public enum AdPosition { Top = 0, Bottom = 1 }

    public partial class AdSize
    {
        public int Width { get; }
        public int Height { get; }
        public bool IsSmartBanner { get; }
        public AdSize(int width, int height) { Width = width; Height = height; }
        AdSize(bool smart) { IsSmartBanner = smart; }
        public static readonly AdSize Banner = new AdSize(320, 50);
        public static readonly AdSize SmartBanner = new AdSize(true);
    }

    public partial class InterstitialAd
    {
        bool m_Loaded, m_Destroyed;
        public string AdUnitId { get; }
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public InterstitialAd(string adUnitId) { AdUnitId = adUnitId; }
        /// <summary>Loads at once and raises OnAdLoaded.</summary>
        public void LoadAd(AdRequest request)
        {
            if (m_Destroyed) { OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "Ad destroyed" }); return; }
            m_Loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }
        public bool IsLoaded() => m_Loaded && !m_Destroyed;
        /// <summary>Prints "[ad] interstitial shown", raises OnAdOpening then OnAdClosed; the ad is used up.</summary>
        public void Show()
        {
            if (!IsLoaded()) return;
            Engine.Print("[ad] interstitial shown");
            m_Loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
        public void Destroy() { m_Destroyed = true; m_Loaded = false; }
    }

    public partial class BannerView
    {
        bool m_Destroyed;
        public string AdUnitId { get; }
        public AdSize Size { get; }
        public AdPosition Position { get; }
        public bool IsLoaded { get; private set; }
        public bool IsShown { get; private set; }
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { AdUnitId = adUnitId; Size = adSize; Position = position; }
        /// <summary>Loads at once (a loaded banner is shown, as the plugin does) and raises OnAdLoaded.</summary>
        public void LoadAd(AdRequest request)
        {
            if (m_Destroyed) { OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "Ad destroyed" }); return; }
            IsLoaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }
        public void Show() { if (m_Destroyed) return; IsShown = true; Engine.Print("[ad] banner shown"); }
        public void Hide() { if (m_Destroyed) return; IsShown = false; Engine.Print("[ad] banner hidden"); }
        public void Destroy() { m_Destroyed = true; IsShown = false; IsLoaded = false; }
    }
}
