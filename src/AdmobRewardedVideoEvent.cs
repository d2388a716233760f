/*
 * A serializable string UnityEvent, so listeners can be assigned in the Inspector.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using GoogleMobileAds.Api;


[System.Serializable]
public class AdmobRewardedVideoEvent : UnityEvent<string>
{


}
