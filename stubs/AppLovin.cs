// Stand-in for the AppLovin ad SDK: prints each ad it would show.
using System;

public static class AppLovin
{
    public static void InitializeSdk() { Console.WriteLine("[ad] AppLovin started"); }

    public static void ShowInterstitial() { Console.WriteLine("[ad] AppLovin interstitial"); }
}
