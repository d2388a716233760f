using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using Facebook.Unity;
using Firebase;
using Firebase.Database;
using UnityEngine.Networking;

public class SkinBoard : MonoBehaviour {

    public GameObject Cell;
    public string SkinType;
    bool IsCall = false;
    bool IsSort = false;
    int count = 0;
    public GameObject LoadingSet;
    void OnEnable()
    {
        // Cells are built once, when the board is empty, one per character; sizeDelta height is
        // the child count times 35, e.g. 10 cells give 350.
        if (this.transform.childCount == 0) {
            Debug.Log("셀 생성");
            for (int i = 0; i < GameInstance.Singleton.characters.Length; i++)
            {

                GameObject CloneObj = Cell;
                Instantiate(CloneObj, this.transform);
            }
            //길이에 다시 넣기.
            this.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (this.transform.childCount * 35));
        }
    }
    public void ChangeCell()
    {
        count += 1;
    }

    void Update () {
	}
}
