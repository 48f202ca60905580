using System;

/// <summary>
/// The standard garage: sells the next upgrade of the category picked on the map.
/// </summary>
public class GarageInterface : GenericInterfaceController
{
    public override void Start()
    {
        base.Start();

        // Asking the time left delivers a vehicle whose time is up.
        GameManager.Instance.TimeDeliveryManager.GetRemainingDeliveryTime(GetSelectedCarCategory(), GetSelectedCarUpgrade());
    }

    public CarCategories GetSelectedCarCategory()
    {
        return (CarCategories)MapInterface.carCategory;
    }

    public CarUpgrades GetSelectedCarUpgrade()
    {
        return (CarUpgrades)Math.Min(GameStatus.GetAvailableCar(GetSelectedCarCategory()) + 1, (int)CarUpgrades.Upgrade3);
    }

    public int GetSelectedPrice()
    {
        return GameStatus.GetCategoryProperties(MapInterface.carCategory)[(int)GetSelectedCarUpgrade() - 1].value;
    }

    /// <summary>
    /// One credit for each started minute of delivery left.
    /// </summary>
    public int DeliveryNowPrice()
    {
        int left = GameManager.Instance.TimeDeliveryManager.GetRemainingDeliveryTime(GetSelectedCarCategory(), GetSelectedCarUpgrade());
        return (left + 59) / 60;
    }
}
