using Firebase.Database;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Class for making cells based on character type
/// </summary>
public class CharColorCell : ItemCell
{
    public string RankingData;
    public Sprite FirstClass;

    /// <summary>
    /// Refreshes cell with data
    /// </summary>
    public override void RefreshCell()
    {
        base.RefreshCell();
    }

    /// <summary>
    /// Sets character as selected
    /// </summary>
    public override void SelectCell()
    {
        base.SelectCell();

    }

    /// <summary>
    /// executes selection
    /// </summary>
    public override void SelectExcute()
    {
        base.SelectExcute();

        CharacterTypeBoard CharBoard = transform.parent.GetComponent<CharacterTypeBoard>();

        // Reselecting the current wear does nothing.
        if (CharBoard.SaveSelectIndex == index)
        {
            return;
        }
        

        // Unmarks the old wear cell, found by sibling index.
        CharBoard.transform.GetChild(CharBoard.SaveSelectIndex).GetComponent<ItemCell>().IsSelect = false;
        CharBoard.transform.GetChild(CharBoard.SaveSelectIndex).GetComponent<ItemCell>().RefreshCell();
        CharBoard.SaveSelectIndex = index;

        Debug.Log("인덱스미스" + index);

        FindObjectOfType<UIMainMenu>().SelectWear = index;
        // Persists the chosen wear index.
        PlayerSave.SetWear(index);
    }
}
