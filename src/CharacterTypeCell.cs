using Firebase.Database;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Class for making cells based on character types
/// </summary>
public class CharacterTypeCell : ItemCell
{
    public string RankingData; //rank data
    public Sprite FirstClass; // sprite
    /// <summary>
    /// refresh based on data
    /// </summary>
    public override void RefreshCell()
    {
        base.RefreshCell();
    }
    /// <summary>
    /// Sets character select to true
    /// </summary>
    public override void SelectCell()
    {
        base.SelectCell();
    }

    /// <summary>
    /// executes select 
    /// </summary>
    public override void SelectExcute()
    {
        base.SelectExcute();

        // The cell must be a direct child of a CharacterTypeBoard.
        CharacterTypeBoard CharBoard = transform.parent.GetComponent<CharacterTypeBoard>();

        // Reselecting the current cell changes nothing and saves nothing.
        if (CharBoard.SaveSelectIndex == index)
        {
            return;
        }
        

        // Clears the mark on the previously selected sibling before recording the new index.
        CharBoard.transform.GetChild(CharBoard.SaveSelectIndex).GetComponent<ItemCell>().IsSelect = false;
        CharBoard.transform.GetChild(CharBoard.SaveSelectIndex).GetComponent<ItemCell>().RefreshCell();

        CharBoard.SaveSelectIndex = index;

        FindObjectOfType<UIMainMenu>().SelectCharacter = index;
        // Persists the choice so the menu and save stay in step.
        PlayerSave.SetCharacter(index);
    }

}
