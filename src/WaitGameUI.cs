/*
 * Runs the friend-match waiting room and the in-match clock. While no match is playing, Update
 * fills one WaitEntry row per CharacterEntity. Once at least two are present and all are ready, it
 * shows the start button to the master client or a wait button to the others. Ready, countdown and
 * chat go through the local CharacterEntity. StartTimer ticks the clock once per second, and at
 * zero it clears the local ready flag, rearms the clock and opens the end match UI.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class WaitGameUI : MonoBehaviour
{
    public GameObject PlayerStateBar = null;
    public WaitEntry[] WaitEntryList = null;

    public GameObject ReadyButton = null;

    public Text RoomTitle = null;

    public GameObject StartButtonForRoomMaker = null;
    public GameObject WaitButtonForClient = null;

    public GameObject CountDownUISet = null;
    public GameObject[] OffForGameStartSet = null;
    public bool IsNowPlaying = false;

    public Image BackImage = null;
    public GameObject[] OnForGameStartSet = null;
    public GameObject[] OnForExitSet = null;

    public int TargetMatchTime = 0;
    /// <summary>
    /// Used only as a minute:second clock. It starts at the DateTime default of midnight, and
    /// because hours are never read, match times are meaningful only below 3600 seconds.
    /// </summary>
    public DateTime NowMatchTime;
    public Text TimerText = null;
    public Text DefaultTimeText = null;

    public GameObject EndMatchUI = null;

    public SystemMessageBoxManager ChatText = null;
    public GameObject OnePlayerMsg = null;

    void Start()
    {
        RoomTitle.text = RoomTitle.text + GameNetworkManager.Singleton.roomName;
        BackImage = GetComponent<Image>();
        TargetMatchTime = GameNetworkManager.Singleton.gameRule.DefaultMatchTime;
        // Example: a DefaultMatchTime of 180 sets the clock to 03:00.
        NowMatchTime = NowMatchTime.AddSeconds(TargetMatchTime);
        DefaultTimeText.text = DefaultTimeText.text + NowMatchTime.Minute.ToString("00") + ":" + NowMatchTime.Second.ToString("00");
    }

    public void RefreshUI()
    {
        for (int i = 0; i < OnForGameStartSet.Length; i++)
        {
            OnForGameStartSet[i].SetActive(false);
        }
        for (int i = 0; i < OnForExitSet.Length; i++)
        {
            OnForExitSet[i].SetActive(true);
        }
        // Clearing TimerOn lets the next StartTimer call start the clock again.
        TimerOn = false;
        BackImage.enabled = true;
    }
    public bool TimerOn = false;
    public void StartTimer()
    {
        // Without this guard, a second InvokeRepeating would tick the clock twice per second.
        if (TimerOn)
        {
            return;
        }
        TimerOn = true;
        // The first tick runs at once, so the display drops from 03:00 to 02:59 immediately.
        InvokeRepeating("MinusTimer", 0, 1);
    }
    public void MinusTimer()
    {
        // Zero is checked before decrementing. From 03:00, the 180th tick shows 00:00 and the
        // 181st, 180 seconds after the start, ends the match.
        if (NowMatchTime.Second == 0 && NowMatchTime.Minute == 0)
        {
            CancelInvoke("MinusTimer");

            Debug.Log("매치종료 결과표출력");
            Debug.Log("레디상태 다시 대기중으로 바꿈");
            CharacterEntity TempEntity = BaseNetworkGameCharacter.Local as CharacterEntity;
            // Clearing the ready flag means every player must ready again before the next match.
            TempEntity.isReadyForFriend = false;
            TempEntity.ReadyForFriend();
            IsNowPlaying = false;
            // Adding to 00:00 rearms the clock to the full match time for the next round.
            NowMatchTime = NowMatchTime.AddSeconds(TargetMatchTime);
            EndMatchUI.SetActive(true);
        }
        else
        {
            NowMatchTime = NowMatchTime.AddSeconds(-1);

            TimerText.text = NowMatchTime.Minute.ToString("00") + ":" + NowMatchTime.Second.ToString("00");
        }
    }
    public void CloseOnePlayMsg()
    {
        OnePlayerMsg.SetActive(false);
    }
    public void SendReady()
    {
        CharacterEntity[] ENTYS = FindObjectsOfType<CharacterEntity>();
        // A match needs at least two CharacterEntity objects. Otherwise a notice shows for 2
        // seconds and nothing is sent.
        if (ENTYS.Length < 2)
        {
            OnePlayerMsg.SetActive(true);
            Invoke("CloseOnePlayMsg", 2);
            return;
        }
        ReadyButton.SetActive(false);
        CharacterEntity TempEntity = BaseNetworkGameCharacter.Local as CharacterEntity;
        TempEntity.isReadyForFriend = true;
        TempEntity.ReadyForFriend();
    }

    public void SendCountDown()
    {
        CharacterEntity TempEntity = BaseNetworkGameCharacter.Local as CharacterEntity;
        // Only the master client may start the countdown; on other clients this does nothing.
        if (PhotonNetwork.isMasterClient)
        {
            TempEntity.StartForRoomMaker();
        }
    }

    /// <summary>
    /// The receiving end of StartForRoomMaker: shows the countdown, which starts the match.
    /// </summary>
    public void GetCountDown()
    {
        CountDownUISet.SetActive(true);
    }

    public InputField ChatInput = null;

    public void SendChatMsg()
    {
        CharacterEntity TempEntity = BaseNetworkGameCharacter.Local as CharacterEntity;

        if (TempEntity == null)
        {
            return;
        }

        TempEntity.SendChatForFriend(ChatInput.text);
        ChatInput.text = string.Empty;
    }

    public void GetChatMsg(string name, string msg)
    {
        string resultMsg = name + " : " + msg + "\n";
        // Messages 1 to 14 append. The 15th clears the box, leaves only itself and resets Count to
        // 0, so later cycles hold up to 15 lines before the next clear.
        ChatText.Count++;
        if (ChatText.Count > 14)
        {
            ChatText.GetComponent<Text>().text = string.Empty;
            ChatText.GetComponent<Text>().text = ChatText.GetComponent<Text>().text + resultMsg;
            ChatText.Count = 0;
        }
        else
        {
           ChatText.GetComponent<Text>().text = ChatText.GetComponent<Text>().text + resultMsg;
        }
    }

    void Update()
    {
        
        if (IsNowPlaying)
        {
            return;
        }

        // Once either button is showing, the rows stop refreshing, so readiness changes after that
        // point are not redrawn.
        CharacterEntity[] ENTYS = FindObjectsOfType<CharacterEntity>();

        if (StartButtonForRoomMaker.activeSelf || WaitButtonForClient.activeSelf)
        {
            return;
        }

        int tempMaxReady = 0;

        for (int i = 0; i < ENTYS.Length; i++)
        {
            // WaitEntryList needs at least as many rows as there are characters, because each row
            // is indexed by the character's position in the search result.
            WaitEntryList[i].Ready(ENTYS[i].playerName, ENTYS[i].isReadyForFriend);
            if (ENTYS[i].isReadyForFriend)
            {
                tempMaxReady++;
            }
        }
        // The check needs everyone ready and more than one player, so a lone ready player never
        // gets a start button.
        if (tempMaxReady == ENTYS.Length && ENTYS.Length > 1)
        {
            if (PhotonNetwork.isMasterClient)
            {
                StartButtonForRoomMaker.SetActive(true);
            }
            else
            {
                WaitButtonForClient.SetActive(true);
            }
        }
    }
}
