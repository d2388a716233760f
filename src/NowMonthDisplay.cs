/*
 * Each frame, shows NowDateDisplay's shared SingletonTimer as year, month and day, followed by the
 * time left until midnight. This class only reads the timer and never advances it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class NowMonthDisplay : MonoBehaviour {
    public Text NowDateText;
    public bool IsPlus;
    DateTime FullDay;
    public string AppStartServerTime;

    void Awake() {
        if (NowDateText == null)
            NowDateText = GetComponent<Text>();

        if (IsPlus) {

        }
    }


    // Update is called once per frame
    void Update() {
        // If the timer was never set, it holds the default DateTime and shows year 1, month 1, day
        // 1.
        if (NowDateText != null) {
            NowDateText.text = NowDateDisplay.SingletonTimer.Year.ToString()+ "년 ";
            NowDateText.text = NowDateText.text + NowDateDisplay.SingletonTimer.Month.ToString() + "월 ";
            NowDateText.text = NowDateText.text + NowDateDisplay.SingletonTimer.Day.ToString() + "일  ";
            // Each part counts down from the end of the day; for example, 14:05:30 shows 09:54:29.
            NowDateText.text = NowDateText.text + (23 - NowDateDisplay.SingletonTimer.Hour).ToString("00") + ":";
            NowDateText.text = NowDateText.text + (59 - NowDateDisplay.SingletonTimer.Minute).ToString("00") + ":";
            NowDateText.text = NowDateText.text+ (59 - NowDateDisplay.SingletonTimer.Second).ToString("00");
        }
		
    }
}
