/*
 * Shows one ranking row. On enable it sets the rank text and a rank-band icon. RefreshData writes
 * the name, score and win comment and rebuilds a character model from the body, color and helmet
 * indexes. Update shows that model only while its holder sits between heights -30 and 15.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RankingCell : MonoBehaviour
{

    public Image RankingIcon;
    public Text Ranking;
    public Text NickName;
    public Text Score;
    public Text WinComment;
    public string RankingData;
    public string NickNameData;
    public string ScoreData;
    public string WinCommentData;
    public Sprite FirstClass;
    public Sprite SecondClass;
    public Sprite ThirdClass;
    public Sprite FourthClass;

    //캐릭터 보여줄것들
    public Material Char;
    public CharacterModel characterModel;
    public Transform characterModelTransform;
    public int BodyIndex;
    public int CharHellmetIndex;
    public int CharColorIndex;
    private HeadData headData;
    public GameObject Face;

    void OnEnable()
    {
        Ranking.text = string.Empty;
        Ranking.text = RankingData + Ranking.text;
        // The checks run in order, and later ones overwrite earlier ones: rank 3 gets FirstClass,
        // 10 gets SecondClass, 20 gets ThirdClass and 40 gets FourthClass. RankingData must parse
        // as an int.
        if (int.Parse(RankingData) <= 5)
        {
            RankingIcon.sprite = FirstClass;
        }
        if (int.Parse(RankingData) > 5)
        {
            RankingIcon.sprite = SecondClass;
        }
        if (int.Parse(RankingData) > 15)
        {
            RankingIcon.sprite = ThirdClass;
        }
        if (int.Parse(RankingData) > 30)
        {
            RankingIcon.sprite = FourthClass;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (characterModelTransform.childCount == 0)
            return;
        
        // If the holder's world height is outside -30 to 15, the model is hidden; inside that
        // range, the Ranking0 trigger is set again every frame.
        if (characterModelTransform.transform.position.y>15||characterModelTransform.transform.position.y < -30)
        {
            characterModelTransform.GetChild(0).gameObject.SetActive(false);
            }else
        {
            characterModelTransform.GetChild(0).gameObject.SetActive(true);
            characterModelTransform.GetChild(0).GetComponent<Animator>().SetTrigger("Ranking0");
        }
    }
    public void RefreshData()
    {

        // A null score hides the whole row, so cells without ranking data stay invisible.
        if (ScoreData == null)
        {
            this.gameObject.SetActive(false);
            return;
        }
        this.gameObject.SetActive(true);
        NickName.text = string.Empty;
        NickName.text = NickNameData;
        Score.text = string.Empty;
        Score.text = ScoreData + "점";
        WinComment.text = WinCommentData;
        UpdateCharacter();
    }

    private void UpdateCharacter()
    {
        // The previous model is destroyed first, so a refresh never stacks two models.
        if (characterModel != null)
            Destroy(characterModel.gameObject);

        // An out-of-range body index leaves the row with no model, since the old one is already
        // destroyed.
        if (!InRange(GameInstance.Singleton.characters, BodyIndex))
            return;

        CharacterData character = GameInstance.Singleton.characters[BodyIndex];
        if (character == null || character.modelObject == null)
            return;

        characterModel = Instantiate(character.modelObject, characterModelTransform);
        characterModel.transform.localPosition = Vector3.zero;
        characterModel.transform.localEulerAngles = Vector3.zero;
        characterModel.transform.GetChild(0).gameObject.layer = 12;
        characterModel.gameObject.SetActive(true);

        // Color and helmet are optional, and an out-of-range index simply skips that step.
        if (InRange(GameInstance.Singleton.wears, CharColorIndex))
            characterModel.wearContainer.GetComponent<Renderer>().material = GameInstance.Singleton.wears[CharColorIndex].Mat;

        headData = InRange(GameInstance.Singleton.heads, CharHellmetIndex) ? GameInstance.Singleton.heads[CharHellmetIndex] : null;
        if (headData != null)
        {
            headData.modelObject.transform.GetChild(0).gameObject.layer = 12;
            characterModel.SetHeadModel(headData.modelObject);
        }

        characterModel.AddFace(Face);
    }

    /// <summary>
    /// Returns false for a null list, a negative index, or an index at or past Count; for example,
    /// with 4 entries only 0 to 3 pass.
    /// </summary>
    private static bool InRange<T>(System.Collections.Generic.IList<T> list, int index)
    {
        return list != null && index >= 0 && index < list.Count;
    }

}
