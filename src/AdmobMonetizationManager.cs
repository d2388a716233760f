using UnityEngine;

/// <summary>
/// Keeps the interstitial ad and the count of lobby visits across scenes.
/// </summary>
public class AdmobMonetizationManager : MonoBehaviour
{
    public static AdmobMonetizationManager Singleton { get; private set; }
    public AdmobInterstitialAdSetting interstitialAd = new AdmobInterstitialAdSetting();
    public int TotalCount;

    void Awake()
    {
        if (Singleton != null)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        Singleton = this;
    }

    /// <summary>
    /// Drops the old interstitial and loads a new one.
    /// </summary>
    public void InitnterstitialAd()
    {
        interstitialAd.HideAd();
        interstitialAd.Init();
    }
}
