/*
 * Base component that sets up a top banner and two interstitial ad networks, then rotates
 * interstitials between them. Awake restores the network index from PlayerPrefs or picks one at
 * random, and each ShowInterstitialAds call advances it, shows that network's ad if loaded and
 * reloads the other.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NapAdsScript : MonoBehaviour
{
    private int MAX_ADS_NETWORK = 2;

    private StartApp.BannerAd SABanner;
    private StartApp.InterstitialAd SAInterstitial;

    private bool isSetupAds = false;
    private int adsValue;
    void Awake()
    {
        if (!isSetupAds)
        {
            // With nothing stored, Random.Range(0, 2) gives 0 or 1.
            adsValue = PlayerPrefs.GetInt("adsValue", UnityEngine.Random.Range(0, MAX_ADS_NETWORK));
            isSetupAds = true;

            ReBanner();
            ReInterstitial();
        }
    }

    public void ReInterstitial()
    {
        AppLovin.InitializeSdk();
        AppLovin.PreloadInterstitial();

        SAInterstitial = StartApp.AdSdk.Instance.CreateInterstitial();
        SAInterstitial.LoadAd(StartApp.InterstitialAd.AdType.FULLSCREEN);
    }

    public void ReBanner()
    {
        SABanner = StartApp.AdSdk.Instance.CreateBanner();
        SABanner.PreLoad();

        SABanner.ShowInPosition(StartApp.BannerAd.BannerPosition.TOP);
    }

    public void ShowInterstitialAds()
    {
        // Alternates 0 and 1 and persists it, so the rotation continues across launches.
        adsValue = (adsValue + 1) % MAX_ADS_NETWORK;
        PlayerPrefs.SetInt("adsValue", adsValue);

        switch (adsValue)
        {
            case 0:
                {
                    if (SAInterstitial.IsReady())
                    {
                        SAInterstitial.ShowAd();
                    }

                    // Reloads the other network, which the next call will use.
                    AppLovin.PreloadInterstitial();
                    break;
                }
            case 1:
                {
                    if (AppLovin.HasPreloadedInterstitial())
                    {
                        AppLovin.ShowInterstitial();
                    }

                    SAInterstitial.LoadAd(StartApp.InterstitialAd.AdType.FULLSCREEN);
                    break;
                }
            default:
                break;
        }
    }
}
