// Stand-in for the AppLovin ad SDK: no ad network is reached; an interstitial shown is a line on standard output.
using System;

public static class AppLovin
{
    private static bool isPreloaded;

    public static void InitializeSdk()
    {
    }

    public static void PreloadInterstitial()
    {
        isPreloaded = true;
    }

    // Ready once preloaded and until shown.
    public static bool HasPreloadedInterstitial()
    {
        return isPreloaded;
    }

    public static void ShowInterstitial()
    {
        isPreloaded = false;
        Console.WriteLine("AppLovin interstitial shown");
    }
}
