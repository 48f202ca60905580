// Stand-in for the ad service: a rewarded video is always there, plays a few seconds of game time and
// ends watched; banners are only logged. Shows no ads and earns nothing.
using UnityEngine;
using UnityEngine.Events;

public class Advertisements
{
    public static Advertisements Instance = new Advertisements();

    public bool IsRewardVideoAvailable() => true;

    public void ShowRewardedVideo(UnityAction<bool> completeMethod)
    {
        Debug.Log("rewarded video playing");
        Time.Schedule(3f, 0, () => completeMethod(true), null);
    }

    public void HideBanner() => Debug.Log("banner hidden");
}
