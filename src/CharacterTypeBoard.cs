/*
 * Fills its own transform with one ItemCell per item in the character, wear or head list on
 * GameInstance, picking the list by Type 0, 1 or 2, and marks the cell matching the main menu's
 * current choice. The first enable builds the cells. Later enables reuse the existing children and
 * only recompute lock flags, so child i must stand for item i. SaveSelectIndex records which child
 * is selected, and the cell classes read and update it when the player picks another cell. Opening
 * the board also moves the character model to UIMoveTrans, and rewindPos moves it to UISaveTrans.
 */
using Firebase.Database;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
/*
Class for opening character type board in main menu
 */
public class CharacterTypeBoard : MonoBehaviour
{
    public int Type; //type of character
    public GameObject Cell; //object cell
    private bool IsCall;
    private bool IsSort;
    public Transform UIMoveTrans; // main menu move trans
	public Transform UISaveTrans; // save trans
	public Transform CharacterModel; // trans for character model
	public UIMainMenu TempUIMainMenu; // main menu
    public string SkinType; // skin type
    /// <summary>
    /// Child index of the selected cell. Cell scripts deselect and refresh the child at this index
    /// before storing their own index, so it must point at an existing child.
    /// </summary>
    public int SaveSelectIndex; 

    /// <summary>
    /// Cache ui main menu and rewind char model to home position and type list
    /// </summary>
    void OnEnable()
    {
        // The main menu is looked up only when none is assigned. The Change methods read its
        // selection indices, so it must be found before they run.
        if(TempUIMainMenu == null)
        {
            TempUIMainMenu = FindObjectOfType<UIMainMenu>();
        }

        // Runs on every enable, so the model takes the board's display pose each time the board
        // opens.
        CharacterModel.position = UIMoveTrans.position;
		CharacterModel.rotation = UIMoveTrans.rotation;

		// With no children this is the first opening and the cells are built. Otherwise the loops
		// call GetChild(i) for every item, so the board must hold at least as many children as the
		// chosen list has items.
		if (transform.childCount == 0)
        {
            if (Type == 0)
            {
                ChangeCharacterCell();
            }
            else if (Type == 1)
            {
                ChangeWearCell();
            }
            else if (Type == 2)
            {
                ChangeHellmetCell();
            }
        }
        else
        {
            if (Type == 0)
            {

                for (int i = 0; i < GameInstance.Singleton.characters.Length; i++)
                {
                    // Characters take their lock straight from isLock; no saved unlock value is
                    // checked for them.
                    transform.GetChild(i).GetComponent<ItemCell>().IsLock = GameInstance.Singleton.characters[i].isLock;
                    transform.GetChild(i).GetComponent<ItemCell>().RefreshCell();
                }
            }
            else if (Type == 1)
            {
                for (int i = 0; i < GameInstance.Singleton.wears.Length; i++)
                {
                    bool IsLockS = false;
                    // A wear counts as unlocked when its saved value under its name equals "1" or
                    // it is not locked by default. For example, a locked wear whose saved value
                    // reads "0" stays locked.
                    if (PlayerSave.GetStrValueForElite(GameInstance.Singleton.wears[i].name, "0") == "1" || !GameInstance.Singleton.wears[i].isLock)
                    {
                        IsLockS = false;
                    }
                    else
                    {
                        IsLockS = true;
                    }
                    transform.GetChild(i).GetComponent<ItemCell>().IsLock = IsLockS;
                    transform.GetChild(i).GetComponent<ItemCell>().RefreshCell();
                }
            }
            else if (Type == 2)
            {
                for (int i = 0; i < GameInstance.Singleton.heads.Length; i++)
                {
                    bool IsLockS = false;
                    if (PlayerSave.GetStrValueForElite(GameInstance.Singleton.heads[i].name, "0") == "1" || !GameInstance.Singleton.heads[i].isLock)
                    {
                        IsLockS = false;
                    }
                    else
                    {
                        IsLockS = true;
                    }
                    transform.GetChild(i).GetComponent<ItemCell>().IsLock = IsLockS;
                    transform.GetChild(i).GetComponent<ItemCell>().RefreshCell();
                }
            }
        }
    }
    /// <summary>
    /// rewind to save position
    /// </summary>
    public void rewindPos() {
        // Moves the model back to the saved pose, undoing the move made in OnEnable.
        CharacterModel.position = UISaveTrans.position;
        CharacterModel.rotation = UISaveTrans.rotation;
    }
    /// <summary>
    /// Change Character
    /// </summary>
    public void ChangeCharacterCell()
    {
        for (int i = 0; i < GameInstance.Singleton.characters.Length; i++)
        {
            // Each clone is parented here in loop order, so its child index equals i. Init resets
            // index and selection before the fields below are filled in.
            ItemCell TempCell = Instantiate(Cell.GetComponent<ItemCell>(), transform);
            TempCell.Init();
            TempCell.ItemIcon.texture  = GameInstance.Singleton.characters[i].iconTexture;
            TempCell.index = i;
            TempCell.IsLock = GameInstance.Singleton.characters[i].isLock;
            TempCell.IndexText.text = (i+1).ToString();
            // Only the cell equal to the menu's SelectCharacter starts selected. If no index
            // matches, SaveSelectIndex keeps its earlier value.
            if (i == TempUIMainMenu.SelectCharacter)
            {
                TempCell.IsSelect = true;
                SaveSelectIndex = i;
                Debug.Log("현재 선택중인 SaveSelectIndex :" + this.SaveSelectIndex);
            }

            TempCell.RefreshCell();
        }
    }

