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
        
    }

    void OnClick()
    {
        
    }
}
