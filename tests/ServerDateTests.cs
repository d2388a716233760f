/*
 * Checks that fetching the time from a local time server resets the saved daily best score and
 * rank when the stored day is not today, and keeps them when it is. FetchServerDate builds the
 * display against a newly started server and pumps the engine until AppStartServerTime is set, so
 * every assertion reads PlayerSave only after the fetch.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServerDateTests : SceneTest
{
    static NowDateDisplay FetchServerDate()
    {
        NowDateDisplay display = Make<NowDateDisplay>(d =>
        {
            d.gameObject.AddComponent<Text>();
            d.IsPlus = true;
            d.TimeServerUrl = TimeServer.Start();
        });
        Assert.True(Engine.RunUntil(() => display.AppStartServerTime != null));
        return display;
    }

    /// <summary>
    /// Encodes today as year times 1000 plus day of year, so day 33 of year Y gives Y*1000+33.
    /// </summary>
    static int Today => DateTime.Now.Year * 1000 + DateTime.Now.DayOfYear;

    /// <summary>
    /// Time left until midnight as HH:MM:SS, so 22:15:30 gives "01:44:29" (23-22, 59-15, 59-30).
    /// </summary>
    static string Countdown(DateTime time) => (23 - time.Hour).ToString("00") + ":" + (59 - time.Minute).ToString("00") + ":" + (59 - time.Second).ToString("00");

    [Fact]
    public void ANewServerDayClearsTheDailyBestAndRankAndTheDisplaysCountDownToMidnight()
    {
        // Only the day of the month is saved, which never matches the Today encoding, so the fetch
        // must treat it as a new day.
        PlayerSave.SetKeyNowDay(DateTime.Now.Day);
        PlayerSave.SetKeyDayTopScore(50);
        PlayerSave.SetKeyDayTopRank(3);
        NowDateDisplay display = FetchServerDate();
        Assert.Equal(Today, PlayerSave.GetKeyNowDay());
        Assert.Equal(0, PlayerSave.GetIntValueForElite("DayTopScore", 0));
        Assert.Equal(0, PlayerSave.GetIntValueForElite("DayTopRank", 0));
        Assert.True((DateTime.Now - NowDateDisplay.SingletonTimer).Duration() < TimeSpan.FromSeconds(5));

        Text month = Make<NowMonthDisplay>(d => d.gameObject.AddComponent<Text>()).NowDateText;
        // The countdown label is expected to match the timer read before the step, while the month
        // label must match the timer read after it.
        DateTime before = NowDateDisplay.SingletonTimer;
        Engine.Step();
        DateTime after = NowDateDisplay.SingletonTimer;
        Assert.Equal(Countdown(before), display.NowDateText.text);
        // The month label puts two spaces between the Korean date and the countdown.
        Assert.Equal(after.Year + "년 " + after.Month + "월 " + after.Day + "일  " + Countdown(after), month.text);
    }

    [Fact]
    public void TheSameServerDayKeepsTheDailyBest()
    {
        PlayerSave.SetKeyNowDay(Today);
        PlayerSave.SetKeyDayTopScore(50);
        FetchServerDate();
        Assert.Equal(50, PlayerSave.GetIntValueForElite("DayTopScore", 0));
    }
}
