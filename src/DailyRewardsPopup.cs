/*
 * Shows one button per day for daily rewards and grants coins and credits for the day that is
 * opened. Refresh sets each child button's state by comparing its index with
 * GameStatus.ConsecutiveDays and CurrentDay. It runs on start, whenever DailyRewardManager raises
 * onDaysUpdated, and after a day is opened. The handler is unsubscribed in OnDestroy.
 */
using UnityEngine;

public class DailyRewardsPopup : GenericPopup
{
    public Transform buttonsHolder;

    /// <summary>
    /// Both tables are indexed by a button's child index, so the holder can have at most fifteen
    /// children.
    /// </summary>
    int[] creditRewards = new int[] { 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19 };
    int[] coinRewards = new int[] { 3000, 4000, 5000, 6000, 7000, 8000, 9000, 10000, 11000, 12000, 13000, 14000, 15000, 16000, 17000 };

    public override void Start()
    {
        base.Start();

        DailyRewardManager.onDaysUpdated += Refresh;

        Refresh();
    }

    // update buttons
    void Refresh()
    {
        // Later checks override earlier ones. Example with ConsecutiveDays 3 and CurrentDay 2:
        // indices 0 and 1 are passed, 2 can be opened, and 3 and up are next days. With both at 3,
        // indices 0 to 2 are passed and index 3 waits.
        for (int i = 0; i < buttonsHolder.childCount; i++)
        {
            DayButtonScript button = buttonsHolder.GetChild(i).GetComponent<DayButtonScript>();
            DayType type = DayType.PassedDay;

            // for old days already passed, and not on current one
            if (i <= GameStatus.ConsecutiveDays && i != GameStatus.CurrentDay)
            {
                type = DayType.PassedDay;
            }

            // for days to play
            if (i >= GameStatus.ConsecutiveDays && i != GameStatus.CurrentDay)
            {
                type = DayType.NextDay;
            }

            // for current day
            if (i == GameStatus.CurrentDay && GameStatus.ConsecutiveDays > i)
            {
                type = DayType.CurrentDayCanOpened;
            }

            if (i == GameStatus.CurrentDay && GameStatus.ConsecutiveDays == i)
            {
                type = DayType.CurrentDayWait;
            }

            button.Initialize(i, type, creditRewards[i], coinRewards[i]);
        }
    }

    public override void PerformClickActionsPopup(GameObject button)
    {
        base.PerformClickActionsPopup(button);

        if (button.name == "CloseButton")
        {
            SoundLoader.AddFxSound(SoundNames.ButtonBack);
            ClosePopup(true);
        }

        // open day
        if (button.name.Contains("DayButton_0"))
        {
            Debug.Log(button.transform.GetSiblingIndex());

            // Advancing CurrentDay moves the openable marker to the next index when Refresh runs
            // below.
            GameStatus.CurrentDay++;
            GameStatus.TotalCoins += coinRewards[button.transform.GetSiblingIndex()];
            GameStatus.TotalHardCurrency += creditRewards[button.transform.GetSiblingIndex()];
            button.GetComponent<DayButtonScript>().PlayAnimation();

            GameStatus.SaveGameStatus();

            Refresh();
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        DailyRewardManager.onDaysUpdated -= Refresh;
    }
}
