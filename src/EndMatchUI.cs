/*
 * Fills the end-of-match results screen from the local CharacterEntity's per-match counters and
 * computes a coin reward from them. It then compares the shown score with the saved day and
 * all-time records. A rewarded ad can double the coins once per enable: StartCheck arms a
 * per-frame poll of the DOUBLE currency, and AdsViewCount then blocks any further doubling.
 * ExitGame pays the coins into GOLD, destroys the screen and leaves the room.
 */
using Prototype.NetworkLobby;
using UnityEngine;
using UnityEngine.UI; 
using DG.Tweening;
using UnityEngine.SceneManagement;

public class EndMatchUI : MonoBehaviour
{
    public Text ResultScore;
    public Text NowScore;

    /// <summary>
    /// Counts doublings granted since the last enable; any value above 0 hides RewardButton and
    /// stops the polling.
    /// </summary>
    public int AdsViewCount = 0;
    public int RewardCoinValue = 0;

    public Text RewardCoinValeText;
    public GameObject RewardButton;

    public UINetworkGameScores ResultBoard;

    public Text GetItemFormatch;
    public Text KillCountForMatch;
    public Text LiveTimeForMatch;
    public Text BoosterCountForMatch;
    public Text FirstRankTimeForMatch;
    public Text TopWallMinusForMatch;
    public Text SecondRankTimeForMatch;

    public GameObject NewScoreSet;
    public Text NewScoreMessage;
    public Text LastScore;
    public Text NewScore;
    public Image NewScoreBoxBg;
    public Color ColorForAllTimeBg;


    /// <summary>
    /// Coins per second or per kill, used by the reward formula in Awake.
    /// </summary>
    public int FirstLiveTimePer = 0;
    public int SecondLiveTimerPer = 0;
    public int ElseLiveTimerPer = 0;
    public int KillPer = 0;


    public GameObject NotRewardMsg;
    public virtual void Awake()
    {
        AudioController.SetCategoryVolume("Music", 0.6f);
        // Without a local CharacterEntity, Awake returns early, so the texts stay as authored,
        // RewardCoinValue stays 0 and RefreshNewScore is not run.
        CharacterEntity MainPlayer = BaseNetworkGameCharacter.Local as CharacterEntity;
        if (MainPlayer == null)
        {
            return;
        }

        int tempKillCount = MainPlayer.KillCountForMatch;
        // The casts drop any fraction, so 12.9 seconds counts as 12 both on screen and in the
        // reward.
        int tempFirstRankCount = (int)MainPlayer.FirstRankTimeForMatch;
        int tempSecondRankCount = (int)MainPlayer.SecondRankTimeForMatch;
        int templiveCount = (int)MainPlayer.LiveTimeForMatch;

        GetItemFormatch.text = "+" + MainPlayer.GetItemForMatch.ToString()+ "점";
        KillCountForMatch.text = tempKillCount.ToString() + "개";

        LiveTimeForMatch.text = string.Empty;
        // The "N0" format shows whole numbers with group separators, for example 1,234.
        LiveTimeForMatch.text = templiveCount.ToString("N0") + "초";

        BoosterCountForMatch.text = string.Empty;
        BoosterCountForMatch.text = MainPlayer.BoosterCountForMatch.ToString() + "회";

        FirstRankTimeForMatch.text = string.Empty;
        FirstRankTimeForMatch.text = tempFirstRankCount.ToString("N0") + "초";

        SecondRankTimeForMatch.text = string.Empty;
        SecondRankTimeForMatch.text = tempSecondRankCount.ToString("N0") + "초";

        TopWallMinusForMatch.text = string.Empty;
        TopWallMinusForMatch.text = MainPlayer.TopWallMinusForMatch.ToString() + "점";

        // Example: with 10 s at first rank at 2 per second, 5 s at second rank at 1, 60 s alive at
        // 0 and 3 kills at 5, the reward is 20 + 5 + 0 + 15 = 40 coins.
        RewardCoinValue = tempFirstRankCount * FirstLiveTimePer + tempSecondRankCount * SecondLiveTimerPer + templiveCount * ElseLiveTimerPer + tempKillCount * KillPer;

        RefreshNewScore();
    }