    /// <summary>
    /// Change Wear
    /// </summary>
    /// 
    public void ChangeWearCell()
    {

        for (int i = 0; i < GameInstance.Singleton.wears.Length; i++)
        {
            ItemCell TempCell = Instantiate(Cell.GetComponent<ItemCell>(), transform);
            TempCell.Init();
            TempCell.ItemIcon.texture = GameInstance.Singleton.wears[i].iconTexture;
            TempCell.index = i;
            TempCell.IndexText.text = (i + 1).ToString();
            if (PlayerSave.GetStrValueForElite(GameInstance.Singleton.wears[i].name, "0") == "1" || !GameInstance.Singleton.wears[i].isLock)
            {
                TempCell.IsLock = false;
            }
            else
            {
                TempCell.IsLock = true;
            }

            // A wear that is not locked by default ends up unlocked whatever its saved value.
            if (!GameInstance.Singleton.wears[i].isLock)
            {
                TempCell.IsLock = false;
            }

            if (i == TempUIMainMenu.SelectWear)
            {
                TempCell.IsSelect = true;
                SaveSelectIndex = i;

                Debug.Log("현재 선택중인 SaveSelectIndex :" + i);
            }

            TempCell.RefreshCell();
        }
    }
    /// <summary>
    /// Change Hell Met
    /// </summary>
    /// 
    public void ChangeHellmetCell()
    {

        for (int i = 0; i < GameInstance.Singleton.heads.Length; i++)
        {
            // Unlike the other two builders, head cells never get their IndexText set.
            ItemCell TempCell = Instantiate(Cell.GetComponent<ItemCell>(), transform);
            TempCell.Init();
            TempCell.ItemIcon.texture = GameInstance.Singleton.heads[i].iconTexture;

            if (PlayerSave.GetStrValueForElite(GameInstance.Singleton.heads[i].name, "0") == "1" || !GameInstance.Singleton.heads[i].isLock)
            {
                TempCell.IsLock = false;
            }
            else
            {
                TempCell.IsLock = true;
            }
            if (!GameInstance.Singleton.heads[i].isLock)
            {
                TempCell.IsLock = false;
            }
            TempCell.index = i;
            // SelectHead chooses the initially selected helmet cell and sets SaveSelectIndex, as
            // the other lists do.
            if (i == TempUIMainMenu.SelectHead)
            {
                TempCell.IsSelect = true;
                SaveSelectIndex = i;
                Debug.Log("현재 선택중인 SaveSelectIndex :" + i);
            }
            TempCell.RefreshCell();
        }
    }

    

}
