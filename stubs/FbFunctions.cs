// Stand-in for the Facebook SDK's event logging: writes the event to the log, sends nothing.
using UnityEngine;

public class FbFunctions
{
    public void LogRewardFuelEvent() => Debug.Log("facebook RewardFuel");
}
