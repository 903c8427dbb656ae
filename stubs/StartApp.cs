// Stand-in for the StartApp ad SDK: no ad network is reached; a banner or an interstitial shown is a line on
// standard output.
using System;

namespace StartApp
{
    public class AdSdk
    {
        public static AdSdk Instance = new AdSdk();

        public BannerAd CreateBanner()
        {
            return new BannerAd();
        }

        public InterstitialAd CreateInterstitial()
        {
            return new InterstitialAd();
        }
    }

    public class BannerAd
    {
        public enum BannerPosition
        {
            TOP
        }

        private bool isLoaded;

        public void PreLoad()
        {
            isLoaded = true;
        }

        public void ShowInPosition(BannerPosition position)
        {
            if (isLoaded)
            {
                Console.WriteLine("StartApp banner at " + position);
            }
        }
    }

    public class InterstitialAd
    {
        public enum AdType
        {
            FULLSCREEN
        }

        private bool isLoaded;

        public void LoadAd(AdType type)
        {
            isLoaded = true;
        }

        // Ready once loaded and until shown.
        public bool IsReady()
        {
            return isLoaded;
        }

        public void ShowAd()
        {
            isLoaded = false;
            Console.WriteLine("StartApp interstitial shown");
        }
    }
}
