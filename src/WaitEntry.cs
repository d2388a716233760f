/*
 * One row of the waiting-room list. Ready writes the player name and switches the status text and
 * background color between the ready and waiting states.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaitEntry : MonoBehaviour
{
    public Image Bg;
    public Text NameText;
    public Text IsReady;
    public Color IsReadyColor;
    public Color NormalColor;


    // Use this for initialization
    void Start()
    {

    }

    public void Ready(string name, bool ready)
    {
        NameText.text = name;
        if (ready)
        {
            IsReady.text = "준비 완료";
            Bg.color = IsReadyColor;
        }
        else
        {
            IsReady.text = "대기 중";
            Bg.color = NormalColor;
        }

    }
}
