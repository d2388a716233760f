/*
 * Wraps GooglePlayManager calls for login and connecting. OnceSendData sends the day's top score
 * together with the player's profile data.
 */
using Firebase.Database;
using UnityEngine;

public class SendScoreToServer : MonoBehaviour {
    public int SaveSendScore;
    bool IsGetUserCount = false;
    public void OnEnable(){
	}


	public void GuestLogin(){
		GooglePlayManager.Singleton.GuestLogin();
	}

	//게스트로 값 저장할경우 앱이 켜질때 매번 파이어베이스에 연동 시킬수있게.
	public void ConnectFirebase(){
		GooglePlayManager.Singleton.connectFireBaseForPattern();
	}
	//여기는 점수 갱신을 위한 코드.
	public void OnceSendData(){
		int dayTopScore = PlayerSave.GetIntValueForElite("DayTopScore", 0);
		// Sends only when the score is at least the last one sent: with SaveSendScore at 120, a
		// score of 100 is skipped, while 150 is sent and stored. While SaveSendScore is still 0,
		// any non-negative score is sent.
		if(	dayTopScore >= SaveSendScore)
            {
			Debug.Log("Send Data Score");
            GooglePlayManager.Singleton.setData(PlayerSave.GetPlayerName(),dayTopScore,PlayerSave.GetCharacter(),PlayerSave.GetWear(),PlayerSave.GetHead(),PlayerSave.GetWincomment());

            SaveSendScore = dayTopScore;
        }

    }
    public void CheckUserCount(){
		
	}

}
