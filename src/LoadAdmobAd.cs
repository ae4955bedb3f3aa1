using GoogleMobileAds.Api;
using UnityEngine;

public class LoadAdmobAd : MonoBehaviour
{
    public static LoadAdmobAd Instance { get; set; }

    public string appId;
    public string interstitialId;
    [HideInInspector]
    public int openCounts;

    // Set from RemoteConfig's worker thread, read on the main thread.
    volatile InterstitialAd interstitial;

    void Awake()
    {
        Instance = this;
    }

    public void InitializeAds()
    {
        MobileAds.Initialize(appId);
        RequestInterstitial();
    }

    void RequestInterstitial()
    {
        InterstitialAd ad = new InterstitialAd(interstitialId);
        ad.LoadAd(new AdRequest.Builder().Build());
        interstitial = ad;
    }

    public void ShowInterstitial()
    {
        if (interstitial == null || !interstitial.IsLoaded())
            return;
        interstitial.Show();
        RequestInterstitial();
    }
}
