/*
 * Offers to finish a pending car delivery at once. The price comes from the parent
 * GarageInterface. The buy button deducts that hard currency, marks the car delivered through
 * TimeDeliveryManager and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeliveryNowVehiclePopup : GenericPopup
{
    [SerializeField] private Text priceText;

    GarageInterface garageInterface;

    public override void Start()
    {
        // This must be set before UpdatePrice, which reads the price from it.
        garageInterface = parent.GetComponent<GarageInterface>();

        base.Start();

        UpdatePrice();
    }

    public override void EnablePopup()
    {
        base.EnablePopup();
    }

    void UpdatePrice()
    {
        priceText.text = garageInterface.DeliveryNowPrice().ToString();
    }

    public override void PerformClickActionsPopup(GameObject button)
    {
        base.PerformClickActionsPopup(button);

        if (button.name == "CloseButton")
        {
            SoundLoader.AddFxSound(SoundNames.ButtonBack);
            ClosePopup(true);
        }

        if (button.name == "BuyButton")
        {
            SoundLoader.AddFxSound(SoundNames.ButtonOk);

            // The price is fetched again at click time rather than parsed from the shown text.
            GameStatus.TotalHardCurrency -= garageInterface.DeliveryNowPrice();

            GameManager.Instance.TimeDeliveryManager.CarWasDelivered();
            GameStatus.SaveGameStatus();

            ClosePopup(true);
        }
    }
}
