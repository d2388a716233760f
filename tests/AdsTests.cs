/*
 * Checks the game's rewarded-video buttons and interstitial ads. Each test builds its components
 * with Make, advances frames with Engine.Step or Engine.Run, and counts ad shows from "Ad opened"
 * lines in the log. The rewarded cases check which button types grant or double a reward. The
 * interstitial case checks the lobby's every-second-visit rule, the game-over chance and what
 * removing ads turns off.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdsTests : SceneTest
{
    /// <summary>
    /// Builds a rewarded button of the given type with unit id "rewarded" and the given currency
    /// id, then runs one frame so tests click a button that has been through a frame.
    /// </summary>
    static Button RewardedButton(UIWatchAdmobRewardedVideoAdsButton.WatchAdsButtonType type, string currencyId)
    {
        Button button = Make<UIWatchAdmobRewardedVideoAdsButton>(b =>
        {
            b.buttonType = type;
            b.setting = new AdmobRewardedVideoAdSetting { UnitId = "rewarded", currencyId = currencyId };
        }).GetComponent<Button>();
        Engine.Step();
        return button;
    }

    /// <summary>
    /// Counts every "Ad opened" in the whole log so far, so the number only grows within a test.
    /// </summary>
    int Shows => Regex.Matches(Log, "Ad opened").Count;

    [Fact]
    public void ARewardedAdOnTheResultsDoublesTheRewardOnceAndHidesItsButton()
    {
        EndMatchUI results = Make<EndMatchUI>(e =>
        {
            FillSettings(e);
            e.ResultBoard = Make<UINetworkGameScores>();
        });
        // With 200 coins, one doubling click should give 400.
        results.RewardCoinValue = 200;
        results.RewardButton.SetActive(true);
        Button doubleButton = RewardedButton(UIWatchAdmobRewardedVideoAdsButton.WatchAdsButtonType.RewardCurrency, "DOUBLE");

        results.StartCheck();
        doubleButton.onClick.Invoke();
        Engine.Run(0.05f);
        Assert.Equal(400, results.RewardCoinValue);
        Assert.Equal("+400 코인", results.RewardCoinValeText.text);
        Assert.False(results.RewardButton.activeSelf);

        // A second click still opens an ad (Shows reaches 2), but the reward stays 400, so
        // doubling happens once.
        results.StartCheck();
        doubleButton.onClick.Invoke();
        Engine.Step();
        Assert.Equal(400, results.RewardCoinValue);
        Assert.Equal(2, Shows);
    }

    [Fact]
    public void ACustomRewardedButtonRaisesItsEventAndAProductOneGrantsNothing()
    {
        Button custom = RewardedButton(UIWatchAdmobRewardedVideoAdsButton.WatchAdsButtonType.Custom, "RESPAWN");
        string raised = null;
        // A Custom button reports its reward through the setting's onRewarded event and grants no
        // currency.
        custom.GetComponent<UIWatchAdmobRewardedVideoAdsButton>().setting.onRewarded.AddListener(reward => raised = reward);
        custom.onClick.Invoke();
        Assert.NotNull(raised);
        Assert.Equal(0, MonetizationManager.Save.GetCurrency("RESPAWN"));

        RewardedButton(UIWatchAdmobRewardedVideoAdsButton.WatchAdsButtonType.RewardProduct, "RESPAWN").onClick.Invoke();
        Assert.Equal(0, MonetizationManager.Save.GetCurrency("RESPAWN"));
        Assert.Equal(2, Shows);
    }

    [Fact]
    public void TheLobbyShowsAnInterstitialEverySecondVisitAndGameOverByChanceUntilAdsAreRemoved()
    {
        Make<admobinit>();
        Make<AdmobMonetizationManager>();
        Engine.Step();
        Assert.Contains("MobileAds initialized", Log);
        for (int visit = 1; visit <= 4; visit++)
        {
            InterstitialAdManager lobby = Make<InterstitialAdManager>(m => m.Type = 1);
            Engine.Run(0.1f);
            // Integer division gives 0, 1, 1, 2 for visits 1 to 4, so an ad shows on visits 2 and
            // 4.
            Assert.Equal(visit / 2, Shows);
            Object.Destroy(lobby.gameObject);
        }

        // With RanLength and RanSmallNumber both 1, the test expects the game-over chance to show
        // an ad, making three.
        InterstitialAdManager gameOver = Make<InterstitialAdManager>(m => { m.RanLength = 1; m.RanSmallNumber = 1; });
        Engine.Run(0.1f);
        Assert.Equal(3, Shows);

        AdmobMonetizationManager.Singleton.interstitialAd.HideAd();
        gameOver.ShowButton();
        Assert.Equal(3, Shows);

        // After ads are removed, re-enabling the object and two more lobby visits add no show,
        // though one of those visits would otherwise be a second visit.
        gameOver.RemoveInterstitial();
        gameOver.gameObject.SetActive(false);
        gameOver.gameObject.SetActive(true);
        for (int visit = 0; visit < 2; visit++)
            Make<InterstitialAdManager>(m => m.Type = 1);
        Engine.Run(0.1f);
        Assert.Equal(3, Shows);
    }
}
