using UnityEngine.Events;

/// <summary>
/// Tells the level's scripts when the player's input may have changed.
/// </summary>
public static class GameStatusTracker
{
    public static event UnityAction onInputChangeDone;

    public static void TriggerInputChangeDoneEvent()
    {
        onInputChangeDone?.Invoke();
    }
}
