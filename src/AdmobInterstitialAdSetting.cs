/*
 * Wraps one Google Mobile Ads interstitial for the base setting's UnitId. Init creates the ad,
 * subscribes four handlers and starts loading it. ShowAd displays the ad only after loading has
 * finished. HideAd unsubscribes the handlers, destroys the ad and clears the field, so Init must
 * run again before the next show.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

[System.Serializable]
public class AdmobInterstitialAdSetting : BaseAdmobAdSetting
{
    public InterstitialAd interstitial;
    public bool IsLoad=false;

    public override void Init()
    {
        // Initialize an InterstitialAd.
        Debug.Log("팝업광고초기화");
        interstitial= new InterstitialAd(this.UnitId);

        interstitial.OnAdLoaded += HandleOnAdLoaded;
        interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        interstitial.OnAdOpening += HandleOnAdOpened;
        interstitial.OnAdClosed += HandleOnAdClosed;

        AdRequest request = new AdRequest.Builder().Build();
        // Loading is asynchronous, so IsLoaded stays false until it completes.
        interstitial.LoadAd(request);
    }

    public void HandleOnAdLoaded(object sender, System.EventArgs args)
    {
        Debug.Log("콜백임");
    }

    public override void ShowAd()
    {
        Debug.Log("로드완료되고 콜백");
        if(interstitial == null)
        {
            Debug.Log("광고널");
            return;
        }
        // Calling ShowAd before the load finishes only logs; it does not start a new load.
        if (interstitial.IsLoaded())
        {
                interstitial.Show();
        }
        else
        {
            Debug.Log("광고안불러와짐");
        }
        
    }

    public override void HideAd()
    {
        if (interstitial != null)
        {
            interstitial.OnAdLoaded -= HandleOnAdLoaded;
            interstitial.OnAdFailedToLoad -= HandleOnAdFailedToLoad;
            interstitial.OnAdOpening -= HandleOnAdOpened;
            interstitial.OnAdClosed -= HandleOnAdClosed;
            Debug.Log("팝업광고삭제");
            interstitial.Destroy();
            // With the field null, ShowAd returns early and repeated HideAd calls do nothing.
            interstitial = null;
        }
    }
}
