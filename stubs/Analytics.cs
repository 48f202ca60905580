// Stand-in for the analytics SDK: writes each event to the log, sends nothing.
using UnityEngine;

public class Analytics
{
    public void NewDesignEvent(string eventName) => Debug.Log("analytics " + eventName);
}
