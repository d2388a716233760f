using UnityEngine;

/// <summary>
/// Class for managing ads view
/// </summary>
public class AdsRandomView : MonoBehaviour
{
    public GameObject adsbtn;
    /// <summary>
    /// randomly shows the ads button
    /// </summary>
    void Start()
    {
        // Range(0, 3) yields 0, 1 or 2, so the ads button shows on about one load in three.
        int num = Random.Range(0, 3);
        if (num == 0)
        {
            adsbtn.SetActive(true);
        }
        else
        {
            adsbtn.SetActive(false);
        }
    }
}
