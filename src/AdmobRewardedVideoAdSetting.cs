using GoogleMobileAds.Api;

/// <summary>
/// The rewarded video of one button: the currency and amount it rewards, and the event raised with
/// the reward.
/// </summary>
[System.Serializable]
public class AdmobRewardedVideoAdSetting : BaseAdmobAdSetting
{
    public string currencyId;
    public int currencyAmount = 1;
    public AdmobRewardedVideoEvent onRewarded = new AdmobRewardedVideoEvent();
    public RewardedAd rewardedAd;

    public override void Init()
    {
        rewardedAd = new RewardedAd(UnitId);
        rewardedAd.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        rewardedAd.OnAdOpening += HandleOnAdOpened;
        rewardedAd.OnAdClosed += HandleOnAdClosed;
        rewardedAd.LoadAd(new AdRequest.Builder().Build());
    }

    public override void ShowAd()
    {
        if (rewardedAd != null && rewardedAd.IsLoaded())
        {
            rewardedAd.Show();
        }
    }
}
