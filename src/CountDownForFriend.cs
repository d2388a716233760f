/*
 * Counts down once a second on enable and then starts the match. At the start it resets the local
 * character's booster and score values, plays the start effect and sound, swaps the WaitGameUI
 * object sets and starts the WaitGameUI timer.
 */
using UnityEngine;
using UnityEngine.UI;
public class CountDownForFriend : MonoBehaviour {
    public Text CountdownText;



    int savecount = 3;
    int count = 3;

    public WaitGameUI tempui;

    public bool NowPlaying;
    void Start()
    {
        tempui = FindObjectOfType<WaitGameUI>();
    }

    private void OnEnable()
    {
        Debug.Log("카운트다운시작");
        // With count at 3, the ticks show 3, 2, 1, 0 and -1. The start runs on the fifth tick,
        // about four seconds after enabling.
        InvokeRepeating("CountText", 0f, 1);
        
    }

    public void CountText()
    {
        CountdownText.text = count.ToString();
        if (count < 0) {
            CancelInvoke("CountText");
            Debug.Log(System.DateTime.Now + "카운트다운");
            CharacterEntity tempCharacterEntity = BaseNetworkGameCharacter.Local as CharacterEntity;
            tempCharacterEntity.ChangeBoosterNum = 0;
            tempCharacterEntity.KeepScoreCoef = 0;
            // Restored so the next enable counts from 3 again.
            count = savecount;
            tempCharacterEntity.TelePortEffect.Play();
            tempCharacterEntity.OpenMessageBox("시작!",1.2f);
            AudioController.Play("NewPlay");
            tempui.IsNowPlaying = true;
            for (int i = 0; i < tempui.OffForGameStartSet.Length; i++)
            {
                tempui.OffForGameStartSet[i].SetActive(false);
            }
            for (int i = 0; i < tempui.OnForGameStartSet.Length; i++)
            {
                tempui.OnForGameStartSet[i].SetActive(true);
            }
            tempui.BackImage.enabled = false;
            tempui.StartTimer();
        }
        else { count--; }
    }

}
