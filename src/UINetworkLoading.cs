using UnityEngine;

/// <summary>
/// The lobby's loading and no-internet overlays.
/// </summary>
public class UINetworkLoading : MonoBehaviour
{
    public static UINetworkLoading Singleton { get; private set; }
    public GameObject RankingBoardObject;
    public GameObject DontInternetObject;
    public GameObject GachaIngLoading;

    void Awake()
    {
        Singleton = this;
    }
}
