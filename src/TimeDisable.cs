/*
 * Deactivates its object time seconds after Start by invoking closeobj once.
 */
using UnityEngine;

public class TimeDisable : MonoBehaviour
{
    public float time = 0;
    void Start()
    {
        Invoke("closeobj", time);
    }
    public void closeobj()
    {
        gameObject.SetActive(false);
    }
}
