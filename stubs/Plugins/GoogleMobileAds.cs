// Stand-in for the Google Mobile Ads plugin: there is no ad network here. A load fills unless
// StandInAdClient.noFill is set; the banner prints where and at which size it shows and when it goes;
// a shown interstitial stays on screen until the host closes it.
using System;
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        string name;

        AdSize(string name) { this.name = name; }

        public static AdSize Banner = new AdSize("Banner");
        public static AdSize SmartBanner = new AdSize("SmartBanner");

        public override string ToString() { return name; }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class BannerView : AdEvents
    {
        IGoogleMobileAdsBannerClient client;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            client = new StandInAdClient(this);
            client.CreateBannerView(adUnitId, adSize, position);
        }

        public void LoadAd(AdRequest request) { client.LoadAd(request); }
        public void Destroy() { client.DestroyBannerView(); }
    }

    public class InterstitialAd : AdEvents
    {
        IGoogleMobileAdsInterstitialClient client;

        public InterstitialAd(string adUnitId)
        {
            client = new StandInAdClient(this);
            client.CreateInterstitialAd(adUnitId);
        }

        public void LoadAd(AdRequest request) { client.LoadAd(request); }
        public bool IsLoaded() { return client.IsLoaded(); }
        public void Show() { client.ShowInterstitial(); }
        public void Destroy() { client.DestroyInterstitial(); }
    }
}

namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /// <summary>The events of a banner or an interstitial, raised by its backend.</summary>
    public abstract class AdEvents
    {
        public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

        internal void Loaded(string error)
        {
            if (error == null)
                AdLoaded?.Invoke(this, EventArgs.Empty);
            else
                AdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = error });
        }

        internal void Opened() { AdOpened?.Invoke(this, EventArgs.Empty); }

        internal void Closed()
        {
            AdClosing?.Invoke(this, EventArgs.Empty);
            AdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>The stand-in backend of banners and interstitials.</summary>
    public class StandInAdClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient
    {
        /// <summary>Set by a test: every load fails, as when no ad can be had.</summary>
        public static bool noFill;
        /// <summary>The banner and the interstitial on screen, if any.</summary>
        public static StandInAdClient banner, interstitial;

        AdEvents ad;
        AdSize size;
        AdPosition position;
        bool loaded, isBanner;

        internal StandInAdClient(AdEvents ad) { this.ad = ad; }

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            isBanner = true;
            size = adSize;
            this.position = position;
        }

        public void CreateInterstitialAd(string adUnitId)
        {
        }

        /// <summary>A loaded banner shows at once.</summary>
        public void LoadAd(AdRequest request)
        {
            loaded = !noFill;
            if (loaded && isBanner)
                ShowBannerView();
            ad.Loaded(loaded ? null : "No fill");
        }

        public void ShowBannerView()
        {
            banner = this;
            Debug.Log("Banner " + size + " at the " + position);
        }

        public void HideBannerView()
        {
            if (banner != this)
                return;
            banner = null;
            Debug.Log("Banner gone");
        }

        public void DestroyBannerView() { HideBannerView(); }
        public bool IsLoaded() { return loaded; }
        public void DestroyInterstitial() { loaded = false; }

        /// <summary>An interstitial shows once.</summary>
        public void ShowInterstitial()
        {
            loaded = false;
            interstitial = this;
            Debug.Log("Interstitial on screen");
            ad.Opened();
        }

        /// <summary>The player closes the interstitial on screen.</summary>
        public static void CloseInterstitial()
        {
            StandInAdClient shown = interstitial;
            interstitial = null;
            Debug.Log("Interstitial closed");
            shown.ad.Closed();
        }
    }
}
