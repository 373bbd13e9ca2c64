// Stand-in for the RevMob ad SDK: prints each ad it would show or open.
using System;
using System.Collections.Generic;

public class RevMob
{
    public static RevMob Start(Dictionary<string, string> appIds, string gameObjectName)
    {
        Console.WriteLine("[ad] RevMob started for " + gameObjectName);
        return new RevMob();
    }

    public void ShowFullscreen() { Console.WriteLine("[ad] RevMob fullscreen"); }

    public void OpenAdLink() { Console.WriteLine("[ad] RevMob ad link"); }
}

public class RevMobBanner { }