    public virtual void Start()
    {
        ResultBoard.enabled = false;
    }

    void OnEnable()
    {
        // Awake has already run by the time OnEnable runs, so this resets only the ad state and
        // leaves RewardCoinValue as computed.
        MonetizationManager.Save.SetCurrency("DOUBLE", 0);
        IsStartCheck = false;

        AdsViewCount = 0;
    }

	public virtual void RefreshNewScore()
    {
        // NowScore.text must hold a plain integer here, because int.Parse throws on anything else.
        int tempNowScore = int.Parse(NowScore.text);

        Debug.Log("종로시점스코어" + tempNowScore);

        // The day record is checked first. When it is beaten, the all-time record is updated
        // silently in the same branch, without the all-time background color or message.
        if (PlayerSave.GetIntValueForElite("DayTopScore",0) < tempNowScore)
        {
            NewScoreMessage.text = "나의 오늘 최고 기록을 경신했습니다!";
            // The previous record is prefixed onto LastScore's existing text rather than replacing
            // it.
            LastScore.text = PlayerSave.GetIntValueForElite("DayTopScore",0).ToString() + LastScore.text + "점";
            NewScore.text = tempNowScore.ToString() + "점";
            NewScoreSet.SetActive(true);
            PlayerSave.SetIntValueForElite("DayTopScore", tempNowScore);

            if (PlayerSave.GetIntValueForElite("AllTimeTopScore",0) < tempNowScore)
            {
                PlayerSave.SetIntValueForElite("AllTimeTopScore", tempNowScore);
            }
        }
        else if (PlayerSave.GetIntValueForElite("AllTimeTopScore",0) < tempNowScore)
        {
            NewScoreBoxBg.color = ColorForAllTimeBg;
            NewScoreMessage.text = "나의 역대 최고 기록을 경신했습니다!";
            LastScore.text = PlayerSave.GetIntValueForElite("AllTimeTopScore",0).ToString() + LastScore.text + "점";
            NewScore.text = tempNowScore.ToString() + "점";
            NewScoreSet.SetActive(true);
            PlayerSave.SetIntValueForElite("AllTimeTopScore", tempNowScore);
        }
    }

    public void StopScoreBoard()
    {
        
    }

	// Update is called once per frame
	void Update ()
	{
		// The coin label is rebuilt every frame, so a doubling appears on the next frame.
		RewardCoinValeText.text = "+" + RewardCoinValue.ToString() + " 코인";

		if(AdsViewCount > 0)
		{
			RewardButton.SetActive(false);
			return;
		}

		if(IsStartCheck)
		{
			if(MonetizationManager.Save.GetCurrency("DOUBLE") < 1)
			{
				Debug.Log("더블실행안됨");
				return;
			}
			else
			{
				RewardButton.SetActive(false);

				Debug.Log("더블실행");
				AdsViewCount++;

				MonetizationManager.Save.SetCurrency("DOUBLE", 0);

				IsStartCheck = false;
				// Example: a reward of 40 becomes 80, and AdsViewCount of 1 blocks a second
				// doubling.
				RewardCoinValue = RewardCoinValue * 2;
			}
		}
	}

	public bool IsStartCheck = false;

	public void StartCheck()
	{
		IsStartCheck = true;
	}

	public void ExitGame()
    {
        // The reward is paid before the object is destroyed and the room is left, so any doubling
        // granted so far is included.
        MonetizationManager.Save.AddCurrency("GOLD", RewardCoinValue);

        Destroy(this.gameObject);
        GameNetworkManager.Singleton.LeaveRoom();
	}
}
