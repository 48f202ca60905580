using System;

/// <summary>
/// Fuel: one unit comes back every ten minutes up to the slots; unlimited fuel lasts an hour.
/// </summary>
public class EnergyManager
{
    const int secondsPerEnergy = 600;

    public void UpdateEnergy(int amount)
    {
        GameStatus.Energy = Math.Min(GameStatus.Energy + amount, GameStatus.EnergySlots);
        GameStatus.SaveGameStatus();
    }

    public void UpdateUnlimitedEnergy(bool on)
    {
        GameStatus.UnlimitedRefill = on;
        if (on)
        {
            GameStatus.UnlimitedRefillEnd = DateTime.Now.AddHours(1);
        }
        GameStatus.SaveGameStatus();
    }

    /// <summary>
    /// Adds the units earned since the last one, then returns the time to the next as mm:ss, empty
    /// when the tank is full; a full tank keeps the clock at now.
    /// </summary>
    public string GetReverseTimeToNextEnergy()
    {
        if (GameStatus.Energy < GameStatus.EnergySlots)
        {
            int earned = (int)(DateTime.Now - GameStatus.NextEnergyCountStart).TotalSeconds / secondsPerEnergy;
            if (earned > 0)
            {
                GameStatus.NextEnergyCountStart = GameStatus.NextEnergyCountStart.AddSeconds(earned * secondsPerEnergy);
                UpdateEnergy(earned);
            }
        }

        if (GameStatus.Energy >= GameStatus.EnergySlots)
        {
            GameStatus.NextEnergyCountStart = DateTime.Now;
            return string.Empty;
        }

        return (GameStatus.NextEnergyCountStart.AddSeconds(secondsPerEnergy) - DateTime.Now).ToString(@"mm\:ss");
    }

    /// <summary>
    /// The time left of unlimited fuel as hh:mm:ss; once it is over, unlimited fuel turns off.
    /// </summary>
    public string GetReverseTimeUnlimited()
    {
        TimeSpan left = GameStatus.UnlimitedRefillEnd - DateTime.Now;
        if (left <= TimeSpan.Zero)
        {
            UpdateUnlimitedEnergy(false);
            left = TimeSpan.Zero;
        }
        return left.ToString(@"hh\:mm\:ss");
    }
}
