/*
 * Shows current fuel and prices, refreshed ten times a second. It sells a full refill or unlimited
 * fuel for hard currency, or one unit of fuel for a rewarded video. Buttons are told apart by the
 * number after the underscore in their name. Before a video, music and effects that were on are
 * switched off, and the callback switches back exactly those, grants fuel on completion and
 * re-checks the video button. OnDestroy cancels the repeating text update.
 */
using UnityEngine;
using UnityEngine.UI;

public class FuelPopup : GenericPopup
{
    public Text totalFuelText;
    public Text fullRefillPrice;
    public Text unlimitedPrice;

    public Image rewardbutton;
    public Sprite activeTexture;
    public Sprite inactiveTexture;

    public Text nextFuel;

    /// <summary>
    /// These record which sound channels this popup muted for a video, so only those are turned
    /// back on.
    /// </summary>
    bool changeMusic;
    bool changeFx;

    public override void Start()
    {
        base.Start();

        fullRefillPrice.text = GameStatus.fullRefillPrice.ToString();
        unlimitedPrice.text = GameStatus.unlimitedEnergyPrice.ToString();

        // UpdateText starts at once and repeats every 0.1 s until CancelInvoke in OnDestroy.
        InvokeRepeating("UpdateText", 0f, 0.1f);

        // The video button is usable only when an ad is ready and the countdown allows a fuel
        // reward.
        if (Advertisements.Instance.IsRewardVideoAvailable() && GameManager.Instance.CountdownManager.FuelVideoRewardAvailable())
        {
            rewardbutton.GetComponent<MyButton>().interactable = true;
            rewardbutton.sprite = activeTexture;
        }
        else
        {
            rewardbutton.GetComponent<MyButton>().enabled = false;
            rewardbutton.sprite = inactiveTexture;
        }
    }

    void UpdateText()
    {
        if (GameStatus.UnlimitedRefill)
        {
            nextFuel.text = string.Empty;
            totalFuelText.text = "Unlimited";
        }
        else
        {
            nextFuel.text = GameManager.Instance.EnergyManagerRef.GetReverseTimeToNextEnergy();
            totalFuelText.text = GameStatus.Energy + "/" + GameStatus.EnergySlots;
        }
    }

    public override void PerformClickActionsPopup(GameObject button)
    {
        base.PerformClickActionsPopup(button);

        if (button.name == "CloseButton")
        {
            SoundLoader.AddFxSound(SoundNames.ButtonBack);
            // Closing loads the parent popup rather than calling ClosePopup.
            AssetsLoader.Load(PopupNames.ParentPopup.ToString(), null);
        }

        // Example: Button_1 splits to 1 and selects unlimited refill. A suffix that fails to parse
        // leaves 0, which selects the full refill.
        if (button.name.Contains("Button_"))
        {
            int buttonNumber = 0;
            int.TryParse(button.name.Split('_')[1], out buttonNumber);

            // Full refill
            if (buttonNumber == 0)
            {
                // With too little hard currency, the hard-currency shop opens instead.
                if (GameStatus.TotalHardCurrency >= GameStatus.fullRefillPrice)
                {
                    GameStatus.TotalHardCurrency -= GameStatus.fullRefillPrice;
                    // EnergySlots, the maximum shown in the total, is passed to the energy manager
                    // for the full refill.
                    GameManager.Instance.EnergyManagerRef.UpdateEnergy(GameStatus.EnergySlots);

                    ClosePopup(true);
                }
                else
                {
                    AssetsLoader.Load(PopupNames.ShopHardCurrencyPopup.ToString(), null);
                }
            }

            // Unlimited refill
            if (buttonNumber == 1)
            {
                if (GameStatus.TotalHardCurrency >= GameStatus.unlimitedEnergyPrice)
                {
                    GameStatus.TotalHardCurrency -= GameStatus.unlimitedEnergyPrice;
                    GameManager.Instance.EnergyManagerRef.UpdateUnlimitedEnergy(true);

                    ClosePopup(true);
                }
                else
                {
                    AssetsLoader.Load(PopupNames.ShopHardCurrencyPopup.ToString(), null);
                }
            }

            // video reward
            if (buttonNumber == 2)
            {
                GameManager.Instance.FbFunctions.LogRewardFuelEvent();

                // The button is turned off before the video is requested, and UpdateEnergy sets
                // its state again afterwards.
                rewardbutton.GetComponent<MyButton>().enabled = false;
                // UpdateEnergy receives the result, and fuel is granted only when it passes true.
                Advertisements.Instance.ShowRewardedVideo(UpdateEnergy);

				// sounds stop
                if (GameManager.Instance.SoundLoader.GetMusicStatus())
                {
                    GameManager.Instance.SoundLoader.ChangeMusicState();
                    changeMusic = true;
                }

                if (GameManager.Instance.SoundLoader.GetFxStatus())
                {
                    GameManager.Instance.SoundLoader.ChangeFxState();
                    changeFx = true;
                }
				// sounds stop
            }
        }
    }

    void UpdateEnergy(bool complete)
    {
        // sounds on
        if (changeFx)
        {
            GameManager.Instance.SoundLoader.ChangeFxState();
            changeFx = false;
        }

        if (changeMusic)
        {
            GameManager.Instance.SoundLoader.ChangeMusicState();
            changeMusic = false;
        }
        // sounds on

        GameManager.Instance.CountdownManager.RestartCounterForFuelVideoReward();
        if (complete)
        {
            // A completed video grants one unit and closes the popup. The button state below is
            // still updated afterwards.
            GameManager.Instance.EnergyManagerRef.UpdateEnergy(1);
            ClosePopup(true);
        }

        if (Advertisements.Instance.IsRewardVideoAvailable() && GameManager.Instance.CountdownManager.FuelVideoRewardAvailable())
        {
            rewardbutton.GetComponent<MyButton>().interactable = true;
            rewardbutton.sprite = activeTexture;
        }
        else
        {
            rewardbutton.GetComponent<MyButton>().enabled = false;
            rewardbutton.sprite = inactiveTexture;
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        CancelInvoke();
    }
}
