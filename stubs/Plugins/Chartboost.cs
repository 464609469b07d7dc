// Stand-in for the Chartboost plugin: there is no ad network here. Caching fills unless noFill is set;
// a shown interstitial stays on screen until the host closes it.
using System;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        string name;

        CBLocation(string name) { this.name = name; }

        public static CBLocation Default = new CBLocation("Default");

        public override string ToString() { return name; }
    }

    public enum CBImpressionError { NoAdFound }

    public static class Chartboost
    {
        /// <summary>Set by a test: caching fails, as when no ad can be had.</summary>
        public static bool noFill;
        /// <summary>Where the interstitial on screen was shown, if one is.</summary>
        public static CBLocation onScreen;
        static bool cached;

        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
        public static event Action<CBLocation> didDismissInterstitial, didCloseInterstitial, didClickInterstitial, didCacheInterstitial, didDisplayInterstitial;
        public static event Func<CBLocation, bool> shouldDisplayInterstitial;

        public static void cacheInterstitial(CBLocation location)
        {
            cached = !noFill;
            if (cached)
                didCacheInterstitial?.Invoke(location);
            else
                didFailToLoadInterstitial?.Invoke(location, CBImpressionError.NoAdFound);
        }

        public static bool hasInterstitial(CBLocation location) { return cached; }

        public static void showInterstitial(CBLocation location)
        {
            if (!cached || (shouldDisplayInterstitial != null && !shouldDisplayInterstitial(location)))
                return;
            cached = false;
            onScreen = location;
            Debug.Log("Chartboost interstitial on screen");
            didDisplayInterstitial?.Invoke(location);
        }

        /// <summary>The player closes the interstitial on screen.</summary>
        public static void closeInterstitial()
        {
            CBLocation location = onScreen;
            onScreen = null;
            Debug.Log("Chartboost interstitial closed");
            didDismissInterstitial?.Invoke(location);
            didCloseInterstitial?.Invoke(location);
        }
    }
}
