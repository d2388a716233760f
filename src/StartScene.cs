/*
 * Runs the start screen. On start it plays the logo sound, activates Google Play games and checks
 * reachability. With no network it shows MessageBox; otherwise it hides MessageBox and reveals the
 * login panel after 1.2 seconds. CloseMessageBox repeats the same check, so the player can retry
 * from the message box. StartGame waits for the end of the frame and then loads the scene at build
 * index 1.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using UnityEngine.SceneManagement;

public class StartScene : MonoBehaviour
{
    public string AppStartServerTime;

    public GameObject MessageBox;
    public Text MessageBoxText;

    public GameObject StartLoginSet;

    public GameObject Black;
    bool isLogin;

    public int TimeAdd = 9;


    private void Awake()
    {
        // This frame-rate cap is global, so it also applies to later scenes.
        Application.targetFrameRate = 60;
    }

    private void Start()
    {
        AudioController.Play("StartLogo");
        GooglePlayManager.Singleton.activePlayGame();
        // 시작후 인터넷 연결확인
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            // MessageBox is optional, and a null reference just skips showing it.
            if(MessageBox != null)
            {
                MessageBox.SetActive(true);
            }
        }
        else // 인터넷 연결되면
        {
            // 메세지 스탑
            if (MessageBox != null)
            {
                MessageBox.SetActive(false);
            }
            // StartLoginSet must be assigned, because GetText activates it without a null check.
            StartCoroutine(GetText());
        }
    }

    IEnumerator BlackFade()
    {
        // 화면이 다 그려질때 까지 기다림
        yield return new WaitForEndOfFrame();
        // 씬을 로드
        SceneManager.LoadScene(1);
    }

    public void StartGame()
    {
        StartCoroutine(BlackFade());
    }

    public void CloseMessageBox()
    {
        // 시작후 인터넷 연결확인
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            if (MessageBox != null)
            {
                MessageBox.SetActive(true);
            }
        }
        else // 인터넷 연결되면
        {
            // 메세지 스탑
            if (MessageBox != null)
            {
                MessageBox.SetActive(false);
            }
            StartCoroutine(GetText());
        }
    }

    IEnumerator GetText()
    {
        // Each connected call starts its own delayed activation of StartLoginSet.
        yield return new WaitForSeconds(1.2f);

        StartLoginSet.SetActive(true);

    }
}
