// Stand-in for Prime31's Chartboost ad plug-in for Android: prints each ad it would cache and show.
using System;

public static class ChartboostAndroid
{
    public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession)
    {
        Console.WriteLine("[ad] Chartboost started");
    }

    public static void cacheMoreApps() { Console.WriteLine("[ad] Chartboost caches more apps"); }

    public static void cacheInterstitial(string location) { Console.WriteLine("[ad] Chartboost caches an interstitial"); }

    public static void showInterstitial() { Console.WriteLine("[ad] Chartboost interstitial"); }

    public static void showMoreApps() { Console.WriteLine("[ad] Chartboost more apps"); }
}
