/*
 * Holds global static state and helpers shared by the menu and the game: the selected car and
 * road, store and ads flags, Facebook login state, and the ad, rating and store-link calls.
 * Unlocks and purchases are stored in PlayerPrefs as keys whose presence alone means owned. Gems
 * are stored as one integer and volumes as floats, and each setter saves at once. MenuManager sets
 * FBWaitForAnswer and polls it until one of the Facebook callbacks here clears it.
 */
using System;
using UnityEngine;
using Prime31;
using URandom;

public enum PlayerType
{
    Lame,
    Swat,
    Lambo
}

public enum RoadType
{
    Day,
    Night,
    Rain
}

public enum ObjType
{
    Sphere,
    Cube,
    Capsule
}

public enum AndroidStore
{
    Google,
    Amazon,
    Nook
}



public class Statics
{
    private const string STR_FacebookError = "Facebook Error";
    private const string STR_FacebookLoginFailed = "Facebook Login failed. ";
    private const string STR_OK = "OK";
    private const string STR_FB = "FB";
    /// <summary>
    /// Mirrors the last value passed through GetGems or SetGems.
    /// </summary>
    public static int totalGemsNow;
    /// <summary>
    /// These PlayerPrefs key names must stay fixed, or values saved under the old names are no
    /// longer found.
    /// </summary>
    private const string STR_Ads = "ads";
    private const string STR_Gems = "gems";
    private const string STR_Lambo = "lambo";
    private const string STR_Swat = "swat";
    private const string STR_Night = "night";
    private const string STR_Rain = "rain";

    public static RevMob revmob;

    /// <summary>
    /// MenuManager's SetPrePlayChoices resets both to these defaults.
    /// </summary>
    public static RoadType currentRoad = RoadType.Day;
    public static PlayerType currentPlayer = PlayerType.Lame;
    
    /*....Store specific....*/
    public static AndroidStore currentAndroidStore = AndroidStore.Amazon;
    public static bool IsPaidApp = false;
    public static string GoogleIAPLic = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
    /// <summary>
    /// SetStore sets these three flags together with currentAndroidStore.
    /// </summary>
    public static bool isAmazon = false;
    public static bool isNook = false;
    public static bool isGoogle = true;
    public enum StoreRequested 
    {
        GooglePlay,
        Amazon,
        AppleStoreMobile
    };
    
    public static bool gotStoreItems = false;
    /// <summary>
    /// Starts true, and GetAdsStatus and SetNoAds refresh it.
    /// </summary>
    public static bool hasAds = true;

    /// <summary>
    /// Order matters. MenuManager's Buy methods pick entries by index 0 to 6, and ApplyPurchase
    /// matches these same strings.
    /// </summary>
    public static string[] productsCodes = new string[] {"1000_gems", "5000_gems", "10000_gems", "50000_gems", "doublegems", "removeads", "unlockads"};
    public static bool resuming = false;
    /// <summary>
    /// The cast keeps only the low 32 bits of the tick count as the seed.
    /// </summary>
    public static UnityRandom rnd = new UnityRandom((int)DateTime.Now.Ticks);
    public static bool moPubInterstOk = false;

    public static void GotMoPubInterstitial()
    {
        moPubInterstOk = true;
    }
    
    //facebook
    public static string FBReadPerms = "user_about_me,user_birthday,user_location,read_friendlists";
    public static string FBWritePerms = "user_about_me,user_birthday,user_location,read_friendlists,publish_actions";
    public static bool FBWasAuthorized = false;
    public static bool FBReadOK = false;
    public static bool FBWriteOK = false;
    /// <summary>
    /// True while a login or permission request is pending. MenuManager sets it and polls it, and
    /// the failure and session callbacks below clear it.
    /// </summary>
    public static bool FBWaitForAnswer = false;
    /// <summary>
    /// The last error text from a failure callback. MenuManager appends it to its alerts.
    /// </summary>
    public static string FBLastAnswer = string.Empty;
    public static string URL_RATE = "http://www.games.example/retroracing/rate";

    /// <summary>
    /// True once FBsessionOpened has stored the key, including on later launches.
    /// </summary>
    public static bool hasFB()
    {
        return PlayerPrefs.HasKey(STR_FB);
    }

