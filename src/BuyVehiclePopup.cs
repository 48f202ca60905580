/*
 * Confirms buying the standard car selected in the parent GarageInterface. Start caches that
 * interface and shows its price, and EnablePopup starts the buy-button tutorial. The buy button
 * deducts coins, then either starts a delivery timer or unlocks the car at once, and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyVehiclePopup : GenericPopup
{
    [SerializeField] private Text priceText;
    GarageCarProperties[] categoryProperties;

    GarageInterface garageInterface;

    public override void Start()
    {
        // This must be set before UpdatePrice runs, since UpdatePrice reads the selected price
        // from this interface.
        garageInterface = parent.GetComponent<GarageInterface>();

        base.Start();

        UpdatePrice();
    }

    public override void EnablePopup()
    {
        base.EnablePopup();

        GameManager.Instance.TutorialManagerRef.ActivateTutorial(TutorialManager.TutorialTypes.BuyButton_BuyVehiclePopup);
        GameManager.Instance.TutorialManagerRef.ShowInterfaceTutorial(gameObject.name, true);
    }

    void UpdatePrice()
    {
        priceText.text = garageInterface.GetSelectedPrice().ToString();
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
            SoundLoader.AddFxSound(SoundNames.ButtonOk);
            TutorialManager.TriggerInterfaceTutorialDone();

            // The price is read again from the interface at click time. It is the same source
            // UpdatePrice showed.
            GameStatus.TotalCoins -= garageInterface.GetSelectedPrice();

            categoryProperties = GameStatus.GetCategoryProperties((int)garageInterface.GetSelectedCarCategory());

            // The selected upgrade's number minus one indexes the category's properties array. A
            // positive deliveryTime means the car has to wait, so a timer is saved instead of
            // unlocking it now.
            if(categoryProperties[(int)garageInterface.GetSelectedCarUpgrade() - 1].deliveryTime > 0)
            {
                // start time for delivery
                GameManager.Instance.TimeDeliveryManager.SaveTimeForDelivery(garageInterface.GetSelectedCarCategory(), garageInterface.GetSelectedCarUpgrade());
                GameManager.Instance.TimeDeliveryManager.GetRemainingDeliveryTime(garageInterface.GetSelectedCarCategory(), garageInterface.GetSelectedCarUpgrade());
            }
            else
            {
                // available
                GameStatus.UpdateAvailableCars(garageInterface.GetSelectedCarCategory(), garageInterface.GetSelectedCarUpgrade());
            }

            // Saving after either branch stores the coin deduction together with the timer or the
            // unlock.
            GameStatus.SaveGameStatus();

            ClosePopup(true);
        }
    }
}
