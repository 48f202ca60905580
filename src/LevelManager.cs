using UnityEngine.Events;

/// <summary>
/// Tells the level's scripts when the game pauses and resumes.
/// </summary>
public static class LevelManager
{
    public static event UnityAction onGamePaused;
    public static event UnityAction onGameResumed;

    public static void TriggerOnGamePausedEvent()
    {
        onGamePaused?.Invoke();
    }

    public static void TriggerOnGameResumedEvent()
    {
        onGameResumed?.Invoke();
    }
}
