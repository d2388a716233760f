/*
 * Fills a board of 50 ranking cells from database snapshots. On enable it sets the shared canvas
 * to camera mode, sends the day's top score and shows a loading panel for two seconds. It also
 * builds the cells once and asks for the top 50 scores after a two-second delay. Update copies the
 * snapshots into the cells once per fill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Firebase.Database;
using UnityEngine.UI;
public class RankingBoard : MonoBehaviour {
    public GameObject Cell;
    bool IsCall = false;
    bool IsSort = false;
    public List<DataSnapshot> UserDataList = new List<DataSnapshot>();
    public Text TodayRankingUserCountText;
    public int SaveTodayRankingUserCount;
    public Text UserCountTagText;
    public SendScoreToServer SendServerScirpt;
    List<string> NickNameList = new List<string>();
    List<string> ScoreList = new List<string>();
    public UIMainMenu UIMainMenuScript;
    int count;
    private void OnDisable()
    {
        if (UIMainMenuScript.TempCanvas != null)
        {
            UIMainMenuScript.TempCanvas.renderMode = RenderMode.ScreenSpaceOverlay;
        }
    }

    private void OnEnable() {
        if (UIMainMenuScript.TempCanvas != null)
        {
            UIMainMenuScript.TempCanvas.renderMode = RenderMode.ScreenSpaceCamera;
        }
        SendServerScirpt.OnceSendData();
        if (UINetworkLoading.Singleton.RankingBoardObject != null) {
            UINetworkLoading.Singleton.RankingBoardObject.SetActive(true);
        }
        StartCoroutine(WaitAndCloseLoading());
        UserDataList.Clear();
        this.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
        count = 0;
        // Cleared so that Update fills the cells again for the next batch of snapshots.
        IsGetDB = false;
        // Cells are created only when the board has no children, so reopening the board reuses
        // them.
        if (this.transform.childCount == 0) {
            for (int i = 0; i < 50; i++) {
                GameObject CloneObj = Cell;
                // The rank is set on the Cell template before each Instantiate, so the copies
                // carry ranks 1 to 50 in order.
                CloneObj.GetComponent<RankingCell>().RankingData = (i + 1).ToString();
                Instantiate(CloneObj, this.transform);
            }
        }
        StartCoroutine(DelayGetData());
        // The participant count is requested only while no count is stored; any value above 0
        // skips the request.
        if (SaveTodayRankingUserCount == 0) {
            GooglePlayManager.Singleton.GetAllRankingUserCount();
        }
    }


    IEnumerator DelayGetData(){
        yield return new WaitForSeconds(2);
        Debug.Log("값받기시작");
        GooglePlayManager.Singleton.GetTop50Score();
    }

    IEnumerator WaitAndCloseLoading() {
        yield return new WaitForSeconds(2);
        UINetworkLoading.Singleton.RankingBoardObject.SetActive(false);
    }

    public bool IsGetDB;
    public int GetDataSize;
    public Text TotalRankingUserText;
	// Update is called once per frame
	void Update () {
        // Runs every frame, before the early returns, so the count label updates as soon as a
        // positive count arrives.
        if (SaveTodayRankingUserCount > 0) {
            TotalRankingUserText.text = SaveTodayRankingUserCount.ToString()+"명";
            UserCountTagText.text = "오늘 랭킹 참가자 수";
        }
        
        if (UserDataList.Count == 0) {
            return;
        }
        if (IsGetDB == true) {
            return;
        }
        // Set before filling, so later frames return early until OnEnable clears it.
        IsGetDB = true;
        for (int i = 0; i < UserDataList.Count; i++)
        {
            // Stops when the list is longer than the number of cells; for example, 60 snapshots
            // fill only the 50 cells.
            if (i == this.transform.childCount)
                break;

            // Snapshots are read from the end of the list, so the last one goes into the first
            // cell. Each field is read only when the snapshot has more children than that field's
            // position; a snapshot with two children sets only nickname and score.
            if (UserDataList[UserDataList.Count - 1 - i].ChildrenCount > 0) {
                if (UserDataList[UserDataList.Count - 1 - i].Child("nickname").Value != null)
                    this.transform.GetChild(i).GetComponent<RankingCell>().NickNameData = UserDataList[UserDataList.Count - 1 - i].Child("nickname").Value.ToString();
            }
            if (UserDataList[UserDataList.Count - 1 - i].ChildrenCount > 1)
            {
                if (UserDataList[UserDataList.Count - 1 - i].Child("score").Value != null)
                    this.transform.GetChild(i).GetComponent<RankingCell>().ScoreData = UserDataList[UserDataList.Count - 1 - i].Child("score").Value.ToString();
            }
            if (UserDataList[UserDataList.Count - 1 - i].ChildrenCount > 2)
            {
                if (UserDataList[UserDataList.Count - 1 - i].Child("bodyindex").Value != null)
                    this.transform.GetChild(i).GetComponent<RankingCell>().BodyIndex = int.Parse(UserDataList[UserDataList.Count - 1 - i].Child("bodyindex").Value.ToString());
            }
            if (UserDataList[UserDataList.Count - 1 - i].ChildrenCount > 3)
            {
                if (UserDataList[UserDataList.Count - 1 - i].Child("colorindex").Value != null)
                    this.transform.GetChild(i).GetComponent<RankingCell>().CharColorIndex = int.Parse(UserDataList[UserDataList.Count - 1 - i].Child("colorindex").Value.ToString());
            }
            if (UserDataList[UserDataList.Count - 1 - i].ChildrenCount > 4)
            {
                if (UserDataList[UserDataList.Count - 1 - i].Child("hellmetindex").Value != null)
                    this.transform.GetChild(i).GetComponent<RankingCell>().CharHellmetIndex = int.Parse(UserDataList[UserDataList.Count - 1 - i].Child("hellmetindex").Value.ToString());
            }
            if (UserDataList[UserDataList.Count - 1 - i].ChildrenCount > 5)
            {
                if (UserDataList[UserDataList.Count - 1 - i].Child("wincomment").Value != null)
                    this.transform.GetChild(i).GetComponent<RankingCell>().WinCommentData = UserDataList[UserDataList.Count - 1 - i].Child("wincomment").Value.ToString();
            }
            // Cells that are not reached keep their previous data. RefreshData hides a cell only
            // when its ScoreData is null.
            this.transform.GetChild(i).GetComponent<RankingCell>().RefreshData();

        }
        // Emptied after use. While IsGetDB stays true, new snapshots are not applied until
        // OnEnable resets it.
        UserDataList.Clear();
        if (UINetworkLoading.Singleton.RankingBoardObject != null) {
            UINetworkLoading.Singleton.RankingBoardObject.SetActive(false);
        }
    }
}
