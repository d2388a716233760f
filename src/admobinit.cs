/*
 * Initializes the Mobile Ads SDK with a fixed app id when this component starts.
 */
using UnityEngine;
using GoogleMobileAds.Api;
public class admobinit : MonoBehaviour
{ 
    private void Start()
    {
        MobileAds.Initialize("ca-app-pub-XXXXXXXXXXXXXXXX~XXXXXXXXXX");
    }
    
}
