using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// One ad unit: the kinds of ad override Init, ShowAd and HideAd; the ad's events are logged.
/// </summary>
[System.Serializable]
public class BaseAdmobAdSetting
{
    public string UnitId;

    public virtual void Init()
    {
    }

    public virtual void ShowAd()
    {
    }

    public virtual void HideAd()
    {
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("Ad failed to load: " + args.Message);
    }

    public void HandleOnAdOpened(object sender, System.EventArgs args)
    {
        Debug.Log("Ad opened: " + UnitId);
    }

    public void HandleOnAdClosed(object sender, System.EventArgs args)
    {
        Debug.Log("Ad closed: " + UnitId);
    }
}
