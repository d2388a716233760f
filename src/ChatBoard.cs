using Firebase.Database;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;

/// <summary>
/// class for board that contains world chat and connected users count
/// </summary>
public class ChatBoard : MonoBehaviour
{
    public GameObject Cell; //object cell
    private bool IsCall;
    private bool IsSort;
    public List<DataSnapshot> ChatDataList = new List<DataSnapshot>(); // chat data
    public DataSnapshot SaveChatDataList; // saved chat data
    public InputField MsgField; //message input field
    public Scrollbar chatscrollbar; //scrollbar for chat
    public ScrollRect myScrollRect; //myscrollrect from scroll view
    public Text NowPhotonUserCountText; //nownphphonuserscount text field
    public Text TagText; //text for tag
    public string SaveChatMsg = string.Empty; //saved chat message
    private int count; //chat messages count
    public string AllChatMsg; //saved chat messages
    public Text AllChatMsgText; //saved chat messages text view


    /// <summary>
    /// send Chatmsg with timestamp and remove text
    /// </summary>
    public void SendChatMsg()
    {
        
        System.DateTime ClickDateTime = NowDateDisplay.SingletonTimer;

        // Timestamp laid out as year:MM:dd - HH:mm:ss, e.g. 2020:03:07 - 09:05:01.
        string CollectDateTime = ClickDateTime.Year.ToString() + ":" + ClickDateTime.Month.ToString("00") + ":" + ClickDateTime.Day.ToString("00") + " - " + ClickDateTime.Hour.ToString("00") + ":" + ClickDateTime.Minute.ToString("00") + ":" + ClickDateTime.Second.ToString("00");

        

        GooglePlayManager.Singleton.setChatMsgData(CollectDateTime, PlayerSave.GetPlayerName(), MsgField.text);

        // Field is cleared right after the send call, so the message cannot be sent twice by
        // mistake.
        this.MsgField.text = string.Empty;

        // Re-reads all chat after a short wait so the new message can appear in the list.
        StartCoroutine(refreshChatMsg());
    }

    /// <summary>
    /// wait half a second and get alll chat data
    /// </summary>
    /// <returns></returns>
    IEnumerator refreshChatMsg()
    {
        

        yield return new WaitForSeconds(0.5f);
        GooglePlayManager.Singleton.GetAllChatData();

    }

    /// <summary>
    /// sets players count and text. closes loading
    /// </summary>
    void OnEnable()
    {
        // Shows the Photon player count each time the board opens.
        NowPhotonUserCountText.text = PhotonNetwork.countOfPlayers + "명";

        TagText.text = "현재 접속자 수";

        // The loading overlay is hidden after a fixed 5 seconds whether or not chat data has
        // arrived.
        StartCoroutine(WaitAndCloseLoading());

        Debug.Log(ChatDataList.Count + "카운터몇칭");

        GooglePlayManager.Singleton.GetAllChatData();

    }

    public void ChangeCell(DataSnapshot TempDataSet)
    {

     
    }
    /// <summary>
    /// closes loading after a delay
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitAndCloseLoading()
    {
        yield return new WaitForSeconds(5f);
        UINetworkLoading.Singleton.RankingBoardObject.SetActive(false);

    }

    /// <summary>
    /// set chat messages
    /// </summary>
    void Update()
    {
        // SaveChatMsg is filled elsewhere; the text is copied on the main thread and then cleared
        // so it applies once.
        if (SaveChatMsg.Length > 0)
        {

            AllChatMsgText.text = string.Empty;
            AllChatMsgText.text = SaveChatMsg;

            SaveChatMsg = string.Empty;

            return;
        }


    }
}
