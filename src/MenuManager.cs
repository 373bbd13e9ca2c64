/*
 * Drives the main menu scene. It switches between six screens by playing each screen's position
 * tweens forward or in reverse, keeps the gem label and the car and road marks in step with stored
 * ownership, and starts the game scene. Purchases go out through the Buy methods to Google Play
 * billing and come back through the billing events to ApplyPurchase. Gem unlocks go through
 * SetSwat, SetLambo, SetNight or SetRain to a confirmation alert, and the title of the clicked
 * button is matched in the alert handler. All lasting state lives in Statics, and each change is
 * redrawn with SetPrePlayChoices.
 */
using AnimationOrTween;
using Prime31;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuManager : MonoBehaviour
{
    /// <summary>
    /// Shown in Start only for a free build that still has ads.
    /// </summary>
    public GameObject adsButton;
    public UISlider FXSlider;
    public UISlider musicSlider;
    public UILabel totalGems;
    /// <summary>
    /// Each price object is active only while its car or road is locked.
    /// </summary>
    public GameObject priceNight;
    public GameObject priceRain;
    public GameObject priceSwat;
    public GameObject priceLambo;
    /// <summary>
    /// Each mark sprite holds "TickMark" when its item is selected, "BLANK" when it is owned but
    /// not selected, or "Lock" when it is not owned.
    /// </summary>
    public UISprite lameTick;
    public UISprite swatTick;
    public UISprite lamboTick;
    public UISprite dayTick;
    public UISprite nightTick;
    public UISprite rainTick;

    /// <summary>
    /// Each screen has its own array of tweens. Every Show method plays exactly one array forward
    /// and the other five in reverse, so a null entry in any array throws.
    /// </summary>
    public TweenPosition[] mainMenuTweener;
    public TweenPosition[] settingsTweener;
    public TweenPosition[] shopTweener;
    public TweenPosition[] instructionsTweener;
    public TweenPosition[] prePlayTweener;
    public TweenPosition[] creditsTweener;
    /// <summary>
    /// Faded to opaque by PlayNow while the game scene loads.
    /// </summary>
    public NGUIFading fading;
	
    #region MonoBehaviour
	void Start()
	{

        // Refreshes Statics.hasAds from the paid flag and the stored purchase, so it must run
        // before hasAds is read below.
        Statics.GetAdsStatus();
        if (Statics.hasAds && !Statics.IsPaidApp)
        {
            adsButton.SetActive(true);
        }
        else
        {
            adsButton.SetActive(false);
        }
        totalGems.text = Statics.GetGems().ToString();
		AudioController.PlayMusic("menu");
        
        // The sliders take the current category volumes first. ShowHome below writes the slider
        // values back into Statics, so this order keeps the stored volumes from being replaced by
        // the sliders' scene values.
        FXSlider.sliderValue = AudioController.GetCategoryVolume("SFX");
        musicSlider.sliderValue = AudioController.GetCategoryVolume("Music");
        // Hides the loading dialog that PlayNow opens before the scene change.
        EtceteraAndroid.hideProgressDialog();
        EtceteraAndroid.askForReview(3, 1, 48, "We Need Your Help!", "Please take a moment to rate this app. It will help us continue to make great games for you. If you love this app please rate it now! :)", Statics.isAmazon);
        if (Statics.isAmazon)
        {
        }
        // Brings the home screen forward and sends every other screen back.
        ShowHome();
        StartCoroutine(_InitChoices());

        

        if (Statics.FBWasAuthorized && !Statics.FBReadOK)
        {
        }
        // The banner is requested only while hasAds, as set by GetAdsStatus above, is still true.
        if (Statics.hasAds)
        {
            Statics.CreateBanner();
        }
	}

    /// <summary>
    /// Waits 0.3 seconds and then resets the car and road choices and redraws their marks and
    /// prices.
    /// </summary>
    IEnumerator _InitChoices()
    {
        yield return new WaitForSeconds(0.3f);
        SetPrePlayChoices();
    }
    void ConnectFB()
    {
        StartCoroutine(_ConnectFB());
    }
    /// <summary>
    /// Asks for Facebook read permissions and then publish permissions. For each request it waits
    /// by polling Statics.FBWaitForAnswer, which the Facebook callbacks in Statics clear.
    /// </summary>
    IEnumerator _ConnectFB()
    {

        if (!Statics.FBReadOK)
        {
            // Set before the request. The loop below checks once per frame until a callback such
            // as Statics.FBsessionOpened or FBLoginFailed clears it, and it has no time limit.
            Statics.FBWaitForAnswer = true;
            // The permission list is stored as one comma-separated string and split into an array
            // here.
            FacebookAndroid.loginWithReadPermissions(Statics.FBReadPerms.Split(','));
            while (Statics.FBWaitForAnswer)
            {
                yield return new WaitForEndOfFrame();
            }
            if (!Statics.FBReadOK)
            {
                //no connection -> network error alert
                EtceteraAndroid.showAlert("Facebook Error", "Post request failed. Check your connection. " + Statics.FBLastAnswer, "OK");
            }
            else
            {
                // After a successful read login, a new run of this coroutine starts and this run
                // ends. The new run skips the read step because FBReadOK is now true, and goes on
                // to publish permissions.
                StartCoroutine(_ConnectFB());
                yield break;
            }
        }

        if (!Statics.FBWriteOK)
        {
            // Same handshake for publish permissions. Statics.FBreauthorizationFailed is one of
            // the callbacks that clears the flag.
            Statics.FBWaitForAnswer = true;
            FacebookAndroid.reauthorizeWithPublishPermissions(Statics.FBWritePerms.Split(','));
            while (Statics.FBWaitForAnswer)
            {
                yield return new WaitForEndOfFrame();
            }
            // FBLastAnswer holds the message stored by the failure callback, so the alert shows
            // the reason.
            if (!Statics.FBWriteOK)
            {
                //no connection -> network error alert
                EtceteraAndroid.showAlert("Facebook Error", "Post request failed. Cannot get publishing permission. Retry. " + Statics.FBLastAnswer, "OK");
            }
        }
    }

    /// <summary>
    /// Shows a fixed success alert and ignores both arguments.
    /// </summary>
    void PostAction(string s, object o)
    {
        EtceteraAndroid.showAlert("Facebook", "Post successful!", "OK");
    }

    /// <summary>
    /// Resets the selection to the day road and the Lame car, then redraws every mark. Owned items
    /// get BLANK with their price hidden, and locked items get Lock with their price shown. It runs
    /// after every purchase or unlock, so buying something also drops the current choice back to
    /// these defaults.
    /// </summary>
    private void SetPrePlayChoices()
    {
        Statics.currentRoad = RoadType.Day;
        Statics.currentPlayer = PlayerType.Lame;
        lameTick.spriteName = "TickMark";
        dayTick.spriteName = "TickMark";
        if (Statics.hasSwat())
        {
            swatTick.spriteName = "BLANK";
            priceSwat.SetActive(false);
        }
        else
        {
            swatTick.spriteName = "Lock";
            priceSwat.SetActive(true);
        }

        if (Statics.hasLambo())
        {
            lamboTick.spriteName = "BLANK";
            priceLambo.SetActive(false);
        }
        else
        {
            lamboTick.spriteName = "Lock";
            priceLambo.SetActive(true);
        }

        if (Statics.hasNight())
        {
            nightTick.spriteName = "BLANK";
            priceNight.SetActive(false);
        }
        else
        {
            nightTick.spriteName = "Lock";
            priceNight.SetActive(true);
        }

        if (Statics.hasRain())
        {
            rainTick.spriteName = "BLANK";
            priceRain.SetActive(false);
        }
        else
        {
            rainTick.spriteName = "Lock";
            priceRain.SetActive(true);
        }
    }

    public void onAlreadySynchronized()
    {
    }

    public void onConflictDeferral()
    {
    }

    public void onGameUploadSuccess()
    {
    }

    public void onSynchronizeFailure(string error)
    {
    }

    public void onNewGameData()
    {
    }

    /// <summary>
    /// The alert handler is always attached, and the billing handlers are attached only for Google.
    /// OnDisable reads the store again, so the store must not change in between or the Google
    /// handlers stay attached.
    /// </summary>
    void OnEnable() 
    {
        EtceteraAndroidManager.alertButtonClickedEvent += EtceteraAndroidManager_alertButtonClickedEvent;
        if (Statics.currentAndroidStore == AndroidStore.Amazon)	
        {
		}
        else if (Statics.currentAndroidStore == AndroidStore.Google)
        {
             GoogleIABManager.billingNotSupportedEvent += HandleGoogleIABManagerbillingNotSupportedEvent;
             GoogleIABManager.purchaseSucceededEvent += HandleGoogleIABManagerpurchaseSucceededEvent;
            GoogleIABManager.purchaseFailedEvent += HandleGoogleIABManagerpurchaseFailedEvent;
        }
    }

    /// <summary>
    /// Appends the billing library's failure text to the alert.
    /// </summary>
    void HandleGoogleIABManagerpurchaseFailedEvent(string obj)
    {
        EtceteraAndroid.showAlert("Purchase Error", "Error purchusing item. " + obj, "OK");
    }

    /// <summary>
    /// A successful Google purchase hands its product id to ApplyPurchase, where every purchase
    /// takes effect.
    /// </summary>
    void HandleGoogleIABManagerpurchaseSucceededEvent(GooglePurchase obj)
    {
        ApplyPurchase(obj.productId);
    }

    void HandleGoogleIABManagerbillingNotSupportedEvent(string obj)
    {
        EtceteraAndroid.showAlert("Purchase Error", "Purchusing Not Supported. " + obj, "OK");
    }

    /// <summary>
    /// Grants what a product id stands for. These case strings must equal the entries of
    /// Statics.productsCodes. The balance is read once before the switch, so 2,500 gems plus
    /// "5000_gems" stores 7,500. An unknown id changes nothing, but the label and marks are still
    /// redrawn.
    /// </summary>
    private void ApplyPurchase(string SKU)
    {
        int gems = Statics.GetGems();
        switch (SKU)
        {
            case "1000_gems":
                Statics.SetGems(gems + 1000);
                if (Statics.currentAndroidStore == AndroidStore.Google)
                    {
                        // Gem packs are consumed on Google Play so they can be bought again. The
                        // other products below are not consumed.
                        GoogleIAB.consumeProduct(SKU);
                }
                EtceteraAndroid.showAlert("Success", "1,000 gems added to your stash!", "OK");
                break;
            case "5000_gems":
                Statics.SetGems(gems + 5000);
                if (Statics.currentAndroidStore == AndroidStore.Google)
                    {
                        GoogleIAB.consumeProduct(SKU);
                }
                EtceteraAndroid.showAlert("Success", "5,000 gems added to your stash!", "OK");
                break;
            case "10000_gems":
                Statics.SetGems(gems + 10000);
                if (Statics.currentAndroidStore == AndroidStore.Google)
                    {
                        GoogleIAB.consumeProduct(SKU);
                }
                EtceteraAndroid.showAlert("Success", "10,000 gems added to your stash!", "OK");
                break;
            case "50000_gems":
                Statics.SetGems(gems + 50000);
                if (Statics.currentAndroidStore == AndroidStore.Google)
                    {
                        GoogleIAB.consumeProduct(SKU);
                }
                EtceteraAndroid.showAlert("Success", "50,000 gems added to your stash!", "OK");
                break;
            // Stores the flag that Statics.hasDoubleGems reads.
            case "doublegems":
                Statics.nowHasDoubleGems();
                EtceteraAndroid.showAlert("Success", "From now on the gems collected in the game will have double value!", "OK");
                break;
            // Stores the no-ads key so GetAdsStatus keeps ads off on later launches, and clears
            // hasAds now.
            case "removeads":
                Statics.SetNoAds();
                EtceteraAndroid.showAlert("Success", "No more ads!", "OK");
                Statics.DestroyBanner();
                break;
            // Unlocks all four locked items at once.
            case "unlockads":
                Statics.nowHasSwat();
                Statics.nowHasLambo();
                Statics.nowHasNight();
                Statics.nowHasRain();
                EtceteraAndroid.showAlert("Success", "All roads and cars unlocked!", "OK");
                break;
        }
        // Reloads the balance from storage, then redraws locks and prices. This also resets the
        // car and road selection.
        totalGems.text = Statics.GetGems().ToString();
        SetPrePlayChoices();
    }

    /// <summary>
    /// Matches the clicked button by its title. These four titles are the confirm labels passed by
    /// SetNight, SetRain, SetSwat and SetLambo, so renaming one on either side breaks the match.
    /// "Not Now" and "OK" match no branch and change nothing.
    /// </summary>
    void EtceteraAndroidManager_alertButtonClickedEvent(string obj)
    {
        if (obj.Equals("Get Night Road"))
        {
            // Each price here equals the threshold the matching Set method checks before it shows
            // the alert: 10,000 for night, 20,000 for rain, 10,000 for swat and 30,000 for the
            // Lambo. The balance is not checked again here. For example, 25,000 gems and "Get
            // Rainy Road" leave 5,000.
            int gems = Statics.GetGems() - 10000;
            Statics.SetGems(gems);
            // The label is set from the local value, which equals what SetGems just stored.
            totalGems.text = gems.ToString();
            Statics.nowHasNight();
            SetPrePlayChoices();
        }
        else if (obj.Equals("Get Rainy Road"))
        {
            int gems = Statics.GetGems() - 20000;
            Statics.SetGems(gems);
            totalGems.text = gems.ToString();
            Statics.nowHasRain();
            SetPrePlayChoices();
        }
        else if (obj.Equals("Get Swat Van"))
        {
            int gems = Statics.GetGems() - 10000;
            Statics.SetGems(gems);
            totalGems.text = gems.ToString();
            Statics.nowHasSwat();
            SetPrePlayChoices();
        }
        else if (obj.Equals("Get Lambo"))
        {
            int gems = Statics.GetGems() - 30000;
            Statics.SetGems(gems);
            totalGems.text = gems.ToString();
            Statics.nowHasLambo();
            SetPrePlayChoices();
        }
    }

    void Restore()
    {
    }

    void RestoreTransactionsFinished() 
    {
        
    }

    /// <summary>
    /// Mirrors OnEnable. It detaches the alert handler, and detaches the Google billing handlers
    /// only if the store is still Google.
    /// </summary>
    void OnDisable()
    {
        EtceteraAndroidManager.alertButtonClickedEvent -= EtceteraAndroidManager_alertButtonClickedEvent;
        if (Statics.currentAndroidStore == AndroidStore.Amazon)
        {
		}
        else if (Statics.currentAndroidStore == AndroidStore.Google)
        {
            GoogleIABManager.billingNotSupportedEvent -= HandleGoogleIABManagerbillingNotSupportedEvent;
            GoogleIABManager.purchaseSucceededEvent -= HandleGoogleIABManagerpurchaseSucceededEvent;
            GoogleIABManager.purchaseFailedEvent -= HandleGoogleIABManagerpurchaseFailedEvent;
        }
    }

    void restoreTransactionsFailed( string error )
    {
    }

    private void RateMeNow()
    {
        // Opens the rating request at once, unlike the conditional prompt in Start.
        EtceteraAndroid.askForReviewNow("Rate Me Now", "Thank you for rating this app!", Statics.isAmazon);
    }

    /// <summary>
    /// Applies the slider value live but does not save it. Saving happens in ShowHome and PlayNow.
    /// </summary>
    private void OnFXSliderChange()
    {
        AudioController.SetCategoryVolume("SFX", FXSlider.sliderValue);
    }

    /// <summary>
    /// Same as the effects slider, for the Music category.
    /// </summary>
    private void OnMusicSliderChange()
    {
        AudioController.SetCategoryVolume("Music", musicSlider.sliderValue);
    }

    /// <summary>
    /// Each Buy method starts a purchase of one Statics.productsCodes entry by index, from 0 for
    /// "1000_gems" up to 6 for "unlockads". The result arrives later through the billing events and
    /// ApplyPurchase, not as a return value.
    /// </summary>
    private void Buy1000()
    {
        if (Statics.isAmazon)
        {
		}
        else
        {
            GoogleIAB.purchaseProduct(Statics.productsCodes[0]);
        }
    }

    private void Buy5000()
    {
        if (Statics.isAmazon)
        {
		}
        else
        {
            GoogleIAB.purchaseProduct(Statics.productsCodes[1]);
        }
    }

    private void Buy10000()
    {
        if (Statics.isAmazon)
        {
		}
        else
        {
            GoogleIAB.purchaseProduct(Statics.productsCodes[2]);
        }
    }

    private void Buy50000()
    {
        if (Statics.isAmazon)
        {
		}
        else
        {
            GoogleIAB.purchaseProduct(Statics.productsCodes[3]);
        }
    }

    /// <summary>
    /// Index 4 is "doublegems".
    /// </summary>
    private void BuyX2()
    {
        if (Statics.isAmazon)
        {
		}
        else
        {
            GoogleIAB.purchaseProduct(Statics.productsCodes[4]);
        }
        
    }

    /// <summary>
    /// Index 5 is "removeads".
    /// </summary>
    private void BuyNoAds()
    {
        if (Statics.isAmazon)
        {
		}
        else
        {
            GoogleIAB.purchaseProduct(Statics.productsCodes[5]);
        }
    }

    /// <summary>
    /// A paid build with no ads buys index 5, "removeads". Any other build buys index 6,
    /// "unlockads".
    /// </summary>
    private void BuyAll()
    {
        if (Statics.isAmazon)
        {
		}
        else
        {
            if (Statics.IsPaidApp && !Statics.hasAds)
            {
                GoogleIAB.purchaseProduct(Statics.productsCodes[5]);
            }
            else
            {
                GoogleIAB.purchaseProduct(Statics.productsCodes[6]);
            }
        }
    }

    private void More()
    {
        // Statics picks which network's more-apps view to open.
        Statics.ShowMoreApps();
    }

    /// <summary>
    /// Lame needs no unlock, so it is selected without a check. Owned Swat and Lambo marks become
    /// BLANK, locked ones keep Lock, and the road selection does not change.
    /// </summary>
    void SetLame()
    {
        Statics.currentPlayer = PlayerType.Lame;
        lameTick.spriteName = "TickMark";
        if (Statics.hasSwat())
        {
            swatTick.spriteName = "BLANK";
            priceSwat.SetActive(false);
        }
        else
        {
            swatTick.spriteName = "Lock";
            priceSwat.SetActive(true);
        }

        if (Statics.hasLambo())
        {
            lamboTick.spriteName = "BLANK";
            priceLambo.SetActive(false);
        }
        else
        {
            lamboTick.spriteName = "Lock";
            priceLambo.SetActive(true);
        }

    }

    /// <summary>
    /// There are three outcomes. If the Lambo is owned, it is selected. If it is not owned and
    /// there are at least 30,000 gems, a confirmation alert appears. Otherwise a not-enough-gems
    /// alert appears, for example at 29,999 gems. An unlock resets the selection to Lame through
    /// SetPrePlayChoices, so the player must tap again to select it.
    /// </summary>
    void SetLambo()
    {
        if (Statics.hasLambo())
        {
            Statics.currentPlayer = PlayerType.Lambo;
            lamboTick.spriteName = "TickMark";
            lameTick.spriteName = "BLANK";
            if (Statics.hasSwat())
            {
                swatTick.spriteName = "BLANK";
                priceSwat.SetActive(false);
            }
            else
            {
                swatTick.spriteName = "Lock";
                priceSwat.SetActive(true);
            }
        }
        else if (Statics.GetGems() >= 30000)
        {
            // The third argument is the confirm button title that the alert handler matches and
            // charges 30,000 for.
            EtceteraAndroid.showAlert("Unlock Lambo", "You have to unlock this: proceed?", "Get Lambo", "Not Now");
        }
        else
        {
            EtceteraAndroid.showAlert("NOT ENOUGH GEMS", "You don't have enough Gems! You can buy some or you have to earn them playing more :)", "OK");
        }
    }

    /// <summary>
    /// Same three outcomes as SetLambo, with a 10,000-gem threshold and the "Get Swat Van" confirm
    /// title.
    /// </summary>
    void SetSwat()
    {
        if (Statics.hasSwat())
        {
            Statics.currentPlayer = PlayerType.Swat;
            swatTick.spriteName = "TickMark";
            lameTick.spriteName = "BLANK";
            if (Statics.hasLambo())
            {
                lamboTick.spriteName = "BLANK";
                priceLambo.SetActive(false);
            }
            else
            {
                lamboTick.spriteName = "Lock";
                priceLambo.SetActive(true);
            }
        }
        else if (Statics.GetGems() >= 10000)
        {
            EtceteraAndroid.showAlert("Unlock Swat Van", "You have to unlock this: proceed?", "Get Swat Van", "Not Now");
        }
        else
        {
            EtceteraAndroid.showAlert("NOT ENOUGH GEMS", "You don't have enough Gems! You can buy some or you have to earn them playing more :)", "OK");
        }
    }

    /// <summary>
    /// The day road needs no unlock. This is the road counterpart of SetLame and leaves the car
    /// selection unchanged.
    /// </summary>
    void SetDay()
    {
        Statics.currentRoad = RoadType.Day;
        dayTick.spriteName = "TickMark";
        if (Statics.hasNight())
        {
            nightTick.spriteName = "BLANK";
            priceNight.SetActive(false);
        }
        else
        {
            nightTick.spriteName = "Lock";
            priceNight.SetActive(true);
        }

        if (Statics.hasRain())
        {
            rainTick.spriteName = "BLANK";
            priceRain.SetActive(false);
        }
        else
        {
            rainTick.spriteName = "Lock";
            priceRain.SetActive(true);
        }

    }

    /// <summary>
    /// Same three outcomes as SetLambo, for the night road, with a 10,000-gem threshold and the
    /// "Get Night Road" confirm title.
    /// </summary>
    void SetNight()
    {
        if (Statics.hasNight())
        {
            Statics.currentRoad = RoadType.Night;
            nightTick.spriteName = "TickMark";
            dayTick.spriteName = "BLANK";
            if (Statics.hasRain())
            {
                rainTick.spriteName = "BLANK";
                priceRain.SetActive(false);
            }
            else
            {
                rainTick.spriteName = "Lock";
                priceRain.SetActive(true);
            }
        }
        else if (Statics.GetGems() >= 10000)
        {
            EtceteraAndroid.showAlert("Unlock Night Road", "You have to unlock this: proceed?", "Get Night Road", "Not Now");
        }
        else
        {
            EtceteraAndroid.showAlert("NOT ENOUGH GEMS", "You don't have enough Gems! You can buy some or you have to earn them playing more :)", "OK");
        }
    }

    /// <summary>
    /// Same three outcomes, for the rainy road, with a 20,000-gem threshold and the "Get Rainy
    /// Road" confirm title.
    /// </summary>
    void SetRain()
    {
        if (Statics.hasRain())
        {
            Statics.currentRoad = RoadType.Rain;
            rainTick.spriteName = "TickMark";
            dayTick.spriteName = "BLANK";
            if (Statics.hasNight())
            {
                nightTick.spriteName = "BLANK";
                priceNight.SetActive(false);
            }
            else
            {
                nightTick.spriteName = "Lock";
                priceNight.SetActive(true);
            }
        }
        else if (Statics.GetGems() >= 20000)
        {
            EtceteraAndroid.showAlert("Unlock Rainy Road", "You have to unlock this: proceed?", "Get Rainy Road", "Not Now");
        }
        else
        {
            EtceteraAndroid.showAlert("NOT ENOUGH GEMS", "You don't have enough Gems! You can buy some or you have to earn them playing more :)", "OK");
        }
    }

    private void GiftApp()
    {
    }

    void ShowGC()
    {
    }

    /// <summary>
    /// Saves and applies both slider values before the home screen comes forward. Of the Show
    /// methods, only this one saves, so volume changes made in settings are stored when the player
    /// returns home or starts play.
    /// </summary>
    void ShowHome()
    {
        Statics.SetMusicVolume(musicSlider.sliderValue);
        Statics.SetFXVolume(FXSlider.sliderValue);
        TweenHomeScreen(true);
        TweenSettings(false);
        TweenShopScreen(false);
        TweenInstructions(false);
        TweenPrePlay(false);
        TweenCreditsScreen(false);
    }

    void ShowSettings()
    {
        TweenHomeScreen(false);
        TweenSettings(true);
        TweenShopScreen(false);
        TweenInstructions(false);
        TweenPrePlay(false);
        TweenCreditsScreen(false);
    }

    void ShowShop()
    {
        TweenHomeScreen(false);
        TweenSettings(false);
        TweenShopScreen(true);
        TweenInstructions(false);
        TweenPrePlay(false);
        TweenCreditsScreen(false);
    }

    void ShowInstructions()
    {
        TweenHomeScreen(false);
        TweenSettings(false);
        TweenShopScreen(false);
        TweenInstructions(true);
        TweenPrePlay(false);
        TweenCreditsScreen(false);
    }

    void ShowPrePlay()
    {
        TweenHomeScreen(false);
        TweenSettings(false);
        TweenShopScreen(false);
        TweenInstructions(false);
        TweenPrePlay(true);
        TweenCreditsScreen(false);

        // An interstitial is requested every time the pre-play screen opens while ads are on.
        if (Statics.hasAds)
        {
            Statics.ShowInterstitial();
        }
    }

    void ShowCredits()
    {
        TweenHomeScreen(false);
        TweenSettings(false);
        TweenShopScreen(false);
        TweenInstructions(false);
        TweenPrePlay(false);
        TweenCreditsScreen(true);
    }
    #endregion
    #region Tweeners
    private void TweenCreditsScreen(bool forward)
    {
        TweenMenuScreen(ref creditsTweener, forward);
    }

    private void TweenHomeScreen(bool forward)
    {
        TweenMenuScreen(ref mainMenuTweener, forward);
    }

    private void TweenSettings(bool forward)
    {
        TweenMenuScreen(ref settingsTweener, forward);
    }

    private void TweenShopScreen(bool forward)
    {
        TweenMenuScreen(ref shopTweener, forward);
    }

    private void TweenInstructions(bool forward)
    {
        TweenMenuScreen(ref instructionsTweener, forward);
    }

    private void TweenPrePlay(bool forward)
    {
        TweenMenuScreen(ref prePlayTweener, forward);
    }

    /// <summary>
    /// Plays every tween in the array in the given direction. An empty array does nothing, and a
    /// null entry throws.
    /// </summary>
    private void TweenMenuScreen(ref TweenPosition[] menu, bool forward)
    {
        for (int i = 0; i < menu.Length; i++)
        {
            menu[i].Play(forward);            
        }
    }
    #endregion

    private void EmailMe()
    {
        // The empty recipient leaves the address to the user. The body embeds the store links from
        // Statics.GetAppStoreUrl, which depend on IsPaidApp.
        EtceteraAndroid.showEmailComposer(string.Empty, "Check out this cool game!", "Hello again, I wanted to share with you this amazingly addictive game that I am playing right now. Check it out here for iPhone/iPad/iPod " + Statics.GetAppStoreUrl(Statics.StoreRequested.AppleStoreMobile) + " or here for Android " + Statics.GetAppStoreUrl(Statics.StoreRequested.GooglePlay) + " and let me know what do you think about it? I bet I can drive for longer than you can!!! I challenge you :))", false);
    }

    /// <summary>
    /// Saves the volumes, marks a fresh run with resuming set to false, loads the game scene
    /// through TransitionManager, fades to opaque and shows a loading dialog. Start hides the
    /// dialog when the menu scene runs again.
    /// </summary>
    private void PlayNow()
    {
        Statics.SetMusicVolume(musicSlider.sliderValue);
        Statics.SetFXVolume(FXSlider.sliderValue);
        Statics.resuming = false;
        TransitionManager.Instance.LoadScene("GameScene", true);
        fading.FadeOut();
        EtceteraAndroid.showProgressDialog("LOADING", "crunching bits...");
    }
}
