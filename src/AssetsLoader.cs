using UnityEngine;
using UnityEngine.SceneManagement;

public enum PopupNames { ParentPopup, InterstitialPopup, FuelPopup, DailyRewardsPopup, BuyPremiumVehiclePopup, NotEnoughMoneyPremiumPopup, ShopCoinsPopup, ShopHardCurrencyPopup, SelectControlsPopup }

public enum SceneNames { Garage, InGame }

public enum GUIInterfaceNames { MapInterface, InGameInterface }

public enum LoadingDirection { TopToBottom }

/// <summary>
/// Opens the popups, one at a time over a screen, and loads a scene with its screen.
/// </summary>
public static class AssetsLoader
{
    static GenericPopup openPopup;
    static string parentPopup;

    /// <summary>
    /// A popup opened over another replaces it and can bring it back through ParentPopup; with no
    /// parent popup, ParentPopup closes the open one.
    /// </summary>
    public static void Load(string popupName, GenericInterfaceController parent)
    {
        string newParentPopup = null;

        if (popupName == PopupNames.ParentPopup.ToString())
        {
            if (parentPopup == null)
            {
                if (openPopup)
                {
                    openPopup.ClosePopup(true);
                }
                return;
            }
            popupName = parentPopup;
        }
        else if (openPopup)
        {
            newParentPopup = openPopup.name;
        }

        if (openPopup)
        {
            if (parent == null)
            {
                parent = openPopup.parent;
            }
            Object.Destroy(openPopup.gameObject);
        }

        parentPopup = newParentPopup;

        GameObject popup = Object.Instantiate(Resources.Load<GameObject>("Popups/" + popupName));
        popup.name = popupName;
        openPopup = popup.GetComponent<GenericPopup>();
        openPopup.parent = parent;

        if (parent != null)
        {
            parent.DisableButtons();
        }
    }

    /// <summary>
    /// The direction and the flag belong to the loading curtain.
    /// </summary>
    public static void Load(string sceneName, string interfaceName, LoadingDirection direction, bool showLoading)
    {
        openPopup = null;
        parentPopup = null;

        SceneManager.LoadScene(sceneName);

        GameObject screen = Object.Instantiate(Resources.Load<GameObject>("Interfaces/" + interfaceName));
        screen.name = interfaceName;
    }
}
