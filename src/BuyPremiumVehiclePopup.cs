/*
 * Confirms a premium vehicle purchase. Start takes the selected car's properties from the parent
 * PremiumGarageInterface and shows its price. The buy button unlocks the car, deducts hard
 * currency and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyPremiumVehiclePopup : GenericPopup
{
    public Text priceText;
    PremiumGarageInterface garageInterface;
    GarageCarProperties carProperties;

    public override void Start()
    {
        base.Start();

        garageInterface = parent.GetComponent<PremiumGarageInterface>();

        carProperties = garageInterface.GetCarProperties();

        priceText.text = carProperties.value.ToString();
    }

    public override void PerformClickActionsPopup(GameObject button)
    {
        base.PerformClickActionsPopup(button);

        if (button.name == "CloseButton")
        {
            SoundLoader.AddFxSound(SoundNames.ButtonBack);
            ClosePopup(true);
        }

        if (button.name == "BuyButtonPopup")
        {
            GameStatus.UpdateAvailableCars((CarCategories)carProperties.deliveryTime, CarUpgrades.Upgrade1);
            // There is no balance check here. PremiumGarageInterface only opens this popup when
            // TotalHardCurrency covers the value.
            GameStatus.TotalHardCurrency -= carProperties.value;
            GameStatus.SaveGameStatus();

            // PremiumGarageInterface refreshes its details when a popup with this name is reported
            // closed.
            ClosePopup(true);
        }
    }
}
