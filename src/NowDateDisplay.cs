using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
public class NowDateDisplay : MonoBehaviour {
    public Text NowDateText;
    public bool IsPlus;
    DateTime FullDay;
    public string AppStartServerTime;
    public static DateTime SingletonTimer;
    /// <summary>
    /// The time server's address.
    /// </summary>
    public string TimeServerUrl = "https://time-server.example/function-2";

    void Awake() {
        if (NowDateText == null)
            NowDateText = GetComponent<Text>();

        if (IsPlus) {
            StartCoroutine(GetText());
        }
    }

    IEnumerator GetText() {
        using (UnityWebRequest www = UnityWebRequest.Get(TimeServerUrl)) {
            // Request and wait for the desired page.
            yield return www.Send();

            if (www.isNetworkError || www.isHttpError) {
                Debug.Log(www.error);
            }
            else {
                string tempString = www.downloadHandler.text;
                AppStartServerTime = tempString;
                Debug.Log("시간" + AppStartServerTime);
                // The day is compared with the stored day below, so a reply that does not parse as
                // a date throws here, before any daily reset.
                DateTime tempDateTime = Convert.ToDateTime(tempString);
                Debug.Log("일짜" + tempDateTime.Day);
                SingletonTimer = tempDateTime;
                // The year and day of year are compared, so the daily scores reset once whenever
                // the server date differs from the one last saved.
                int today = tempDateTime.Year * 1000 + tempDateTime.DayOfYear;
                if (PlayerSave.GetKeyNowDay() != today) {
                    PlayerSave.SetKeyNowDay(today);

                    //하루가 지나면 데일리 탑스코어가 날라감.
                    PlayerSave.SetKeyDayTopScore(0);

                    //하루가 지나면 데일리 탑랭크가 날라감.
                    PlayerSave.SetKeyDayTopRank(0);
                }
                
            }
        }
    }


    // Update is called once per frame
    void Update() {
        if (NowDateText != null) {
            // Shows the time left until midnight of the current server day, e.g. at 21:15:30 it
            // shows 02:44:29.
            NowDateText.text = (23 - SingletonTimer.Hour).ToString("00") + ":" +
                (59 - SingletonTimer.Minute).ToString("00") + ":" +
                (59 - SingletonTimer.Second).ToString("00");
            if (IsPlus) {
                // Only the instance that fetched the server time advances the shared clock, so
                // other displays read the same value and stay in step.
                SingletonTimer = SingletonTimer.AddSeconds(Time.deltaTime);
            }
        }

    }
}
