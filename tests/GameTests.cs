/*
 * Plays the game end to end through the host's Program.Start and Program.Run, feeding command
 * strings such as a button name, "open" with an object name, "wait" with seconds, or "back". It
 * then checks active scene objects, UI texts, the game's static status fields and the captured
 * console log. The constructor sends console output to a fresh writer, empties the in-memory
 * PlayerPrefs and restarts, so each test begins without saved settings. The assembly attribute
 * runs tests one at a time, because the stub scene, game time and status fields are static and
 * shared.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static CarCategories;
using static GameStatus;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a new player's game through the host and plays it by commands.</summary>
public class GameTests
{
    /// <summary>
    /// Debug.Log in the stubs writes to the console, so this writer collects the analytics, URL and
    /// pause lines that tests search.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    public GameTests()
    {
        Console.SetOut(log);
        PlayerPrefs.DeleteAll();
        Restart();
    }

    static void Restart()
    {
        // The stub's LoadScene spares objects marked DontDestroyOnLoad, so the old manager is
        // destroyed first, which runs its components' OnDestroy.
        if (GameManager.Instance) UnityEngine.Object.Destroy(GameManager.Instance.gameObject);
        SceneManager.LoadScene("");
        Program.Start();
    }

    static void Run(params string[] commands) { foreach (string c in commands) Program.Run(c); }
    static GameObject Find(string name) { return GameObject.Find(name); }
    static string Text(string name) { return Find(name).GetComponent<Text>().text; }
    static MyButton Button(string name) { return Find(name).GetComponent<MyButton>(); }
    static void Garage() { Run("wait 5", "open PremiumGarageInterface", "wait 2"); }

    static void StartDelivery()
    {
        Run("wait 5");
        // Owning Upgrade1 and saving a delivery time for Upgrade2 leaves one upgrade on its way;
        // the delivery tests expect the count to reach 2 once it arrives.
        UpdateAvailableCars(Category0, CarUpgrades.Upgrade1);
        GameManager.Instance.TimeDeliveryManager.SaveTimeForDelivery(Category0, CarUpgrades.Upgrade2);
    }

    [Fact]
    public void InterstitialClosesAfterFiveSecondsAndTheFirstRunGoesIntoTheGame()
    {
        Run("wait 4.9");
        Assert.NotNull(Find("InterstitialPopup"));
        // The popup is still up at 4.9 seconds and gone 0.1 later, so it must close at five
        // seconds, and a first run lands in InGame.
        Run("wait 0.1");
        Assert.Null(Find("InterstitialPopup"));
        Assert.Equal("InGame", SceneManager.GetActiveScene().name);
        Assert.NotNull(Find("InGameInterface"));
    }

    [Fact]
    public void LaterRunLoadsTheSavedStatusAndGoesToTheMap()
    {
        TotalCoins = 123;
        SaveGameStatus();
        // Restart does not clear PlayerPrefs, so the new run must read the saved 123 coins back.
        Restart();
        Run("BG");
        Assert.False(IsFirstRun);
        Assert.Equal(123, TotalCoins);
        Assert.Contains("open https://", log.ToString());
        Assert.NotNull(Find("MapInterface"));
    }

    [Fact]
    public void MessagePopupReopensItsParentPopupWhichClosesBackToTheGarage()
    {
        BuyConfirmationPopup.popupText = "Hello";
        Garage();
        Run("ShopFuelButton", "open BuyConfirmationPopup");
        Assert.Equal("Hello", Text("infoText"));
        Run("CloseButton");
        Assert.NotNull(Find("FuelPopup"));
        Run("CloseButton", "DailyRewardButton");
        Assert.NotNull(Find("DailyRewardsPopup"));
    }

    [Fact]
    public void MessagePopupWithoutReopenJustCloses()
    {
        BuyConfirmationPopup.reopenPopup = false;
        Garage();
        Run("ShopFuelButton", "open BuyConfirmationPopup", "CloseButton");
        // Reset before the asserts so that a failing assert cannot leave the static false for
        // later tests.
        BuyConfirmationPopup.reopenPopup = true;
        Assert.Null(Find("BuyConfirmationPopup"));
        Assert.Null(Find("FuelPopup"));
    }

    [Fact]
    public void PremiumGarageBrowsesOnlyOnceTheCameraHasArrived()
    {
        // Right comes before the two-second camera move ends and must be ignored, so the first car
        // stays shown with the camera at x 40.
        Run("wait 5", "open PremiumGarageInterface", "Right", "wait 2");
        Assert.Equal("Luxury Coach", Text("carName"));
        Assert.Equal(40, Find("PremiumGarageCamera").transform.position.x);
        Run("Left", "wait 2");
        Assert.Equal("Golden Bus", Text("carName"));
        Assert.Null(Find("allButtons"));
        Run("Right", "wait 2", "5", "wait 2");
        Assert.Equal("Party Bus", Text("carName"));
        Assert.NotNull(Find("lockImage"));
        Assert.Equal("OPEN", Text("rewardText"));
    }

    [Fact]
    public void PremiumPurchaseTakesTheCreditsOrSaysThereAreTooFew()
    {
        Garage();
        Run("BuyButton");
        Assert.Equal("40", Text("priceText"));
        Run("BuyButtonPopup");
        // Starting from 50 credits, the 40-credit car leaves 10; the next car costs more than
        // that, so the not-enough popup opens and 10 remains.
        Assert.Equal(10, TotalHardCurrency);
        Assert.Null(Find("lockImage"));
        Assert.Equal("owned", Find("BuyButton").GetComponent<Image>().sprite.name);
        Run("Right", "wait 2", "BuyButton");
        Assert.NotNull(Find("NotEnoughMoneyPremiumPopup"));
        Assert.Equal(10, TotalHardCurrency);
    }

    [Fact]
    public void PremiumGarageLinksOpenTheirPopupsAndTheMap()
    {
        Garage();
        foreach (string link in new[] { "DailyRewardButton DailyRewardsPopup", "ShopFuelButton FuelPopup", "ShopCoinsButton ShopCoinsPopup",
            "ShopCreditsButton ShopHardCurrencyPopup", "SettingsButton SelectControlsPopup" })
        {
            Run(link.Split(' ')[0]);
            Assert.NotNull(Find(link.Split(' ')[1]));
            Run("back");
        }
        Run("MoreGames", "MapButton");
        Assert.Contains("analytics MoreGames:Premium", log.ToString());
        Assert.NotNull(Find("MapInterface"));
    }

    [Fact]
    public void CoinPurchaseOwnsTheCarAtOnceOrStartsItsDeliveryAndTheHintShowsOnce()
    {
        Run("wait 5", "open GarageInterface", "open BuyVehiclePopup");
        Assert.Equal("1000", Text("priceText"));
        Assert.NotNull(Find("TutorialHand"));
        Run("BuyButtonPopup", "open BuyVehiclePopup");
        // From 5000 coins, the first 1000-coin purchase leaves 4000 and owns the car at once; the
        // second leaves 1500, so it cost 2500, and one car is in hand.
        Assert.Equal(4000, TotalCoins);
        Assert.Null(Find("TutorialHand"));
        Run("BuyButtonPopup");
        Assert.Equal(1500, TotalCoins);
        Assert.Equal(1, GetAvailableCar(Category0));
    }

    [Fact]
    public void DeliveryNowTakesACreditAStartedMinute()
    {
        StartDelivery();
        Run("open GarageInterface", "open DeliveryNowVehiclePopup");
        // At one credit per started minute, 10 means nine to ten minutes are left; paying takes 50
        // credits to 40 and delivers the car.
        Assert.Equal("10", Text("priceText"));
        Run("BuyButton");
        Assert.Equal(40, TotalHardCurrency);
        Assert.Equal(2, GetAvailableCar(Category0));
    }

    [Fact]
    public void DeliveryWhoseTimeIsUpArrivesWhenTheGarageOpens()
    {
        StartDelivery();
        // Moving the start ten minutes back makes the delivery due, so opening the garage alone
        // must hand over the car.
        DeliveryStart = DateTime.Now.AddSeconds(-600);
        Run("open GarageInterface");
        Assert.Equal(2, GetAvailableCar(Category0));
    }

    [Fact]
    public void DailyRewardPaysTheOpenableDayAndANewDayOpensTheNext()
    {
        Garage();
        Run("DailyRewardButton", "DayButton_0 (1)");
        // The second day button pays nothing, since coins stay at 5000; day one then adds 3000
        // coins and 5 credits, taking 50 to 55.
        Assert.Equal(5000, TotalCoins);
        Run("DayButton_0");
        Assert.Equal(8000, TotalCoins);
        Assert.Equal(55, TotalHardCurrency);
        Assert.False(Button("DayButton_0 (1)").interactable);
        DayStart = DateTime.Now.AddHours(-25);
        Run("wait 0.1");
        Assert.True(Button("DayButton_0 (1)").interactable);
    }

    [Fact]
    public void DaysStopAtFifteenAndAMissedDayRestartsTheRun()
    {
        DailyRewardManager days = GameManager.Instance.DailyRewardManagerRef;
        ConsecutiveDays = 15;
        DayStart = DateTime.Now.AddHours(-25);
        // At 15 days, a passed day keeps the count at 15; 49 hours back misses a whole day, so the
        // run resets to day 0 and count 1, and the countdown starts just under 24 hours.
        days.GetReverseTimeToNextDay();
        Assert.Equal(15, ConsecutiveDays);
        CurrentDay = 3;
        DayStart = DateTime.Now.AddHours(-49);
        Assert.StartsWith("23:59", days.GetReverseTimeToNextDay());
        Assert.Equal(0, CurrentDay);
        Assert.Equal(1, ConsecutiveDays);
    }

    [Fact]
    public void FuelShopGivesAUnitForAVideoThenWaitsForTheCooldown()
    {
        Energy = 3;
        Garage();
        Run("ShopFuelButton", "Button_2");
        // Music is off while the video plays; the ad stub finishes it after three seconds, so five
        // seconds later the unit is given and music is back.
        Assert.False(GameManager.Instance.SoundLoader.GetMusicStatus());
        Run("wait 5");
        Assert.Equal(4, Energy);
        Assert.True(GameManager.Instance.SoundLoader.GetMusicStatus());
        Run("ShopFuelButton");
        Assert.False(Button("Button_2").enabled);
        Run("Button_0");
        Assert.Equal(5, Energy);
        Assert.Equal(40, TotalHardCurrency);
    }

    [Fact]
    public void UnlimitedFuelNeedsTheCreditsAndShowsInTheShop()
    {
        Garage();
        // The first Button_1 buys unlimited fuel for 30 credits, taking 50 to 20; with 20 left,
        // the second press opens the credits shop instead.
        Run("ShopFuelButton", "Button_1", "ShopFuelButton", "wait 0.1");
        Assert.Equal("Unlimited", Text("totalFuelText"));
        Run("Button_1");
        Assert.NotNull(Find("ShopHardCurrencyPopup"));
        Assert.Equal(20, TotalHardCurrency);
    }

    [Fact]
    public void FuelComesBackEveryTenMinutesUpToTheSlotsAndUnlimitedFuelEnds()
    {
        EnergyManager energy = GameManager.Instance.EnergyManagerRef;
        Energy = 1;
        NextEnergyCountStart = DateTime.Now.AddMinutes(-25);
        // With a refill every ten minutes, 25 minutes back adds two units, taking 1 to 3, and the
        // five minutes left show as 04 and some seconds.
        Assert.StartsWith("04:", energy.GetReverseTimeToNextEnergy());
        Assert.Equal(3, Energy);
        NextEnergyCountStart = DateTime.Now.AddHours(-2);
        // Two hours would add twelve units, but fuel stops at 5 and the countdown is empty when
        // full.
        Assert.Equal("", energy.GetReverseTimeToNextEnergy());
        Assert.Equal(5, Energy);
        energy.UpdateUnlimitedEnergy(true);
        UnlimitedRefillEnd = DateTime.Now.AddSeconds(-1);
        energy.GetReverseTimeUnlimited();
        Assert.False(UnlimitedRefill);
    }

    [Fact]
    public void PauseMenuPausesResumesAndRestartsTheLevel()
    {
        Run("wait 5", "open InGameMenuPopup", "CloseButton");
        Assert.Contains("input change done" + Environment.NewLine + "paused", log.ToString());
        Assert.Contains("resumed", log.ToString());
        GameObject level = Find("InGameInterface");
        Run("open InGameMenuPopup", "RestartButton");
        Assert.NotNull(Find("FuelFloat"));
        Run("wait 2");
        // NotEqual compares by reference through Object.Equals, so a new level object must replace
        // the old one.
        Assert.NotEqual(level, Find("InGameInterface"));
        Assert.Equal("InGame", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PauseMenuWithoutFuelOpensTheShopAndControlsKeepThePause()
    {
        Energy = 0;
        Run("wait 5", "open InGameMenuPopup", "RestartButton", "CloseButton");
        Assert.NotNull(Find("InGameMenuPopup"));
        log.GetStringBuilder().Clear();
        Run("Controlls");
        Assert.NotNull(Find("SelectControlsPopup"));
        Assert.DoesNotContain("resumed", log.ToString());
        Run("back", "open InGameMenuPopup", "MainMenu");
        Assert.NotNull(Find("MapInterface"));
    }
}
