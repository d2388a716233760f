using Firebase.Database;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Class for creating Hell Met cells
/// </summary>
public class HellmetCell : ItemCell
{
    public string RankingData;
    public Transform HellMetPos;
    public GameObject HellMetModel;
    public Sprite FirstClass;
    public GameObject BlockObject;

    //refreshes cells
    public override void RefreshCell()
    {
        base.RefreshCell();
        //create hellmet model if none exists yet
        if (HellMetPos.childCount == 0)
        {
            HellMetModel = Instantiate(GameInstance.Singleton.heads[index].modelObject, HellMetPos);
            // Layer 9 on the model's first child.
            HellMetModel.transform.GetChild(0).gameObject.layer = 9;
        }
        

        BlockObject.gameObject.SetActive(IsLock);
    }
    
    /// <summary>
    /// runs base select cell
    /// </summary>
    public override void SelectCell()
    {
        base.SelectCell();
    }

    //sets data based on chaged index
    public override void SelectExcute()
    {

        base.SelectExcute();
        CharacterTypeBoard CharBoard = transform.parent.GetComponent<CharacterTypeBoard>();

        // Reselecting the current helmet does nothing.
        if (CharBoard.SaveSelectIndex == index)
        {
            return;
        }
      

        CharBoard.transform.GetChild(CharBoard.SaveSelectIndex).GetComponent<ItemCell>().IsSelect = false;
        CharBoard.transform.GetChild(CharBoard.SaveSelectIndex).GetComponent<ItemCell>().RefreshCell();
        CharBoard.SaveSelectIndex = index;

        FindObjectOfType<UIMainMenu>().SelectHead = index;
        // Persists the chosen helmet index.
        PlayerSave.SetHead(index);
    }
}
