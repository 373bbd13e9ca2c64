/*
 * Each test drives one job of the game from a clean start through the Game helpers. Boot, Menu or
 * Play load scenes; Press and Tap feed input; Engine.Run and Engine.Frame advance time; then the
 * asserts read the scene, Statics, PlayerPrefs and the console text captured in Game.Out. Clean
 * gives each test a fresh Game.Out and empty PlayerPrefs, and it puts the non-constant Statics
 * fields back to their first values. All tests share these statics, so the assembly turns off
 * parallel test runs. Several tests set Statics or PlayerPrefs directly to reach a case before
 * pressing a handler.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test per job of shared/JOBS.md, through the game as the start program joins it.</summary>
public class JobTests
{
    [Fact]
    public void Boot_FlashesTheBannerThenLoadsTheMenuWithTheSdksStarted()
    {
        // Boot only loads scene 0 and runs one frame, so the banner texture found next is the only
        // GUITexture at that point.
        Game.Boot();
        var banner = Engine.All<GUITexture>().Single();
        Engine.Run(1.9f);
        Assert.Equal("Preloader", Engine.scene);
        // At 1.9 seconds the preloader is still showing, and the banner's red channel must not
        // have faded to zero yet. By 2.1 seconds the menu has loaded.
        Assert.NotEqual(0, banner.color.r);
        Engine.Run(0.2f);
        Assert.Equal("MenuScene", Engine.scene);
        Assert.Single(Engine.All<MainSetter>());
        Assert.True(Statics.isGoogle && Statics.currentAndroidStore == AndroidStore.Google && Statics.hasAds);
        Assert.Equal(80, AudioController.GetCategoryVolume("Music"));
        // Game.Out holds everything written to the console since Clean, so these lines must come
        // from this boot.
        Assert.Contains("[billing] Google Play billing started", Game.Out.ToString());
        Assert.Matches("interstitial|fullscreen", Game.Out.ToString());
    }

    [Fact]
    public void MenuScreens_EachShowsExactlyItsScreen()
    {
        Game.Menu();
        Statics.SetGems(70);
        // Loading scene 1 again after setting the gems gives a fresh MenuManager, and the test
        // expects its label to read 70.
        Application.LoadLevel(1);
        Engine.Run(0.1f);
        var menu = Engine.All<MenuManager>().Single();
        var screens = new[] { menu.mainMenuTweener, menu.settingsTweener, menu.shopTweener, menu.instructionsTweener, menu.prePlayTweener, menu.creditsTweener };
        var handlers = new[] { "ShowHome", "ShowSettings", "ShowShop", "ShowInstructions", "ShowPrePlay", "ShowCredits" };
        for (int i = 0; i < handlers.Length; i++)
        {
            Game.Press(handlers[i]);
            // Game.Shown reads only the first tweener of each screen. The Where yields the index
            // of every screen facing Forward, so the assert needs exactly one shown screen, the
            // one just pressed: pressing ShowShop, for example, must yield only index 2.
            Assert.Equal(new[] { i }, Enumerable.Range(0, 6).Where(j => Game.Shown(screens[j])));
        }
        Assert.Equal("70", menu.totalGems.text);
        Assert.True(menu.adsButton.activeSelf);
        Assert.True(Engine.All<PlatformSelector>().Single().gameObject.activeSelf);
    }

    [Fact]
    public void SoundSettings_SlidersSetAndSaveVolumes_VolumeMutesInGame()
    {
        var menu = Game.Menu();
        menu.FXSlider.sliderValue = 0.3f;
        // Setting sliderValue alone does nothing here; the change handler has to be sent for the
        // volume to take effect.
        Game.Press("OnFXSliderChange");
        menu.musicSlider.sliderValue = 0.6f;
        Game.Press("OnMusicSliderChange");
        Assert.Equal(0.3f, AudioController.GetCategoryVolume("SFX"));
        Assert.Equal(0.6f, AudioController.GetCategoryVolume("Music"));
        // The saved keys are checked only after leaving the settings screen with ShowHome.
        Game.Press("ShowHome");
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("mfx"));
        Assert.Equal(0.6f, PlayerPrefs.GetFloat("mvol"));
        var game = Game.Play();
        // Volume toggles: the first press mutes the global volume and the second restores it to 1.
        Game.Press("Volume");
        Assert.Equal(0, AudioController.GetGlobalVolume());
        Assert.Equal("MuteButtonOn", game.volumeImage.spriteName);
        Game.Press("Volume");
        Assert.Equal(1, AudioController.GetGlobalVolume());
        Assert.Equal("MuteButtonOff", game.volumeImage.spriteName);
    }

    [Fact]
    public void Choose_OwnedItemsAreTicked_LockedOnesShowTheirPrice()
    {
        var menu = Game.Menu();
        Statics.nowHasSwat();
        // After Clean and Menu no gems have been set, so the swat van is owned only because of
        // nowHasSwat above.
        Game.Press("SetSwat");
        Assert.Equal(PlayerType.Swat, Statics.currentPlayer);
        Assert.Equal("TickMark", menu.swatTick.spriteName);
        Assert.Equal("BLANK", menu.lameTick.spriteName);
        Game.Press("SetNight");
        // The night road is not owned, so pressing SetNight leaves the road as Day, keeps the lock
        // and price showing, and raises the gems alert.
        Assert.Equal(RoadType.Day, Statics.currentRoad);
        Assert.Equal("Lock", menu.nightTick.spriteName);
        Assert.True(menu.priceNight.activeSelf);
        Assert.Equal("NOT ENOUGH GEMS", Game.Alert[0]);
    }

    [Fact]
    public void Unlock_ConfirmingTakesTheGemsAndUnlocks()
    {
        var menu = Game.Menu();
        Statics.SetGems(10500);
        Game.Press("SetSwat");
        Assert.Equal("Unlock Swat Van", Game.Alert[0]);
        // This calls the alert's button callback with the confirm label, as if the player tapped
        // it.
        EtceteraAndroidManager.alertButtonClicked("Get Swat Van");
        // Worked number: 10500 gems before and 500 after, so the swat unlock takes 10000.
        Assert.Equal(500, Statics.GetGems());
        Assert.Equal("500", menu.totalGems.text);
        Assert.True(Statics.hasSwat());
        Assert.Equal("BLANK", menu.swatTick.spriteName);
        Assert.False(menu.priceSwat.activeSelf);
    }

    [Fact]
    public void Shop_EveryPurchaseAnswersUnpaid_InMenuAndGame()
    {
        Game.Menu();
        for (int scene = 0; scene < 2; scene++)
        {
            foreach (var buy in new[] { "Buy1000", "Buy5000", "Buy10000", "Buy50000", "BuyX2", "BuyNoAds", "BuyAll" })
            {
                // The alert is cleared before each press, so the alert checked below must come
                // from this purchase and not from an earlier one.
                EtceteraAndroid.alert = null;
                Game.Press(buy);
                Assert.Equal("Purchase Error", Game.Alert[0]);
            }
            // After the menu pass, Play moves to the game scene. There Press finds no MenuManager
            // and sends the same purchase handlers to the GameManager.
            if (scene == 0) Game.Play();
        }
        // No purchase went through, so the gems, ads flag and unlocks keep their clean-start
        // values.
        Assert.Equal(0, Statics.GetGems());
        Assert.True(Statics.hasAds);
        Assert.False(Statics.hasDoubleGems() || Statics.hasLambo());
    }

    [Fact]
    public void RateEmailMore_OpenTheReviewComposerAndMoreApps()
    {
        Game.Menu();
        Game.Press("RateMeNow");
        Game.Press("EmailMe");
        Game.Press("More");
        string shown = Game.Out.ToString();
        Assert.Contains("[review prompt] Rate Me Now", shown);
        // The empty quotes are the recipient as logged.
        Assert.Contains("[e-mail to ''] Check out this cool game!", shown);
        Assert.Contains("https://play.google.com/store/apps/details?id=com.TopSpeedBikeRaceDrive4Life and", shown);
        Assert.Contains("id643033661", shown);
        Assert.Matches("Chartboost more apps|RevMob ad link", shown);
        var game = Game.Play();
        // Opening more apps from inside a run also pauses it: the time scale drops to 0 and the
        // pause screen shows.
        Game.Press("MoreInGame");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Game.Shown(game.pauseScreen));
    }

    [Fact]
    public void Play_LoadsTheGameOnTheChosenRoadWithTheChosenCar()
    {
        Game.Menu();
        Statics.nowHasNight();
        Statics.nowHasSwat();
        // The road and car are unlocked first, so these presses select them instead of raising the
        // price alert.
        Game.Press("SetNight");
        Game.Press("SetSwat");
        var game = Game.Play();
        Assert.Equal("GameScene", Engine.scene);
        Assert.True(PlayerPrefs.HasKey("mvol"));
        Assert.Equal(0.2f, game.sun.intensity);
        Assert.Equal("road_night", game.roadRenderer.material.mainTexture.name);
        Assert.Equal(3f, game.road.speedRoll);
        // The asserts read the console log, the level state and the spawned player's name and
        // lights, all after Play's 1.8 seconds.
        Assert.Contains("[sound] game", Game.Out.ToString());
        Assert.Equal(LevelManager.LevelStates.GAME, LevelManager.Instance.levelstate);
        Assert.Equal("Swat", Player.Instance.name);
        Assert.All(Player.Instance.GetComponentsInChildren<Light>(), l => Assert.True(l.enabled));
    }

    [Fact]
    public void Drive_KeysAndTiltSteer_RoadScrolls_TimeRunsDown()
    {
        Game.Menu();
        Game.Play();
        var car = Player.Instance;
        Input.held.Add(KeyCode.LeftArrow);
        Engine.Run(0.25f);
        Input.held.Clear();
        // The bounds leave room for frame timing: 0.25 s of left arrow must end the car's x
        // between 7.5 and 8.5. The tilt below must move it further, to between 3.5 and 4.5.
        Assert.InRange(car.transform.position.x, 7.5f, 8.5f);
        Input.acceleration = new Vector3(-0.5f, 0, 0);
        Engine.Run(0.25f);
        Assert.InRange(car.transform.position.x, 3.5f, 4.5f);
        Assert.True(car.motor_sound.isPlaying);
        // The motor sound runs over many frames, but it must be logged exactly once.
        Assert.Single(Game.Out.ToString().Split('\n'), l => l == "[sound] motor_sound");
        // A negative y offset on the road texture shows that the road has scrolled.
        Assert.True(Engine.All<Road>().Single().mesh.material.GetTextureOffset("_MainTex").y < 0);
        Assert.True(car.CheckTime < 1);
    }

    [Fact]
    public void Traffic_PoolsSendCarsAndPickUps_CountsAreShown()
    {
        Game.Menu();
        Game.Play();
        // Twenty seconds gives the pools time to send both an active traffic car and at least one
        // pick-up that isn't an Enemy.
        Engine.Run(20);
        var car = Player.Instance;
        Assert.Contains(Engine.All<Enemy>(), e => e.gameObject.activeSelf);
        Assert.Contains(Engine.All<PowerUp>(), p => !(p is Enemy));
        // The run must have either collected something or moved CheckTime more than 0.01 away from
        // 0.8.
        Assert.True(car.Coins + car.Gems > 0 || System.Math.Abs(car.CheckTime - 0.8f) > 0.01f);
        Assert.Equal(car.Coins.ToString(), LevelManager.Instance.coinsDisplay.text);
        Assert.Equal(car.Gems.ToString(), LevelManager.Instance.gemsDisplay.text);
    }

    [Fact]
    public void GameOver_SavesTheScore_YES_CContinuesTheSameRunForExactly250Gems()
    {
        Game.Menu();
        Statics.nowHasLambo();
        Game.Press("SetLambo");
        var game = Game.Play();
        Player.Instance.Coins = 75;
        // Setting CheckTime to 0 ends the run at the next frames, which brings up the countdown
        // screen.
        Player.Instance.CheckTime = 0;
        Engine.Run(0.5f);
        Assert.True(Game.Shown(game.countDownScreen));
        Assert.Equal("9", game.countDownLabel.text);
        // The 75 coins set above are saved as score_0 when the run ends.
        Assert.Equal(75, PlayerPrefs.GetInt("score_0"));
        Statics.SetGems(249);
        Game.Press("YES_C");
        Assert.Equal("Not enough Gems", Game.Alert[0]);
        // With one gem short, only the alert appears, and the level stays LOADING.
        Assert.Equal(LevelManager.LevelStates.LOADING, LevelManager.Instance.levelstate);
        Statics.SetGems(250);
        Game.Press("YES_C");
        // One frame is run after the paid YES_C so that the level state can change before the
        // checks.
        Engine.Frame(Game.Dt);
        // Worked number: 250 gems minus 250 leaves 0. The same Lambo and its 75 coins carry on, so
        // the run continued and did not restart.
        Assert.Equal(0, Statics.GetGems());
        Assert.False(Game.Shown(game.countDownScreen));
        Assert.Equal(LevelManager.LevelStates.GAME, LevelManager.Instance.levelstate);
        Assert.Equal("Lambo", Player.Instance.name);
        Assert.Equal(75, Player.Instance.Coins);
    }

    [Fact]
    public void Pause_StopsTimeUntilPauseOff()
    {
        Game.Menu();
        var game = Game.Play();
        var car = Player.Instance;
        Game.Press("PauseNow");
        Assert.True(Game.Shown(game.pauseScreen));
        float time = car.CheckTime;
        // While paused, a full second must leave CheckTime unchanged; after PauseOff, half a
        // second must lower it.
        Engine.Run(1);
        Assert.Equal(time, car.CheckTime);
        Game.Press("PauseOff");
        Assert.False(Game.Shown(game.pauseScreen));
        Engine.Run(0.5f);
        Assert.True(car.CheckTime < time);
    }

    [Fact]
    public void AfterARun_ShopPrePlayNewRunAndBackToMenu()
    {
        Game.Menu();
        var game = Game.Play();
        Player.Instance.CheckTime = 0;
        Engine.Run(0.1f);
        Game.Press("BuyMoreGems");
        Assert.True(Game.Shown(game.shopNowScreen));
        string count = game.countDownLabel.text;
        // While the shop is open, a second passes without the countdown label changing.
        Engine.Run(1);
        Assert.Equal(count, game.countDownLabel.text);
        Game.Press("BackToTimer");
        Assert.True(Game.Shown(game.countDownScreen));
        Game.Press("NO_C");
        Assert.True(Game.Shown(game.gameOverScreen));
        Game.Press("PlayAgain");
        // BackToTimer returns to the screen the shop was opened from: the countdown above, the
        // pre-play screen here.
        Game.Press("BuyFromPrePlay");
        Assert.True(Game.Shown(game.shopNowScreen));
        Game.Press("BackToTimer");
        Assert.True(Game.Shown(game.prePlayScreen));
        Game.Press("BackFromPrePlay");
        Assert.True(Game.Shown(game.gameOverScreen));
        Game.Press("PlayAgain");
        Engine.Run(0.3f);
        Statics.nowHasSwat();
        Game.Press("SetSwat");
        Game.Press("PlayNow");
        Engine.Frame(Game.Dt);
        Assert.False(Game.Shown(game.prePlayScreen));
        Assert.Equal("Swat", Player.Instance.name);
        // The new run starts with the chosen car and a coin display of 0.
        Assert.Equal("0", LevelManager.Instance.coinsDisplay.text);
        // The captured log is cleared so that the ad match below sees only output after
        // BackToMenu.
        Game.Out.GetStringBuilder().Clear();
        Game.Press("BackToMenu");
        Engine.Run(1.6f);
        Assert.Equal("MenuScene", Engine.scene);
        Assert.Matches("interstitial|fullscreen", Game.Out.ToString());
    }

    [Fact]
    public void Facebook_BragAndConnectEndInTheErrorAlert()
    {
        Game.Menu();
        Game.Press("ConnectFB");
        // Both Facebook actions are expected to end in the error alert, and FBWaitForAnswer must
        // be false afterwards.
        Assert.Contains("[alert] Facebook Error: Post request failed. Check your connection. Facebook sign-in is not available", Game.Out.ToString());
        Game.Play();
        Game.Press("FBBrag");
        Assert.Contains("[alert] Facebook Error: Brag request failed. Check your connection. Facebook sign-in is not available", Game.Out.ToString());
        Assert.False(Statics.FBWaitForAnswer);
    }

    [Fact]
    public void Main_PlaysLevelMusicAndAnswersTapsOnItsScreens()
    {
        Game.Menu();
        Game.Play();
        var main = Main.Instance;
        var gui = GUIManager.Instance;
        var sound = SoundManager.Instance;
        Assert.True(sound.Level.isPlaying);
        // mainstate is set directly to pick the screen whose textures Tap hits. Tap presses one
        // pixel inside a texture's inset and runs a frame.
        main.mainstate = Main.MainStates.SETTINGS;
        Game.Tap(gui.GUI_Settings_FXON);
        Assert.True(sound.Menu.isPlaying);
        // Tapping the FX button starts the menu music and saves fxenabled as 0.
        Assert.Equal(0, PlayerPrefs.GetInt("fxenabled"));
        Game.Tap(gui.GUI_Settings_MUSICON);
        Assert.Equal(0, PlayerPrefs.GetInt("musicenabled"));
        Game.Tap(gui.GUI_Settings_Rate);
        Assert.False(sound.Menu.isPlaying);
        Assert.Contains("[open link] " + main.URL_RATE, Game.Out.ToString());
        Game.Tap(gui.GUI_Settings_Instruc);
        Assert.Equal(Main.MainStates.TUTORIAL, main.mainstate);
        Game.Tap(gui.GUI_TutorialButton);
        Game.Tap(gui.GUI_Settings_Back);
        Assert.Equal(Main.MainStates.MENU, main.mainstate);
        main.mainstate = Main.MainStates.GAMEOVER;
        // From GAMEOVER, the first back tap goes to SCORE and the second goes to MENU.
        Game.Tap(gui.GUI_GameOver_Back);
        Assert.Equal(Main.MainStates.SCORE, main.mainstate);
        Game.Tap(gui.GUI_GameOver_Back);
        Assert.Equal(Main.MainStates.MENU, main.mainstate);
    }

    [Fact]
    public void Preferences_DefaultsOnFirstStartThenSavedAndLoaded()
    {
        Game.Menu();
        Game.Play();
        Assert.Equal(1, PlayerPrefs.GetInt("musicenabled"));
        // Play has already written the first-start defaults, including score_2.
        Assert.True(PlayerPrefs.HasKey("score_2"));
        var prefs = Preferences.Instance;
        prefs.fxEnabled = false;
        prefs.score[1] = 40;
        prefs.SaveConfigs();
        prefs.fxEnabled = true;
        prefs.score[1] = 0;
        // The values are changed after saving, so LoadConfigs must bring back the saved false and
        // 40.
        prefs.LoadConfigs();
        Assert.False(prefs.fxEnabled);
        Assert.Equal(40, prefs.score[1]);
    }

    [Fact]
    public void SmallParts_FadingShadowAndPieces()
    {
        var menuFading = Game.Menu().fading;
        var game = Game.Play();
        // This reads the menu's fading sprite, taken before Play; the game's own fade is checked
        // next.
        Assert.Equal(1, menuFading.fadingSprite.color.a);
        Engine.Run(1.3f);
        Assert.Equal(0, game.fading.fadingSprite.color.a);
        game.fading.FadeOut();
        Engine.Run(1.6f);
        Assert.Equal(1, game.fading.fadingSprite.color.a);
        var car = Player.Instance;
        var shadow = Engine.All<Projetor>().Single();
        Input.held.Add(KeyCode.LeftArrow);
        Engine.Run(0.2f);
        Input.held.Clear();
        // The shadow follows the car's x exactly after the steering.
        Assert.Equal(car.transform.position.x, shadow.transform.position.x);
        Game.Drop("Enemy");
        var pieces = Engine.All<RagDestruction>().Where(p => p.gameObject.activeSelf).ToArray();
        // A traffic car dropped onto the player gives four active pieces, and each must be
        // inactive after 2.5 s.
        Assert.Equal(4, pieces.Length);
        Engine.Run(2.5f);
        Assert.All(pieces, p => Assert.False(p.gameObject.activeSelf));
        Game.Drop("Enemy");
        car.CheckTime = 0;
        Engine.Run(0.1f);
        // pieces still holds the first drop's four objects; a second crash that ends the run must
        // leave them inactive and remove the shadow.
        Assert.All(pieces, p => Assert.False(p.gameObject.activeSelf));
        Assert.Empty(Engine.All<Projetor>());
    }

    [Fact]
    public void Statics_AdsGemsUnlocksAndStores()
    {
        // Clean alone loads no scene, so only Statics and PlayerPrefs are exercised.
        Game.Clean();
        Statics.GetAdsStatus();
        Assert.True(Statics.hasAds);
        Statics.IsPaidApp = true;
        Statics.GetAdsStatus();
        Assert.False(Statics.hasAds);
        Statics.IsPaidApp = false;
        Statics.SetNoAds();
        Statics.hasAds = true;
        // hasAds is set back to true before GetAdsStatus runs, so false here comes from the stored
        // no-ads state.
        Statics.GetAdsStatus();
        Assert.False(Statics.hasAds);
        Statics.SetGems(42);
        Assert.Equal(42, PlayerPrefs.GetInt("gems"));
        Assert.False(Statics.hasRain());
        Statics.nowHasRain();
        Assert.True(Statics.hasRain());
        Statics.SetStore(AndroidStore.Nook);
        // Choosing a store sets its own flag and clears the other store flags.
        Assert.True(Statics.isNook && !Statics.isGoogle && !Statics.isAmazon);
    }
}
