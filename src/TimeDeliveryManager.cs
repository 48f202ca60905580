using System;

/// <summary>
/// Delivers a bought vehicle once its delivery time has passed; one delivery at a time, saved.
/// </summary>
public class TimeDeliveryManager
{
    public void SaveTimeForDelivery(CarCategories category, CarUpgrades upgrade)
    {
        GameStatus.DeliveryCategory = (int)category;
        GameStatus.DeliveryUpgrade = (int)upgrade;
        GameStatus.DeliveryStart = DateTime.Now;
        GameStatus.SaveGameStatus();
    }

    /// <summary>
    /// Seconds left of the vehicle's delivery, 0 for one not on its way; one whose time is up is
    /// delivered.
    /// </summary>
    public int GetRemainingDeliveryTime(CarCategories category, CarUpgrades upgrade)
    {
        if (GameStatus.DeliveryCategory != (int)category || GameStatus.DeliveryUpgrade != (int)upgrade)
        {
            return 0;
        }

        int deliveryTime = GameStatus.GetCategoryProperties((int)category)[(int)upgrade - 1].deliveryTime;
        int left = deliveryTime - (int)(DateTime.Now - GameStatus.DeliveryStart).TotalSeconds;
        if (left <= 0)
        {
            CarWasDelivered();
            return 0;
        }
        return left;
    }

    public void CarWasDelivered()
    {
        if (GameStatus.DeliveryUpgrade == 0)
        {
            return;
        }

        GameStatus.UpdateAvailableCars((CarCategories)GameStatus.DeliveryCategory, (CarUpgrades)GameStatus.DeliveryUpgrade);
        GameStatus.DeliveryUpgrade = 0;
        GameStatus.SaveGameStatus();
    }
}
