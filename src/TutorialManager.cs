using UnityEngine;

/// <summary>
/// Shows a hint on a screen until the player has done what the active tutorial asks; tutorials
/// done are saved.
/// </summary>
public class TutorialManager
{
    /// <summary>
    /// Each name is the button to press, then the screen it is on.
    /// </summary>
    public enum TutorialTypes { BuyButton_BuyVehiclePopup }

    TutorialTypes? activeTutorial;
    GameObject hint;

    public void ActivateTutorial(TutorialTypes type)
    {
        if ((GameStatus.TutorialsDone & (1 << (int)type)) == 0)
        {
            activeTutorial = type;
        }
    }

    public void ShowInterfaceTutorial(string interfaceName, bool show)
    {
        if (hint)
        {
            Object.Destroy(hint);
        }

        if (show && activeTutorial != null && activeTutorial.ToString().Split('_')[1] == interfaceName)
        {
            hint = Object.Instantiate(Resources.Load<GameObject>("Objects/TutorialHand"));
            hint.transform.SetParent(GameObject.Find(interfaceName).transform, false);
        }
    }

    public static void TriggerInterfaceTutorialDone()
    {
        TutorialManager manager = GameManager.Instance.TutorialManagerRef;
        if (manager.activeTutorial != null)
        {
            GameStatus.TutorialsDone |= 1 << (int)manager.activeTutorial;
            GameStatus.SaveGameStatus();
            manager.activeTutorial = null;
            manager.ShowInterfaceTutorial(string.Empty, false);
        }
    }
}
