/*
 * Shows a message held in a static string and, when closed, either reloads the parent popup or
 * only closes itself, depending on a static flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyConfirmationPopup : GenericPopup
{
    /// <summary>
    /// While true, the close button reloads the parent popup instead of only closing this one.
    /// Being static, it keeps its value between popups.
    /// </summary>
    public static bool reopenPopup = true;

    /// <summary>
    /// Read once in Start, so it must be set before the popup starts.
    /// </summary>
    public static string popupText;
    public Text infoText;

    public override void Start()
    {
        base.Start();
        ShowText();
    }

    void ShowText()
    {
        infoText.text = popupText;
    }

    public override void PerformClickActionsPopup(GameObject button)
    {
        base.PerformClickActionsPopup(button);

        if (button.name == "CloseButton")
        {
            SoundLoader.AddFxSound(SoundNames.ButtonBack);
            if (reopenPopup)
            {
                AssetsLoader.Load(PopupNames.ParentPopup.ToString(), null);
            }
            else
            {
                ClosePopup(true);
            }
        }
    }
}
