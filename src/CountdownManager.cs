using System;

/// <summary>
/// Lets a fuel video be watched once every five minutes.
/// </summary>
public class CountdownManager
{
    public bool FuelVideoRewardAvailable()
    {
        return DateTime.Now >= GameStatus.LastFuelVideo.AddMinutes(5);
    }

    public void RestartCounterForFuelVideoReward()
    {
        GameStatus.LastFuelVideo = DateTime.Now;
        GameStatus.SaveGameStatus();
    }
}
