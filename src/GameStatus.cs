/*
 * Holds the player's coins, credits, fuel, timers, delivery and tutorial progress as static fields
 * that the managers change directly and then persist through SaveGameStatus, which writes every
 * field to PlayerPrefs. LoadGameStatus reads them back, giving a new player's values for missing
 * keys, and must run before the fields are used. Times are stored as tick counts in strings, owned
 * upgrades as one comma-separated string. The vehicle table is fixed and is indexed by category,
 * then by upgrade minus one.
 */
using System;
using UnityEngine;

/// <summary>
/// Eight values, matching the eight rows of cars and the eight slots of availableCars.
/// </summary>
public enum CarCategories { Category0, Category1, Category2, Category3, Category4, Category5, Category6, Category7 }

/// <summary>
/// Starts at 1 so 0 can mean no upgrade; a row is indexed by upgrade minus 1, so Upgrade2 reads
/// index 1.
/// </summary>
public enum CarUpgrades { Upgrade1 = 1, Upgrade2, Upgrade3 }

/// <summary>
/// The player's status, saved through PlayerPrefs, and the vehicle catalogue.
/// </summary>
public static class GameStatus
{
    public static int TotalCoins;
    public static int TotalHardCurrency;
    public static int Energy;
    public static int EnergySlots;
    public static int EnergyPerLevel;
    public static bool UnlimitedRefill;
    public static int ConsecutiveDays;
    public static int CurrentDay;
    public static bool IsFirstRun;

    /// <summary>
    /// These prices are not saved and start from these values each run.
    /// </summary>
    public static int fullRefillPrice = 10;
    public static int unlimitedEnergyPrice = 30;

    /// <summary>
    /// The owned upgrade of each category, 0 for none.
    /// </summary>
    static int[] availableCars = new int[8];

    public static DateTime NextEnergyCountStart;
    public static DateTime UnlimitedRefillEnd;
    public static DateTime LastFuelVideo;
    public static DateTime DayStart;
    public static DateTime DeliveryStart;
    /// <summary>
    /// DeliveryUpgrade 0 means no vehicle is on its way, and CarWasDelivered returns early then.
    /// </summary>
    public static int DeliveryCategory;
    public static int DeliveryUpgrade;
    /// <summary>
    /// A bit mask: tutorial type n is done when bit 1 &lt;&lt; n is set.
    /// </summary>
    public static int TutorialsDone;

    /// <summary>
    /// Categories 0 to 3 are standard, bought with coins; 4 to 7 are premium, bought with credits,
    /// and their deliveryTime holds the category number.
    /// </summary>
    static GarageCarProperties[][] cars = new GarageCarProperties[][]
    {
        new GarageCarProperties[] { Car("City Bus", 1000, 0), Car("City Bus", 2500, 600), Car("City Bus", 5000, 1800) },
        new GarageCarProperties[] { Car("School Bus", 2000, 0), Car("School Bus", 4000, 900), Car("School Bus", 8000, 2700) },
        new GarageCarProperties[] { Car("Coach", 3000, 0), Car("Coach", 6000, 1200), Car("Coach", 12000, 3600) },
        new GarageCarProperties[] { Car("Double Decker", 4000, 0), Car("Double Decker", 8000, 1800), Car("Double Decker", 16000, 5400) },
        new GarageCarProperties[] { Car("Luxury Coach", 40, 4) },
        new GarageCarProperties[] { Car("Party Bus", 60, 5) },
        new GarageCarProperties[] { Car("Electric Bus", 80, 6) },
        new GarageCarProperties[] { Car("Golden Bus", 100, 7) },
    };

    static GarageCarProperties Car(string name, int value, int deliveryTime)
    {
        return new GarageCarProperties { name = name, value = value, deliveryTime = deliveryTime };
    }

    /// <summary>
    /// Returns the table's own row, not a copy.
    /// </summary>
    public static GarageCarProperties[] GetCategoryProperties(int category)
    {
        return cars[category];
    }

    public static int GetAvailableCar(CarCategories category)
    {
        return availableCars[(int)category];
    }

    public static void UpdateAvailableCars(CarCategories category, CarUpgrades upgrade)
    {
        availableCars[(int)category] = (int)upgrade;
    }