    /// <summary>
    /// Ends the wait and keeps the error text. FBReadOK stays false, and the waiting coroutine
    /// treats that as failure.
    /// </summary>
    public static void FBLoginFailed(P31Error obj)
    {
        FBWaitForAnswer = false;
        FBLastAnswer = obj.message;
    }

    /// <summary>
    /// Ends the wait, marks read permission granted, and stores the key that hasFB checks.
    /// </summary>
    public static void FBsessionOpened()
    {
        FBWaitForAnswer = false;
        FBWasAuthorized = true;
        FBReadOK = true;
        PlayerPrefs.SetInt(STR_FB, 1);
        PlayerPrefs.Save();
    }

    public static void FBOnInitComplete()
    {
    }

    public static void FBOnHide(bool hiding)
    {
    }

    public static void FBreauthorizationSucceeded()
    {

    }

    /// <summary>
    /// Ends the wait and marks publish permission as not granted, so MenuManager shows its
    /// permission alert with this message.
    /// </summary>
    public static void FBreauthorizationFailed(P31Error obj)
    {
        FBWaitForAnswer = false;
        FBWriteOK = false;
        FBLastAnswer = obj.message;
    }

    /// <summary>
    /// Picks a store link by platform. For Google Play and Apple it also picks by IsPaidApp, while
    /// the Amazon link ignores it. A value outside the three named ones falls through to the Apple
    /// links.
    /// </summary>
    public static string GetAppStoreUrl(StoreRequested platform)
    {
        if (platform == StoreRequested.GooglePlay)
        {
            if (IsPaidApp)
            {
                return "https://play.google.com/store/apps/details?id=com.TopSpeedBikeRaceDrive4LifePaid";
            }
            return "https://play.google.com/store/apps/details?id=com.TopSpeedBikeRaceDrive4Life";
        }
        else if (platform == StoreRequested.AppleStoreMobile)
        {
            if (IsPaidApp)
            {
                return "https://itunes.apple.com/us/app/top-speed-bike-race-drive/id656877061?ls=1&mt=8";
            }
            return "https://itunes.apple.com/us/app/top-speed-bike-race-drive/id643033661?ls=1&mt=8";
        }
        else if (platform == StoreRequested.Amazon)
        {
            return "http://www.amazon.com/gp/mas/dl/android?p=com.TopSpeedBikeRaceDrive4LifePaid"; //not specific for Paid right now
        }
        if (IsPaidApp)
        {
            return "https://itunes.apple.com/us/app/top-speed-bike-race-drive/id656877061?ls=1&mt=8";
        }
        return "https://itunes.apple.com/us/app/top-speed-bike-race-drive/id643033661?ls=1&mt=8";
    }

    /// <summary>
    /// Paid builds never show ads. Free builds show ads until SetNoAds has stored the ads key.
    /// </summary>
    public static void GetAdsStatus()
    {
        if (IsPaidApp)
        {
            hasAds = false;
            return;
        }
        if (PlayerPrefs.HasKey(STR_Ads))
        {
            hasAds = false;
        }
        else
        {
            hasAds = true;
        }
    }

    public static void SetNoAds()
    {
        PlayerPrefs.SetInt(STR_Ads, 1);
        PlayerPrefs.Save();
        hasAds = false;
    }

    /// <summary>
    /// Returns 0 when nothing has been stored yet, and caches the value in totalGemsNow.
    /// </summary>
    public static int GetGems()
    {
        totalGemsNow = PlayerPrefs.GetInt(STR_Gems, 0);
        return totalGemsNow;
    }

