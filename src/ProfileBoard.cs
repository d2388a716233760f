/*
 * Profile screen controls. Opening the screen connects the database. The change buttons open an
 * edit popup only when the TAG currency is at least 1. Each confirm saves the new nickname or win
 * comment and spends one TAG, and two methods move the character display between marker positions.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProfileBoard : MonoBehaviour {
    public Transform charatertrans;
    public Transform outrans;
    public Transform ComebackTrans;
    public InputField NickNameField;
    public GameObject GoToInAppPopUp;
    public GameObject UseCommentCurrencyPopUp;
    public GameObject NickNameChangePopUp;
    public GameObject WinCommentChangePopUp;
    public SendScoreToServer SendServerScirpt;
    public Text InputFieldNickName;
    public Text InputFieldWinComment;
    public Text LobbyNickName;
    // Use this for initialization
    void OnEnable() {
        Debug.Log("파이어베이스 디비커넥트");
        GooglePlayManager.Singleton.connectFireBaseForPattern();
        
    }

    public void ChangeWinComment() {
        // With a balance of 0, the in-app popup opens instead and no edit popup appears.
        if (MonetizationManager.Save.GetCurrency("TAG") <  1) {
            GoToInAppPopUp.SetActive(true);
            return;
        }
        WinCommentChangePopUp.SetActive(true);
    }

    public void ChangeNickName()
    {
        if (MonetizationManager.Save.GetCurrency("TAG") < 1)
        {
            GoToInAppPopUp.SetActive(true);
            return;
        }
        NickNameChangePopUp.SetActive(true);
    }

    public void ConfirmNickNameChanging() {
        PlayerSave.SetPlayerName(InputFieldNickName.text);
        LobbyNickName.text = InputFieldNickName.text;
        // There is no balance check here. This step relies on ChangeNickName having opened the
        // popup only with a balance of 1 or more.
        MonetizationManager.Save.AddCurrency("TAG",-1);
        AudioController.Play("NewPlay");

    }

    public void ConfirmWinCommentChanging() {
        PlayerSave.SetWincomment(InputFieldWinComment.text);
        MonetizationManager.Save.AddCurrency("TAG", -1);
        AudioController.Play("NewPlay");
    }


    public void MoveToOut() {
        charatertrans.position = outrans.position;

    }
    public void MoveToSave() {
        charatertrans.position = ComebackTrans.position;
    }
}
