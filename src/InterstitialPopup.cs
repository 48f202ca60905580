/*
 * Shows a full-screen promotional image that closes on a five-second timer, on the close button,
 * or after the image is tapped to open a store page. Each path logs its own analytics event. Every
 * close goes through the overridden ClosePopup, which then loads the in-game scene on first run or
 * the garage map otherwise. OnDestroy cancels any pending timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class InterstitialPopup : GenericPopup
{
    public Image BG;

    public Sprite androidImage;
    public Sprite iosImage;

    public override void Start()
    {
        base.Start();

        BG.sprite = androidImage;

        // This pending call is cancelled in OnDestroy.
        Invoke("Close", 5f);
    }

    public override void PerformClickActionsPopup(GameObject button)
    {
        base.PerformClickActionsPopup(button);

        if (button.name == "CloseButton")
        {
            GameManager.Instance.Analytics.NewDesignEvent("Interstitial:Closed");

            SoundLoader.AddFxSound(SoundNames.ButtonBack);
            ClosePopup(true);
        }

        // The background image itself acts as the button that opens the store page.
        if (button.name == "BG")
        {
            GameManager.Instance.Analytics.NewDesignEvent("Interstitial:Clicked");

            Application.OpenURL("https://store.example/apps/details?id=com.example.bussimulator");

            ClosePopup(true);
        }
    }

    void Close()
    {
        GameManager.Instance.Analytics.NewDesignEvent("Interstitial:AutoClosed");

        ClosePopup(true);
    }

    public override void ClosePopup(bool _enableInterface = true, UnityEngine.Events.UnityAction actionWhenPopupCloses = null)
    {
        base.ClosePopup(_enableInterface, actionWhenPopupCloses);

        // IsFirstRun decides which scene follows the popup.
        if (GameStatus.IsFirstRun)
        {
            Debug.Log("FIRST RUN");
            AssetsLoader.Load(SceneNames.InGame.ToString(),
                              GUIInterfaceNames.InGameInterface.ToString(),
                              LoadingDirection.TopToBottom, true);
        }
        else
        {
            AssetsLoader.Load(SceneNames.Garage.ToString(),
                              GUIInterfaceNames.MapInterface.ToString(),
                              LoadingDirection.TopToBottom, true);
        }
    }

    public override void OnDestroy()
    {
        CancelInvoke();

        base.OnDestroy();
    }
}
