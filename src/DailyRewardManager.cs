using System;
using UnityEngine.Events;

/// <summary>
/// Counts the days of daily rewards: a new day every 24 hours, 15 at most; a whole day missed starts
/// the run again.
/// </summary>
public class DailyRewardManager
{
    public static event UnityAction onDaysUpdated;

    public string GetReverseTimeToNextDay()
    {
        TimeSpan since = DateTime.Now - GameStatus.DayStart;
        if (since.TotalDays >= 1)
        {
            if (since.TotalDays >= 2)
            {
                GameStatus.CurrentDay = 0;
                GameStatus.ConsecutiveDays = 1;
                GameStatus.DayStart = DateTime.Now;
            }
            else
            {
                GameStatus.ConsecutiveDays = Math.Min(GameStatus.ConsecutiveDays + 1, 15);
                GameStatus.DayStart = GameStatus.DayStart.AddDays(1);
            }
            GameStatus.SaveGameStatus();

            onDaysUpdated?.Invoke();
        }

        return (GameStatus.DayStart.AddDays(1) - DateTime.Now).ToString(@"hh\:mm\:ss");
    }
}
