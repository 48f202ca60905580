/*
 * Runs the premium garage, where categories 4 to 7 are browsed by moving a camera between named
 * position markers. Start picks the category, fills the car details and refreshes coins, credits,
 * the daily reward and fuel every 0.1 s. SetCamera disables the buttons and tweens the camera, and
 * the move tween calls Resume, which re-enables them and refreshes details. The buy button opens a
 * confirmation or a not-enough-currency popup. Details refresh when the confirmation closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class PremiumGarageInterface : GenericInterfaceController
{
    public Text moneyText;
    public Text hardCurrencyText;
    public Text rewardText;
    public Text availableFuelText;
    public Text maxFuelText;
    public Text carName;
    public Text carPriceText;
    public GameObject lockImage;
    public Image buyButton;
    public Sprite buy;
    public Sprite owned;
    public Transform buttonHolder;
    public Sprite[] normal;
    public Sprite[] selected;
    public GameObject allButtons;
    public GameObject comingSoon;

    /// <summary>
    /// The selected premium category. Start, SetCamera and the Left/Right wrap keep it within 4 to
    /// 7.
    /// </summary>
    int currentCategory;

    /// <summary>
    /// Properties of the shown car, set by SetDetails and read by the buy check and by
    /// BuyPremiumVehiclePopup.
    /// </summary>
    GarageCarProperties carProperties;
    GameObject mainCamera;
    Transform positionHolder;

    public override void Start()
    {
        base.Start();

        Advertisements.Instance.HideBanner();

        // A standard category carried over from the map shows the first premium one, 4.
        currentCategory = MapInterface.carCategory < 4 ? 4 : MapInterface.carCategory;

        mainCamera = GameObject.Find("PremiumGarageCamera");
        positionHolder = GameObject.Find("PremiumCameraPositions").transform;

        SetDetails();

        InvokeRepeating("UpdateText", 0f, 0.1f);

        SetCamera(currentCategory);
    }

    internal GarageCarProperties GetCarProperties()
    {
        return carProperties;
    }

    void UpdateText()
    {
        moneyText.text = GameStatus.TotalCoins.ToString();
        hardCurrencyText.text = GameStatus.TotalHardCurrency.ToString();

        // When CurrentDay is behind ConsecutiveDays a reward is waiting, so the label reads OPEN.
        // Otherwise it shows the countdown to the next day.
        if (GameStatus.CurrentDay < GameStatus.ConsecutiveDays)
        {
            rewardText.text = "OPEN";
        }
        else
        {
            rewardText.text = GameManager.Instance.DailyRewardManagerRef.GetReverseTimeToNextDay();
        }

        // With unlimited fuel, only the remaining unlimited time is shown. At zero fuel, it shows
        // the time to the next unit; otherwise it shows the amount and the maximum.
        if (GameStatus.UnlimitedRefill)
        {
            availableFuelText.gameObject.SetActive(false);
            maxFuelText.gameObject.SetActive(true);

            maxFuelText.text = GameManager.Instance.EnergyManagerRef.GetReverseTimeUnlimited();
        }
        else
        {
            if (GameStatus.Energy == 0)
            {
                availableFuelText.gameObject.SetActive(false);
                maxFuelText.gameObject.SetActive(true);

                maxFuelText.text = GameManager.Instance.EnergyManagerRef.GetReverseTimeToNextEnergy();
            }
            else
            {
                availableFuelText.gameObject.SetActive(true);
                maxFuelText.gameObject.SetActive(true);

                availableFuelText.text = GameStatus.Energy.ToString();
                // Example: 3 fuel of 5 shows 3 in one label and a backslash then 5 in the other.
                maxFuelText.text = "\\" + GameStatus.EnergySlots;
            }
        }
    }

    void SetCamera(int category)
    {
        // Guards against standard categories below 4 and keeps the field in step with the shown
        // category.
        if (category < 4)
        {
            category = 4;
            currentCategory = 4;
        }

        // Buttons stay disabled until the move tween calls Resume, so no new selection starts
        // during the move.
        DisableButtons();

        // Positions are children named by the category number, for example "5".
        Vector3 toMove = positionHolder.FindChild(category.ToString()).position;
        Vector3 toRotate = positionHolder.FindChild(category.ToString()).eulerAngles;

        TweenManager tweenManager = new TweenManager();
        // Both tweens last 1 s with exponential ease-out. Only the move names Resume on this
        // object as its callback.
        tweenManager.MakeTween(MoveTween.MoveTo, mainCamera, toMove.x, toMove.y, toMove.z, 1f, iTween.EaseType.easeOutExpo, false, "Resume", gameObject, 0f);
        tweenManager.MakeTween(MoveTween.RotateTo, mainCamera, toRotate.x, toRotate.y, toRotate.z, 1f, iTween.EaseType.easeOutExpo, false, "OnCompleteTween");

        // The normal and selected sprite arrays are indexed by child order. The child whose name
        // matches the category gets its selected sprite.
        for (int i = 0; i < buttonHolder.childCount; i++)
        {
            buttonHolder.GetChild(i).GetComponent<Image>().sprite = normal[i];
            if (buttonHolder.GetChild(i).name == category.ToString())
            {
                buttonHolder.GetChild(i).GetComponent<Image>().sprite = selected[i];
            }
        }
    }

    void Resume() // after the camera moves to the next vehicle
    {
        EnableButtons();
        SetDetails();
    }

    void SetDetails()
    {
        // Premium categories read only the first entry of their properties array.
        carProperties = GameStatus.GetCategoryProperties(currentCategory)[0]; // always 0

        carName.text = carProperties.name;
        carPriceText.text = carProperties.value.ToString();

        // A count of zero means the car is not owned, so the lock and the buy sprite are shown.
        if (GameStatus.GetAvailableCar((CarCategories)currentCategory) == 0)
        {
            lockImage.SetActive(true);
            buyButton.sprite = buy;
        }
        else
        {
            lockImage.SetActive(false);
            buyButton.sprite = owned;
        }        
        
        // Categories 6 and 7 show a coming-soon panel in place of the buttons.
        if(currentCategory < 6)
        {
            comingSoon.SetActive(false);
            allButtons.SetActive(true);
        }
        else
        {
            comingSoon.SetActive(true);
            allButtons.SetActive(false);
        }
    }

    /// <summary>
    /// Refreshes after a purchase so the lock and owned sprite reflect the new car.
    /// </summary>
    public override void PopupWasClosed(string name)
    {
        base.PopupWasClosed(name);

        if (name == PopupNames.BuyPremiumVehiclePopup.ToString())
        {
            SetDetails();
        }
    }

    public override void PerformClickActions(GameObject button)
    {
        base.PerformClickActions(button);

        // Category buttons are named by number, and that number is parsed straight into
        // currentCategory.
        if (button.name == "4" || button.name == "5" || button.name == "6" || button.name == "7")
        {
            int.TryParse(button.name, out currentCategory);
            SetCamera(currentCategory);
        }

        // Example: Right from 7 wraps to 4, and Left from 4 wraps to 7.
        if(button.name == "Right")
        {
            currentCategory += 1;
            if(currentCategory > 7)
            {
                currentCategory = 4;
            }
            SetCamera(currentCategory);
        }

        if (button.name == "Left")
        {
            currentCategory -= 1;
            if (currentCategory < 4)
            {
                currentCategory = 7;
            }
            SetCamera(currentCategory);
        }

        if (button.name == "DailyRewardButton")
        {
            SoundLoader.AddFxSound(SoundNames.ButtonOk);
            AssetsLoader.Load(PopupNames.DailyRewardsPopup.ToString(), this);
        }

        if (button.name == "ShopFuelButton")
        {
            SoundLoader.AddFxSound(SoundNames.ButtonOk);
            AssetsLoader.Load(PopupNames.FuelPopup.ToString(), this);
        }

        if (button.name == "ShopCoinsButton")
        {
            SoundLoader.AddFxSound(SoundNames.ButtonOk);
            AssetsLoader.Load(PopupNames.ShopCoinsPopup.ToString(), this);
        }

        if (button.name == "ShopCreditsButton")
        {
            SoundLoader.AddFxSound(SoundNames.ButtonOk);
            AssetsLoader.Load(PopupNames.ShopHardCurrencyPopup.ToString(), this);
        }

        if (button.name == "SettingsButton")
        {
            SoundLoader.AddFxSound(SoundNames.ButtonOk);
            AssetsLoader.Load(PopupNames.SelectControlsPopup.ToString(), this);
        }

        if (button.name == "MapButton")
        {
            SoundLoader.AddFxSound(SoundNames.ButtonOk);
            AssetsLoader.Load(SceneNames.Garage.ToString(), GUIInterfaceNames.MapInterface.ToString(), LoadingDirection.TopToBottom, true);
        }

        if (button.name == "BuyButton")
        {
            // buy
            if (GameStatus.TotalHardCurrency >= carProperties.value)
            {
                // This interface is passed along, and the popup reads carProperties from it as its
                // parent.
                AssetsLoader.Load(PopupNames.BuyPremiumVehiclePopup.ToString(), this);
            }
            else
            {
                AssetsLoader.Load(PopupNames.NotEnoughMoneyPremiumPopup.ToString(), this);
            }

            
        }

        if(button.name == "MoreGames")
        {
            // Logs the click before leaving the app for the store page.
            GameManager.Instance.Analytics.NewDesignEvent("MoreGames:Premium");
            Application.OpenURL("https://store.example/apps/dev?id=0000000000000000000");
        }
    }
}
