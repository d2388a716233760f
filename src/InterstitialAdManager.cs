/*
 * Decides when to show an AdMob interstitial: Type 0 rolls a random chance each time the object is
 * enabled, and Type 1 counts lobby visits on Start and shows an ad on every second one. Both paths
 * skip ads once REMOVE_ADS is "1", ask AdmobMonetizationManager to load an ad, and then poll with
 * ShowAd until it is loaded.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;

public class InterstitialAdManager : MonoBehaviour
{
    public int RanLength;
    public int RanSmallNumber;

    public int Type; //0 게임오버인스턴셜 1 로비인스턴셜

    WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
    void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
        if (Type == 1)
        {
            Debug.Log("로비인스티셜");
            AddCount();
        }
    }

    public void InitButton()
    {
        AdmobMonetizationManager.Singleton.InitnterstitialAd();
    }

    public void ShowButton()
    {
        AdmobMonetizationManager.Singleton.interstitialAd.ShowAd();
    }

    public void RemoveInterstitial()
    {
        Debug.Log("광고제거구매");
        // Stores the flag that OnEnable and AddCount check before any ad.
        PlayerSave.SetStrValueForElite("REMOVE_ADS", "1");
    }

    public void OnEnable()
    {
        Debug.Log("온디스에블뜨는횟수");
        if (PlayerSave.GetStrValueForElite("REMOVE_ADS", "0") == "1")
        {
            return;
        }

        if (Type == 0)
        {
            // The roll is 0 to RanLength-1 and passes when below RanSmallNumber; with RanLength 10
            // and RanSmallNumber 3 the chance is 3 in 10.
            int Ran = Random.Range(0, RanLength); //줄어들수록 노출확률높음
            if (Ran < RanSmallNumber)
            {
                AdmobMonetizationManager.Singleton.InitnterstitialAd();
                StartCoroutine(ShowAd());
            }
        }
    }


    public void AddCount()
    {
        if(AdmobMonetizationManager.Singleton == null)
        {
            return;
        }

        Debug.Log("광고싱글널");
        if (PlayerSave.GetStrValueForElite("REMOVE_ADS", "0") == "1")
        {
            return;
        }
        Debug.Log("광고제거");

        // The counter lives on the shared manager, so it keeps counting across lobby visits; the
        // counts 2, 4 and 6 each show an ad.
        AdmobMonetizationManager.Singleton.TotalCount++;

        if (AdmobMonetizationManager.Singleton.TotalCount % 2 == 0 && AdmobMonetizationManager.Singleton.TotalCount > 0)
        {
            Debug.Log("광고뜨는시점");
            AdmobMonetizationManager.Singleton.InitnterstitialAd();
            StartCoroutine(ShowAd());
        }

    }

    /// <summary>
    /// Checks once at the end of each frame and gives up after about 200 frames without a loaded
    /// ad.
    /// </summary>
    IEnumerator ShowAd()
    {
        int count = 0;
        while (true)
        {
            yield return waitForEndOfFrame;
            if (AdmobMonetizationManager.Singleton.interstitialAd.interstitial.IsLoaded())
            {
                AdmobMonetizationManager.Singleton.interstitialAd.ShowAd();
                yield break;
            }
            count++;
            if (count > 200)
            {
                yield break;
            }
        }
    }
}
