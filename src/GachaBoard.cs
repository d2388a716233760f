using UnityEngine;
using UnityEngine.UI;

/*
Class that contains all functions related to getting item randomly with the currecny, mostly from ads 
*/
public class GachaBoard : MonoBehaviour
{
    public int WearGachaCost; // how much money does it cost
    public int WearGachaProbability; // percentage of wear probability
    public InGameCurrency currency; // getting in game currnecy
    public int HellmetGachaCost; // cost of hellmet gacha
    public int HellmetProbability; // percentage of hellmet probability
    public Text textCurrencyAmount; // how can text display the currency amount
    public string displayFormat = "{1} {0} {2}"; //text format and playerprefs key
    public Image GetItemIcon; //get item icon image
    public GameObject LoadingBox; // box that stall the time till rewarding for ads, purchasing is completed
    public Transform MoveOutPos; // where it throms the gasha model
    public Transform charmodel; //character model to throw gacha
    public GameObject GachaHelp; 
    public GameObject GachaWearFailBoxForAds; //box for ads if item received is one already possessed
    public GameObject GachaWearSuccesBox; //box for successful gacha
    public Text GacharWearSuccessIndex; //index of the description of wear or hellmet gotten
    public GameObject GachaHellmetFailBoxForAds; //box for ads if item received is one already possessed
    public GameObject GachaHellmetSuccesBox; //box for successful gacha
    public GameObject GachaDuplicateBox; //box for when item erceived is one already possessed
    public GameObject NotEnoughtMoneyBox; // box for when not enough money is owned
    public Transform GachaHellmetObjectTransform; // transform of hell met received from gacha
    public GameObject GachaCantAdsBox; // box for when item received is common item
    private int glbount; // gacha count prtional for unity3d ads
    private int adscountForWear; // ads count for wear
    private int adscountForHellmet; // ads count for hell met
   // Start is called before the first frame update
    void Start()
    {
       
    }

   /// <summary>
   /// opens gacha help 
   /// </summary>
   /// 
    public void OpenGachaHelp() {
        GachaHelp.SetActive(true);

    }

