using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// Unity adds a Button alongside this component and blocks removing it while this is attached.
/// </summary>
[RequireComponent(typeof(Button))]
public class UIWatchAdmobRewardedVideoAdsButton : MonoBehaviour
{
    public enum WatchAdsButtonType
    {
        RewardCurrency,
        RewardProduct,
        Custom,
    }
    
    public WatchAdsButtonType buttonType;
    public AdmobRewardedVideoAdSetting setting = null;

    private Button button;

    void Awake()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(OnClick);
        LoadAd();
    }

    /// <summary>
    /// Loads the setting's next rewarded ad ahead of a click; its reward adds the setting's
    /// currency or raises the setting's event, and its closing loads the next one. No product type
    /// exists here, so RewardProduct grants nothing.
    /// </summary>
    void LoadAd()
    {
        setting.Init();
        setting.rewardedAd.OnUserEarnedReward += (sender, reward) =>
        {
            if (buttonType == WatchAdsButtonType.RewardCurrency)
            {
                MonetizationManager.Save.AddCurrency(setting.currencyId, setting.currencyAmount);
            }
            else if (buttonType == WatchAdsButtonType.Custom)
            {
                setting.onRewarded.Invoke(reward.Type);
            }
        };
        setting.rewardedAd.OnAdClosed += (sender, args) => LoadAd();
    }

    /// <summary>
    /// Shows the loaded rewarded ad.
    /// </summary>
    void OnClick()
    {
        setting.ShowAd();
    }
}
