// Stand-in for Prime31's Flurry analytics plug-in for Android: prints the session and the events it would send.
using System;

public static class FlurryAndroid
{
    public static void onStartSession(string apiKey, bool initializeInMomentsAdSdk, bool enableTestAds, bool enableErrorReporting)
    {
        Console.WriteLine("[analytics] session started");
    }

    public static void endTimedEvent(string eventName) { Console.WriteLine("[analytics] end " + eventName); }
}