    /// <summary>
    /// resets the itemrelated datas when clicked
    /// </summary>
    void OnEnable()
    {
        charmodel.position = MoveOutPos.position;
        adscountForWear = 0;
        adscountForHellmet = 0;
    }
    /// <summary>
    /// activate loading object and invoke close loading bar after 1 
    /// </summary>
    public void StartGachaLoadingBar()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            UINetworkLoading.Singleton.DontInternetObject.SetActive(true);
            return;
        }

        // if currency is below the wear gacha cost, return
        if (MonetizationManager.Save.GetCurrency(this.currency.id) >= this.WearGachaCost)
        {
            // The cost is taken before the roll; misses and duplicates refund part of it later.
            MonetizationManager.Save.AddCurrency(this.currency.id, -1* this.WearGachaCost);
        }
        else
        {
            Debug.Log("낫코인");
            this.NotEnoughtMoneyBox.SetActive(true);
            return;
        }
        LoadingBox.SetActive(true);
        // After 1 second CloseLoadingBar runs the roll; the delay is only for display.
        Invoke("CloseLoadingBar", 1f);
        
    }

    /// <summary>
    /// Close loading bar and buy the item
    /// </summary>
    
    public void CloseLoadingBar()
    {
        LoadingBox.SetActive(false);
        BuyGachaForCharacter();
    }

    /// <summary>
    /// if probability is met, buys gacha wear that is not owned already
    /// </summary>
    public void BuyGachaForCharacter()
    {
        // Range(0, 100) gives 0 to 99; a value above WearGachaProbability misses, so the hit
        // chance is (probability + 1)%, e.g. 30 gives 31%.
        int BuyPercent = Random.Range(0, 100);

        if (BuyPercent > WearGachaProbability)
        {
            
            Debug.Log("꽝 - 확률 :" + (100-WearGachaProbability) + "%");

            // if 1/3 chance then grant free wear for ads
            if(Random.Range(0, 3) != 0)
            {
                GachaWearFailBoxForAds.SetActive(false);
                GachaCantAdsBox.SetActive(true);

                //refund a fifth of the cost
                MonetizationManager.Save.AddCurrency(this.currency.id, (int)(this.WearGachaCost * 0.2f));
            }
            else
            {
                GachaCantAdsBox.SetActive(false);
                GachaWearFailBoxForAds.SetActive(true);
            }
        }

        else
        {
            // The index can land on a default-unlocked or owned wear, which counts as a duplicate.
            int index = Random.Range(0, GameInstance.Singleton.wears.Length);
            bool Check = false;
            if (PlayerSave.GetStrValueForElite(GameInstance.Singleton.wears[index].name, "0") == "1" || !GameInstance.Singleton.wears[index].isLock)
            {
                Check = true;
            }

            if (Check == true)
            {
                GachaDuplicateBox.SetActive(true);

                //refund half cost
                MonetizationManager.Save.AddCurrency(this.currency.id, (int)(this.WearGachaCost * 0.5f));
            }
            else
            {
                Debug.Log("뽑기성공 - 확률 :" + WearGachaProbability * 0.01f * (1f - (float)GameInstance.AvailableWears.Count / GameInstance.Singleton.wears.Length));
                GameInstance.Singleton.UpdateAvailableItems();
                
                GacharWearSuccessIndex.text = (index + 1).ToString();
                GachaWearFailBoxForAds.SetActive(false);
                GachaWearSuccesBox.SetActive(true);
                //set new wear as unlocked
                PlayerSave.SetStrValueForElite(GameInstance.Singleton.wears[index].name,"1");
            }

        }
    }
   
    /// <summary>
    /// Revives Hellmet loading box and probablity
    /// </summary>
    public void StartGachaLoadingBarForHellmet()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            UINetworkLoading.Singleton.DontInternetObject.SetActive(true);
            return;
        }
        //checks if currency is under cost
        if (MonetizationManager.Save.GetCurrency(this.currency.id) >= this.HellmetGachaCost)
        {
            MonetizationManager.Save.AddCurrency(this.currency.id, -1 * this.HellmetGachaCost);
        }
        else
        {
            Debug.Log("낫코인");
            this.NotEnoughtMoneyBox.SetActive(true);
            //return if not enough currency
            return;
        }
        UINetworkLoading.Singleton.GachaIngLoading.SetActive(true);
        Invoke("CloseLoadingBarForHellmet", 1f);

    }

    //for ads loading
    public void StartGachaLoadingBar_ADS()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            UINetworkLoading.Singleton.DontInternetObject.SetActive(true);
            return;
        }
        // Ad path: no currency check or charge, so misses and duplicates still refund.
        LoadingBox.SetActive(true);
        Invoke("CloseLoadingBar", 1f);

    }

    public void StartGachaLoadingBarForHellmet_ADS()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            UINetworkLoading.Singleton.DontInternetObject.SetActive(true);
            return;
        }
        UINetworkLoading.Singleton.GachaIngLoading.SetActive(true);
        Invoke("CloseLoadingBarForHellmet", 1f);

    }

    /// <summary>
    /// starts an ad-rewarded gacha when one has been granted
    /// </summary>
    void Update()
    {
        // A positive GACHA_HELLMET or GACHA_WEAR counter means an ad reward; it is zeroed first so
        // one frame starts one roll, helmet first.
        if (MonetizationManager.Save.GetCurrency("GACHA_HELLMET") > 0)
        {
            MonetizationManager.Save.SetCurrency("GACHA_HELLMET", 0);
            StartGachaLoadingBarForHellmet_ADS();

        }
        else if(MonetizationManager.Save.GetCurrency("GACHA_WEAR") > 0)
        {
            MonetizationManager.Save.SetCurrency("GACHA_WEAR", 0);
            StartGachaLoadingBar_ADS();
        }
    }

    /// <summary>
    /// close loading bar for hellmet and buys gacha
    /// </summary>
    public void CloseLoadingBarForHellmet()
    {
        UINetworkLoading.Singleton.GachaIngLoading.SetActive(false);
        BuyGachaForHellmet();
    }
    /// <summary>
    /// buys gacha only if probability is met and if item acquired is not owned already
    /// </summary>
    public void BuyGachaForHellmet()
    {
        int BuyPercent = Random.Range(0, 100);

        // Same odds as the wear roll: (HellmetProbability + 1)% to hit.
        if (BuyPercent > HellmetProbability)
        {
            Debug.Log("꽝 - 확률 :" + (100 - HellmetProbability) + "%");
            // free ads if probability is met
            if(Random.Range(0, 3) != 0)
            {
                GachaHellmetFailBoxForAds.SetActive(false);
                GachaCantAdsBox.SetActive(true);

                // refund a fifth of the cost
                MonetizationManager.Save.AddCurrency(this.currency.id, (int)(this.HellmetGachaCost * 0.2f));
            }
            else
            {
                GachaCantAdsBox.SetActive(false);
                GachaHellmetFailBoxForAds.SetActive(true);
            }
        }

        else
        {
            int index = Random.Range(0, GameInstance.Singleton.heads.Length);
            
            bool Check = false;
            
            if (PlayerSave.GetStrValueForElite(GameInstance.Singleton.heads[index].name, "0") == "1" || !GameInstance.Singleton.heads[index].isLock)
            {
                Check = true;
            }

            if (Check == true)
            {
                GachaDuplicateBox.SetActive(true);

                //refund half cost
                MonetizationManager.Save.AddCurrency(this.currency.id, (int)(this.HellmetGachaCost * 0.5f));
            }
            else
            {

                Debug.Log("뽑기성공 - 확률 :" + HellmetProbability * 0.01f * (1f - (float)GameInstance.AvailableHeads.Count / GameInstance.Singleton.heads.Length));
                Debug.Log("뽑기성공번호 : " + index);
                GameInstance.Singleton.UpdateAvailableItems();
                
                // Reuses the wear success text for the helmet number.
                GacharWearSuccessIndex.text = (index + 1).ToString();
                GachaHellmetFailBoxForAds.SetActive(false);
                GachaHellmetSuccesBox.SetActive(true);
                //set new hellmet as unlocked
                PlayerSave.SetStrValueForElite(GameInstance.Singleton.heads[index].name, "1");
            }
        }

        //save items acquired
        PlayerSave.SaveCloudData(false);
    }

    public void DeleteSuccessItem()
    {
       
    }
}
