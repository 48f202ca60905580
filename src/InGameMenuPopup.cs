/*
 * Pause menu for play. Opening it raises the game-paused event, and destroying it raises the
 * resumed event unless the player went on to the controls popup. Its buttons return to the garage
 * map, resume by closing, restart the level if enough fuel remains, or open controls. Once the
 * show animation ends, it unsubscribes, signals that the input change is done and enables itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InGameMenuPopup : GenericPopup
{
    /// <summary>
    /// Cleared when the controls popup opens, so destroying this menu then does not resume the
    /// game.
    /// </summary>
    bool canResume = true;

    public override void Start()
    {
        base.Start();

        LevelManager.TriggerOnGamePausedEvent();
    }

    public override void PerformClickActionsPopup(GameObject button)
    {
        base.PerformClickActionsPopup(button);

        // exit
        if (button.name == "MainMenu")
        {
            SoundLoader.AddFxSound(SoundNames.ButtonOk);

            Advertisements.Instance.HideBanner();

            AssetsLoader.Load(SceneNames.Garage.ToString(),
                              GUIInterfaceNames.MapInterface.ToString(),
                              LoadingDirection.TopToBottom, true);
        }

        // resume
        if (button.name == "CloseButton")
        {
            SoundLoader.AddFxSound(SoundNames.ButtonBack);
            ClosePopup(true);
        }

        // restart
        if (button.name == "RestartButton")
        {
            SoundLoader.AddFxSound(SoundNames.ButtonPlay);
            Advertisements.Instance.HideBanner();

            // Restarting needs EnergyPerLevel fuel; otherwise the fuel shop opens.
            if (GameStatus.Energy >= GameStatus.EnergyPerLevel)
            {
                // A fuel effect is spawned on the button, and the reload follows one second later.
                GameObject fuelFloat = GameObject.Instantiate(Resources.Load<GameObject>("Objects/FuelFloat"));
                fuelFloat.transform.SetParent(button.transform, false);

                Invoke("ReallyPlay", 1f);
            }
            else
            {
                AssetsLoader.Load(PopupNames.FuelPopup.ToString(), null);
            }
        }
		
        // controlls
        if (button.name == "Controlls")
        {
            SoundLoader.AddFxSound(SoundNames.ButtonOk);

            canResume = false;
            AssetsLoader.Load(PopupNames.SelectControlsPopup.ToString(), null);
        }
    }

    void ReallyPlay()
    {
        // Reloads the active scene with the in-game interface, which restarts the level.
        AssetsLoader.Load(SceneManager.GetActiveScene().name,
            GUIInterfaceNames.InGameInterface.ToString(), LoadingDirection.TopToBottom, true);
    }

    protected override void AnimationDone(AnimatorStateInfo stateinfo)
    {
        if (stateinfo.IsName(PopupAnimationStates.ShowInterfaceAnimation.ToString()))
        {
            AnimatorManager.onDoneAnimation -= AnimationDone;
            GameStatusTracker.TriggerInputChangeDoneEvent();

            EnablePopup();
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        if (canResume)
        {
            LevelManager.TriggerOnGameResumedEvent();
        }
    }
}