    /// <summary>
    /// Stores the value as given, with no lower limit, so callers check the balance before
    /// subtracting.
    /// </summary>
    public static void SetGems(int gems)
    {
        PlayerPrefs.SetInt(STR_Gems, gems);
        totalGemsNow = gems;
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The stored value does not matter, because the matching has method only checks that the key
    /// exists. The same holds for the other unlock setters below.
    /// </summary>
    public static void nowHasLambo()
    {
        PlayerPrefs.SetInt(STR_Lambo, 1);
        PlayerPrefs.Save();
    }

    public static void nowHasSwat()
    {
        PlayerPrefs.SetInt(STR_Swat, 1);
        PlayerPrefs.Save();
    }

    public static void nowHasRain()
    {
        PlayerPrefs.SetInt(STR_Rain, 1);
        PlayerPrefs.Save();
    }

    public static void nowHasNight()
    {
        PlayerPrefs.SetInt(STR_Night, 1);
        PlayerPrefs.Save();
    }

    public static bool hasLambo()
    {
        return PlayerPrefs.HasKey(STR_Lambo);
    }

    public static bool hasSwat()
    {
        return PlayerPrefs.HasKey(STR_Swat);
    }

    public static bool hasRain()
    {
        return PlayerPrefs.HasKey(STR_Rain);
    }

    public static bool hasNight()
    {
        return PlayerPrefs.HasKey(STR_Night);
    }

    /// <summary>
    /// Uses its own key outside the named constants, and the readers check only that it exists.
    /// </summary>
    public static bool hasDoubleGems()
    {
        return PlayerPrefs.HasKey("g2x");
    }

    public static void nowHasDoubleGems()
    {
        PlayerPrefs.SetInt("g2x", 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Returns nothing. It loads the stored music volume, 80 if none was saved, and applies it to
    /// the Music category.
    /// </summary>
    public static void GetMusicVolume()
    {        
        float vol = PlayerPrefs.GetFloat("mvol", 80f);
        AudioController.SetCategoryVolume("Music", vol);
    }

    /// <summary>
    /// Same pattern for effects, with a default of 100 applied to the SFX category.
    /// </summary>
    public static void GetFXVolume()
    {
        float vol = PlayerPrefs.GetFloat("mfx", 100f);
        AudioController.SetCategoryVolume("SFX", vol);
    }

    /// <summary>
    /// Saves the value and applies it at once. MenuManager passes slider values here from ShowHome
    /// and PlayNow.
    /// </summary>
    public static void SetMusicVolume(float vol)
    {
        PlayerPrefs.SetFloat("mvol", vol);
        PlayerPrefs.Save();
        AudioController.SetCategoryVolume("Music", vol);    
    }

    public static void SetFXVolume(float vol)
    {
        PlayerPrefs.SetFloat("mfx", vol);
        PlayerPrefs.Save();
        AudioController.SetCategoryVolume("SFX", vol);
    }
    
    public static void SubmitAchievement(string achievementId)
    {
        if (isAmazon)
        {
        }

    }

    public static void UpdateMyTime(long time)
    {
        if (isAmazon)
        {
        }
    }

    public static void UpdateMyScore(long score)
    {
        if (isAmazon)
        {
        }
    }

    public static RevMobBanner rmBanner = null; 
    private static GameObject ph = null;
    #region Main Menu
    public static void CreateBanner()
    {
    }

    public static void DestroyBanner()
    {
    }

    /// <summary>
    /// Rolls one three-sided die. A result of 1 or 2 selects one of the first two ad networks, and
    /// any other result uses revmob, so revmob must be assigned before this is called.
    /// </summary>
    public static void ShowInterstitial()
    {
        DiceRoll roll = rnd.RollDice(1, DiceRoll.DiceType.D3);
        if (roll.result[0] == 1)
        {
            ChartboostAndroid.showInterstitial();
        }
        else if (roll.result[0] == 2)
        {
            AppLovin.ShowInterstitial();
        }
        else
        {
            revmob.ShowFullscreen();
        }
    }
    #endregion

    public static void EndMoreApps(string s)
    {
    }

    /// <summary>
    /// Rolls one 1000-sided die and picks the network by whether the result is even or odd, so each
    /// gets about half the calls. The odd branch also needs revmob to be assigned.
    /// </summary>
    public static void ShowMoreApps()
    {
            DiceRoll roll = rnd.RollDice(1, DiceRoll.DiceType.D1000);
            if((roll.result[0] % 2) == 0)
            {
                ChartboostAndroid.showMoreApps();
            }
            else
            {
                revmob.OpenAdLink();
            }
    }

    /// <summary>
    /// Writes currentAndroidStore and sets exactly one of isAmazon, isNook and isGoogle to match
    /// it. Assigning currentAndroidStore directly leaves the three flags as they were.
    /// </summary>
    public static void SetStore(AndroidStore store)
    {
        Statics.currentAndroidStore = store;
        switch (store)
        {
            case AndroidStore.Google:
                isAmazon = false;
                isNook = false;
                isGoogle = true;
                break;
            case AndroidStore.Amazon:
                isAmazon = true;
                isNook = false;
                isGoogle = false;
                break;
            case AndroidStore.Nook:
                isAmazon = false;
                isNook = true;
                isGoogle = false;
                break;
        }
    }
}
