/*
 * On enable, fills this object's InputField with the saved player name. Without an InputField
 * nothing happens.
 */
using UnityEngine;
using UnityEngine.UI;
public class DefaultRoomName : MonoBehaviour {

    // Use this for initialization
    void Start()
    {

    }

    private void OnEnable()
    {
        if (this.GetComponent<InputField>() != null)
        {
            GetComponent<InputField>().text = PlayerSave.GetPlayerName();
            Debug.Log("플레이어이름 :"+ PlayerSave.GetPlayerName());
        }
    }
}
