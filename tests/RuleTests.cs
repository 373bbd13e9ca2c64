/*
 * Tests the game by driving it through the Game and Engine helpers: they load the menu and then
 * the play scene, press handlers, drop pick-ups on the car, fire store callbacks and advance
 * simulated time. State is shared through PlayerPrefs, the Statics helpers and singletons such as
 * Player.Instance and Preferences.Instance. Most tests call Game.Menu before Game.Play.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths the jobs rest on; and the paid purchases only a test can make.</summary>
public class RuleTests
{
    [Fact]
    public void InsertScore_KeepsTheThreeBestInOrder()
    {
        Game.Menu();
        Game.Play();
        var prefs = Preferences.Instance;
        // Each pair is a score to insert and the three-slot table expected after it. A second 50
        // lands beside the first to give 70,50,50. Then 10 is below every slot and is dropped.
        // Then 60 pushes out the lowest 50.
        var steps = new[] { (50, new[] { 50, 0, 0 }), (70, new[] { 70, 50, 0 }), (50, new[] { 70, 50, 50 }), (10, new[] { 70, 50, 50 }), (60, new[] { 70, 60, 50 }) };
        foreach (var (score, expected) in steps)
        {
            prefs.InsertScore(score);
            Assert.Equal(expected, prefs.score);
        }
    }

    [Fact]
    public void UnlockPrices_ExactlyEnoughUnlocks_OneShortIsRefused_InMenuAndGame()
    {
        // Each tuple is the handler to press, its gem price and the alert button that confirms the
        // buy.
        var prices = new[] { ("SetSwat", 10000, "Get Swat Van"), ("SetNight", 10000, "Get Night Road"), ("SetRain", 20000, "Get Rainy Road"), ("SetLambo", 30000, "Get Lambo") };
        Game.Menu();
        // The first pass runs in the menu and the second in the game. DeleteAll clears both gems
        // and unlocks, so the second pass starts locked again.
        for (int scene = 0; scene < 2; scene++)
        {
            foreach (var (handler, price, button) in prices)
            {
                // With one gem short, the press raises a refusal alert.
                Statics.SetGems(price - 1);
                Game.Press(handler);
                Assert.Equal("NOT ENOUGH GEMS", Game.Alert[0]);
                Statics.SetGems(price);
                Game.Press(handler);
                // The buy completes only once the confirm button's callback fires. With the exact
                // price paid, this leaves zero gems.
                EtceteraAndroidManager.alertButtonClicked(button);
                Assert.Equal(0, Statics.GetGems());
            }
            Assert.True(Statics.hasSwat() && Statics.hasNight() && Statics.hasRain() && Statics.hasLambo());
            PlayerPrefs.DeleteAll();
            if (scene == 0) Game.Play();
        }
    }

    [Fact]
    public void PickUps_EachGivesItsReward_TrafficCostsTime()
    {
        Game.Menu();
        Game.Play();
        var car = Player.Instance;
        Game.Drop("Coin");
        Game.Drop("Sack");
        // Coin gives 25, as the invisibility test shows, so Sack gives 100 of this 125.
        Assert.Equal(125, car.Coins);
        Game.Drop("Gem1");
        Game.Drop("Gem2");
        // The gem count is saved at once, so the stored total matches the run's count.
        Assert.Equal(50, car.Gems);
        Assert.Equal(50, Statics.GetGems());
        float time = car.CheckTime;
        Game.Drop("Enemy");
        // One piece of traffic takes 0.05 off the timer. The range allows for float error.
        Assert.InRange(car.CheckTime, time - 0.051f, time - 0.049f);
        Game.Drop("Clock");
        // The clock gives back the 0.05 just lost.
        Assert.InRange(car.CheckTime, time - 0.001f, time);
        car.CheckTime = 0.99f;
        Game.Drop("Clock");
        // A clock at 0.99 is capped at 1 rather than going to 1.04.
        Assert.Equal(1, car.CheckTime);
    }

    [Fact]
    public void DoubleGems_DoublesEachGemAndItsSavedValue()
    {
        Game.Menu();
        Game.Play();
        Statics.nowHasDoubleGems();
        Game.Drop("Gem2");
        // Doubling gives 60, so Gem2 alone is worth 30 and Gem1 in the last test is worth 20.
        Assert.Equal(60, Player.Instance.Gems);
        Assert.Equal(60, Statics.GetGems());
    }

    [Fact]
    public void Invisibility_TrafficPassesThrough_PickUpsStillCount_ForTenSeconds()
    {
        Game.Menu();
        Game.Play();
        var car = Player.Instance;
        Game.Drop("inv");
        // One frame lets the invisibility pick-up take effect before traffic arrives.
        Engine.Frame(Game.Dt);
        float time = car.CheckTime;
        Game.Drop("Enemy");
        Game.Drop("Coin");
        Assert.InRange(car.CheckTime, time - 0.001f, time);
        Assert.Equal(25, car.Coins);
        Assert.True(car.invisibilityAura.enabled);
        car.transform.position = new Vector3(100, 0, 0);
        // After ten seconds the aura is off, and traffic costs time again.
        Engine.Run(10);
        Assert.False(car.invisibilityAura.enabled);
        time = car.CheckTime;
        Game.Drop("Enemy");
        Assert.True(car.CheckTime < time - 0.04f);
    }

    [Fact]
    public void Countdown_RunsOutIntoGameOver()
    {
        Game.Menu();
        var game = Game.Play();
        // A timer at zero brings up the countdown screen. Its label reaches "0" before 9.9 seconds
        // pass, and game over follows within 0.2 seconds more.
        Player.Instance.CheckTime = 0;
        Engine.Run(9.9f);
        Assert.True(Game.Shown(game.countDownScreen));
        Assert.Equal("0", game.countDownLabel.text);
        Engine.Run(0.2f);
        Assert.True(Game.Shown(game.gameOverScreen));
        Assert.False(Game.Shown(game.countDownScreen));
    }

    [Fact]
    public void Pool_ReusesAReleasedElement()
    {
        Game.Menu();
        Game.Play();
        var pool = LevelManager.Instance.piecePool;
        var piece = pool.GetElement();
        // Releasing the piece deactivates it. The next GetElement hands back that same piece and
        // activates it. A further call, with nothing released, gives a different one.
        pool.ReleaseElement(piece, true);
        Assert.False(piece.gameObject.activeSelf);
        Assert.Same(piece, pool.GetElement());
        Assert.True(piece.gameObject.activeSelf);
        Assert.NotSame(piece, pool.GetElement());
    }

    [Fact]
    public void AppStoreUrl_PerStoreForFreeAndPaid()
    {
        // Clean resets state, so the free-app addresses are checked before IsPaidApp is set.
        Game.Clean();
        Assert.Equal("https://play.google.com/store/apps/details?id=com.TopSpeedBikeRaceDrive4Life", Statics.GetAppStoreUrl(Statics.StoreRequested.GooglePlay));
        Assert.Contains("id643033661", Statics.GetAppStoreUrl(Statics.StoreRequested.AppleStoreMobile));
        Assert.StartsWith("http://www.amazon.com/", Statics.GetAppStoreUrl(Statics.StoreRequested.Amazon));
        Statics.IsPaidApp = true;
        Assert.EndsWith("Drive4LifePaid", Statics.GetAppStoreUrl(Statics.StoreRequested.GooglePlay));
        Assert.Contains("id656877061", Statics.GetAppStoreUrl(Statics.StoreRequested.AppleStoreMobile));
    }

    [Fact]
    public void PlatformSelector_HidesItsObjectOnAnotherStoreOrPlatform()
    {
        Game.Menu();
        // The first case is the Amazon store on Android, and the second is the Google store on an
        // iPhone. Each reloads level 1 and runs briefly so the selector can act.
        Statics.SetStore(AndroidStore.Amazon);
        Application.LoadLevel(1);
        Engine.Run(0.1f);
        Assert.False(Engine.All<PlatformSelector>().Single().gameObject.activeSelf);
        Statics.SetStore(AndroidStore.Google);
        Application.platform = RuntimePlatform.IPhonePlayer;
        Application.LoadLevel(1);
        Engine.Run(0.1f);
        Assert.False(Engine.All<PlatformSelector>().Single().gameObject.activeSelf);
    }

    [Fact]
    public void PaidGemPacks_AddGemsAndAreConsumed_InMenuAndGame()
    {
        var menu = Game.Menu();
        GoogleIABManager.purchaseSucceeded("10000_gems");
        Assert.Equal("Success", Game.Alert[0]);
        Assert.Equal("10000", menu.totalGems.text);
        var game = Game.Play();
        GoogleIABManager.purchaseSucceeded("10000_gems");
        // In the game the gem label updates only after some time has run. The log must show the
        // pack consumed once per purchase.
        Engine.Run(0.3f);
        Assert.Equal("20000", game.totalGems.text);
        Assert.Equal(2, Game.Out.ToString().Split("[billing] consumed 10000_gems").Length - 1);
    }

    [Fact]
    public void PaidDoubleGems_IsKept()
    {
        Game.Menu();
        GoogleIABManager.purchaseSucceeded("doublegems");
        Assert.True(Statics.hasDoubleGems());
    }

    [Fact]
    public void PaidRemoveAds_HidesTheAdsButton()
    {
        Game.Menu();
        Game.Play();
        GoogleIABManager.purchaseSucceeded("removeads");
        Assert.False(Statics.hasAds);
        Game.Press("BackToMenu");
        // The wait gives the menu time to load before its ads button is checked.
        Engine.Run(1.6f);
        Assert.False(Engine.All<MenuManager>().Single().adsButton.activeSelf);
    }

    [Fact]
    public void PaidUnlockAll_UnlocksEveryCarAndRoad()
    {
        var menu = Game.Menu();
        // This product id unlocks every car and road, hides their price tags and sets the night
        // tick sprite to "BLANK".
        GoogleIABManager.purchaseSucceeded("unlockads");
        Assert.True(Statics.hasSwat() && Statics.hasLambo() && Statics.hasNight() && Statics.hasRain());
        Assert.False(menu.priceLambo.activeSelf || menu.priceRain.activeSelf);
        Assert.Equal("BLANK", menu.nightTick.spriteName);
    }
}
