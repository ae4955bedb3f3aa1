// Stand-in for the Google Mobile Ads SDK: serves no real ad. Loading succeeds at once, and showing
// prints one line naming the ad unit, as the engine stand-in prints what a player sees.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }

    public static class MobileAds
    {
        internal static string appId;

        public static void Initialize(string applicationId) { appId = applicationId; }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        volatile bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) { loaded = MobileAds.appId != null; }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            UnityEngine.Engine.Print("ad interstitial " + adUnitId + " shown");
        }
    }
}