    public static void SaveGameStatus()
    {
        PlayerPrefs.SetInt("TotalCoins", TotalCoins);
        PlayerPrefs.SetInt("TotalHardCurrency", TotalHardCurrency);
        PlayerPrefs.SetInt("Energy", Energy);
        PlayerPrefs.SetInt("EnergySlots", EnergySlots);
        PlayerPrefs.SetInt("EnergyPerLevel", EnergyPerLevel);
        PlayerPrefs.SetInt("UnlimitedRefill", UnlimitedRefill ? 1 : 0);
        PlayerPrefs.SetInt("ConsecutiveDays", ConsecutiveDays);
        PlayerPrefs.SetInt("CurrentDay", CurrentDay);
        PlayerPrefs.SetInt("DeliveryCategory", DeliveryCategory);
        PlayerPrefs.SetInt("DeliveryUpgrade", DeliveryUpgrade);
        PlayerPrefs.SetInt("TutorialsDone", TutorialsDone);
        // Saved as, for example, 0,2,0,0,1,0,0,0 when category 1 has upgrade 2 and premium
        // category 4 is owned.
        PlayerPrefs.SetString("AvailableCars", string.Join(",", availableCars));
        // PlayerPrefs holds no long, so each time is stored as its tick count in a string.
        SetTime("NextEnergyCountStart", NextEnergyCountStart);
        SetTime("UnlimitedRefillEnd", UnlimitedRefillEnd);
        SetTime("LastFuelVideo", LastFuelVideo);
        SetTime("DayStart", DayStart);
        SetTime("DeliveryStart", DeliveryStart);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Reads the saved status, or a new player's when nothing was saved.
    /// </summary>
    public static void LoadGameStatus()
    {
        // Checked before any read, since GetInt with a default can't tell a missing key;
        // GameManager saves right after loading, so the key exists from then on and later runs see
        // false.
        IsFirstRun = !PlayerPrefs.HasKey("TotalCoins");

        // A new player starts with 5000 coins, 50 credits and a full tank of 5.
        TotalCoins = PlayerPrefs.GetInt("TotalCoins", 5000);
        TotalHardCurrency = PlayerPrefs.GetInt("TotalHardCurrency", 50);
        Energy = PlayerPrefs.GetInt("Energy", 5);
        EnergySlots = PlayerPrefs.GetInt("EnergySlots", 5);
        EnergyPerLevel = PlayerPrefs.GetInt("EnergyPerLevel", 1);
        UnlimitedRefill = PlayerPrefs.GetInt("UnlimitedRefill", 0) == 1;
        ConsecutiveDays = PlayerPrefs.GetInt("ConsecutiveDays", 1);
        CurrentDay = PlayerPrefs.GetInt("CurrentDay", 0);
        DeliveryCategory = PlayerPrefs.GetInt("DeliveryCategory", 0);
        DeliveryUpgrade = PlayerPrefs.GetInt("DeliveryUpgrade", 0);
        TutorialsDone = PlayerPrefs.GetInt("TutorialsDone", 0);
        // The array gets as many slots as the saved string has parts.
        availableCars = Array.ConvertAll(PlayerPrefs.GetString("AvailableCars", "0,0,0,0,0,0,0,0").Split(','), int.Parse);
        // A new player's fuel clock and unlimited-fuel end start at now, so unlimited fuel reads
        // as already over.
        NextEnergyCountStart = GetTime("NextEnergyCountStart", DateTime.Now);
        UnlimitedRefillEnd = GetTime("UnlimitedRefillEnd", DateTime.Now);
        // MinValue makes the first fuel video available at once.
        LastFuelVideo = GetTime("LastFuelVideo", DateTime.MinValue);
        DayStart = GetTime("DayStart", DateTime.Now);
        DeliveryStart = GetTime("DeliveryStart", DateTime.Now);
    }

    static void SetTime(string key, DateTime time)
    {
        PlayerPrefs.SetString(key, time.Ticks.ToString());
    }

    static DateTime GetTime(string key, DateTime newPlayerTime)
    {
        // The tick count round-trips exactly; only a key that exists is parsed.
        return PlayerPrefs.HasKey(key) ? new DateTime(long.Parse(PlayerPrefs.GetString(key))) : newPlayerTime;
    }
}
