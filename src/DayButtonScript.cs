using UnityEngine;
using UnityEngine.UI;

public enum DayType { PassedDay, NextDay, CurrentDayCanOpened, CurrentDayWait }

/// <summary>
/// One day of the daily rewards: its number, its reward and its state; only the day that can be
/// opened takes clicks.
/// </summary>
public class DayButtonScript : MonoBehaviour
{
    public Text dayText;
    public Text creditsText;
    public Text coinsText;
    public Image background;

    /// <summary>
    /// One sprite for each DayType, in its order.
    /// </summary>
    public Sprite[] dayTypeSprites;

    public void Initialize(int day, DayType type, int credits, int coins)
    {
        dayText.text = (day + 1).ToString();
        creditsText.text = credits.ToString();
        coinsText.text = coins.ToString();
        background.sprite = dayTypeSprites[(int)type];
        GetComponent<MyButton>().interactable = type == DayType.CurrentDayCanOpened;
    }

    public void PlayAnimation()
    {
        GetComponent<Animator>().Play("OpenDay");
    }
}
