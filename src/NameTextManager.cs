/*
 * Makes its object chase NamePar each frame and deactivates the object once NamePar is null.
 */
using UnityEngine;

public class NameTextManager : MonoBehaviour
{
    public Camera MainCam = null;
    public Transform NamePar = null;
    void Awake()
    {
        MainCam = GameObject.Find("Main Camera").GetComponent<Camera>();
    }

    void Update()
	{
        if(NamePar != null)
        {
            // At 60 fps, t = 1/60 × 30 = 0.5, so each frame closes half the remaining gap. Below
            // 30 fps, t passes 1 and Lerp clamps it, so the object snaps.
            transform.position = Vector3.Lerp(transform.position, NamePar.position, Time.deltaTime * 30);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
