using Firebase.Database;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Class for chat cells
/// </summary>
public class ChatMsgCell : MonoBehaviour
{
    public Image RankingIcon; //Icon of ranking
    public Text Ranking; //ranking points
    public Text NickName; // nickname 
    public Text Score; //score
    public Text WinComment; // win Comment

    public string RankingData;
    public string NickNameData;
    public string ScoreData;
    public string WinCommentData;

    public Sprite FirstClass;
    public Sprite SecondClass;
    public Sprite ThirdClass;
    public Sprite FourthClass;

    public Material Char; //Material data
    public CharacterModel characterModel;


    public Transform characterModelTransform; //char model transform
    private HeadData headData; //head data
    public int BodyIndex; //body index
    public int CharHellmetIndex; //hellmet index
    public int CharColorIndex; //char color index
    public GameObject Face; // object face

    private void OnEnable()
    {
    }

    /// <summary>
    /// refresh data
    /// </summary>
    public void RefreshData()
    {
       
        // A null score hides the cell.
        if (ScoreData == null)
        {
            gameObject.SetActive(false);
            return;
        }

        NickName.text = string.Empty;
        NickName.text = NickNameData + " :";
        Score.text = string.Empty;
        Score.text = ScoreData;
        WinComment.text = WinCommentData;

        gameObject.SetActive(true);

    }

    /// <summary>
    /// update character
    /// </summary>
    void UpdateCharacter()
    {
        // remove existing character model
        if (characterModel != null)
        {
            Destroy(characterModel.gameObject);
        }

        // BodyIndex, CharColorIndex and CharHellmetIndex must be valid indexes into the
        // GameInstance arrays.
        CharacterData data = GameInstance.Singleton.characters[BodyIndex];

        if (data == null || data.modelObject == null)
        {
            // Without a model nothing is built, and the old model has already been destroyed.
            return;
        }

        // instantiate new and validate character properties
        characterModel = Instantiate(data.modelObject, characterModelTransform);
        characterModel.transform.localPosition = Vector3.zero;
        characterModel.transform.localEulerAngles = Vector3.zero;
        // Layer 12 is put on the model's first child and on the head's first child.
        characterModel.transform.GetChild(0).gameObject.layer = 12;
        characterModel.gameObject.SetActive(true);
        characterModel.wearContainer.GetComponent<Renderer>().material = GameInstance.Singleton.wears[CharColorIndex].Mat;

        // grab head data
        headData = GameInstance.Singleton.heads[CharHellmetIndex];

        // Changes the shared head prefab itself, not a copy.
        if (headData != null)
            headData.modelObject.transform.GetChild(0).gameObject.layer = 12;

        Debug.Log("얼마" + CharHellmetIndex);

        if (headData != null)
        {
            characterModel.SetHeadModel(headData.modelObject);
        }

        //set face
        characterModel.AddFace(Face);
    }

}
