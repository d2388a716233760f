/*
 * Tests the item boards for characters (Type 0), wears (Type 1) and helmets (Type 2), the canvas
 * render-mode panel and the skin board. MakeBoard gives a CharacterTypeBoard a cell prefab built
 * by CellPrefab. The board fills its own transform with one cell per item of the three-item
 * GameInstance, so a cell's child index is its item index. An item counts as unlocked through its
 * isLock flag or through a PlayerSave key such as "Wear2" set to "1". Tapping an unlocked cell
 * writes the choice to PlayerSave and to the UIMainMenu.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ItemBoardTests : SceneTest
{
    readonly UIMainMenu menu;

    public ItemBoardTests()
    {
        MakeGameInstance();
        // The menu needs a TempCanvas, because the boards and panels switch its render mode and
        // the menu receives the selections.
        menu = Make<UIMainMenu>(m => m.TempCanvas = Make<Canvas>());
    }

    /// <summary>
    /// Engine.Prefab registers the cell as a template. The board's copies then carry the icon,
    /// mark, lock and index children that the helpers read.
    /// </summary>
    static GameObject CellPrefab<T>() where T : ItemCell
    {
        GameObject cell = Engine.Prefab(new GameObject("Cell"));
        T item = cell.AddComponent<T>();
        item.ItemIcon = Child<RawImage>(cell, "Icon");
        item.SelectIcon = Child<Image>(cell, "Select");
        item.NotHaveIcon = Child<Image>(cell, "NotHave");
        item.IndexText = Child<Text>(cell, "Index");
        // Only helmet cells have a model mount and a block cover. HellMetPos is parented to the
        // cell so that each copy gets its own mount.
        if (item is HellmetCell hellmet)
        {
            hellmet.HellMetPos = new GameObject("HellMetPos").transform;
            hellmet.HellMetPos.SetParent(cell.transform);
            hellmet.BlockObject = Child<Image>(cell, "Block").gameObject;
        }
        return cell;
    }

    CharacterTypeBoard MakeBoard<T>(int type) where T : ItemCell
    {
        return Make<CharacterTypeBoard>(b =>
        {
            b.Type = type;
            b.Cell = CellPrefab<T>();
            b.CharacterModel = new GameObject("Model").transform;
            b.UIMoveTrans = new GameObject("MovePos").transform;
            // This position is where the test expects CharacterModel to move when the board opens.
            b.UIMoveTrans.position = new Vector3(5, 0, 0);
        });
    }

    /// <summary>
    /// Child order equals item order because the board adds cells in sequence and has no other
    /// children.
    /// </summary>
    static ItemCell Cell(CharacterTypeBoard board, int index) => board.transform.GetChild(index).GetComponent<ItemCell>();

    static bool Marked(CharacterTypeBoard board, int index) => Cell(board, index).SelectIcon.gameObject.activeSelf;

    static bool Locked(CharacterTypeBoard board, int index) => Cell(board, index).NotHaveIcon.gameObject.activeSelf;

    [Fact]
    public void WearBoardShowsNumberedCellsWithLocksAndMovesTheMarkToAnUnlockedTappedCell()
    {
        // Wear 0 is unlocked by default and wear 2 is unlocked through its save key, so only wear
        // 1 is locked. The mark starts on the saved wear, which is 0.
        PlayerSave.SetStrValueForElite("Wear2", "1");
        CharacterTypeBoard board = MakeBoard<CharColorCell>(1);

        Assert.Equal(3, board.transform.childCount);
        Assert.Equal(new[] { "1", "2", "3" }, Enumerable.Range(0, 3).Select(i => Cell(board, i).IndexText.text));
        Assert.Equal(new[] { true, false, false }, Enumerable.Range(0, 3).Select(i => Marked(board, i)));
        Assert.Equal(new[] { false, true, false }, Enumerable.Range(0, 3).Select(i => Locked(board, i)));
        Assert.Equal(new Vector3(5, 0, 0), board.CharacterModel.position);

        // A tap on a locked cell must leave the mark and the saved choice where they were.
        Cell(board, 1).SelectCell();
        Assert.False(Marked(board, 1));
        Assert.True(Marked(board, 0));

        // Tapping unlocked cell 2 moves the mark and stores index 2 in both PlayerSave and the
        // menu.
        Cell(board, 2).SelectCell();
        Assert.False(Marked(board, 0));
        Assert.True(Marked(board, 2));
        Assert.Equal(2, PlayerSave.GetWear());
        Assert.Equal(2, menu.SelectWear);
    }

    [Fact]
    public void CharacterBoardSavesATappedUnlockedCharacter()
    {
        // Here character 2 is unlocked through isLock instead of a save key, while character 1
        // stays locked.
        GameInstance.Singleton.characters[2].isLock = false;
        CharacterTypeBoard board = MakeBoard<CharacterTypeCell>(0);
        Assert.True(Locked(board, 1));
        Cell(board, 2).SelectCell();
        Assert.Equal(2, PlayerSave.GetCharacter());
        Assert.Equal(2, menu.SelectCharacter);
    }

    [Fact]
    public void ReopeningABoardRefreshesLocksWithoutBuildingCellsAgain()
    {
        CharacterTypeBoard board = MakeBoard<CharColorCell>(1);
        Assert.True(Locked(board, 1));
        // Disabling the board and enabling it again should re-read the unlocks, which now include
        // Wear1, without adding a second set of cells.
        board.gameObject.SetActive(false);

        PlayerSave.SetStrValueForElite("Wear1", "1");
        board.gameObject.SetActive(true);
        Assert.Equal(3, board.transform.childCount);
        Assert.False(Locked(board, 1));
    }

    [Fact]
    public void HelmetBoardGivesEachCellItsOwnHelmetModelAndBlocksTheLockedOnes()
    {
        // The selection should go to a UIMainMenu that exists when the board is built. The old
        // menu is destroyed first, and the step lets the destroy take effect.
        PlayerSave.SetHead(1);
        PlayerSave.SetStrValueForElite("Head1", "1");
        UIMainMenu savedMenu = Make<UIMainMenu>();
        Object.Destroy(menu.gameObject);
        Engine.Step();
        CharacterTypeBoard board = MakeBoard<HellmetCell>(2);

        HellmetCell second = (HellmetCell)Cell(board, 1);
        // Each helmet cell instantiates its head's modelObject under its own HellMetPos. The
        // model's mesh child ends up on layer 9.
        Assert.Equal("Head1(Clone)", second.HellMetModel.name);
        Assert.Same(second.HellMetPos, second.HellMetModel.transform.parent);
        Assert.Equal(9, second.HellMetModel.transform.GetChild(0).gameObject.layer);
        Assert.False(second.BlockObject.activeSelf);
        // Head 1 is unlocked through its save key and head 2 is still locked, so only the third
        // cell shows its block cover.
        Assert.True(((HellmetCell)Cell(board, 2)).BlockObject.activeSelf);
        Assert.True(Marked(board, 1));

        Cell(board, 0).SelectCell();
        Assert.Equal(0, PlayerSave.GetHead());
        Assert.Equal(0, savedMenu.SelectHead);
    }

    [Fact]
    public void PanelsSwitchTheMenuCanvasToCameraSpaceWhileOpen()
    {
        // An active panel switches the menu canvas to ScreenSpaceCamera, and deactivating the
        // panel sets it back to ScreenSpaceOverlay.
        CanvasRederModeManager panel = Make<CanvasRederModeManager>(p => p.UIMainMenuScript = menu);
        Assert.Equal(RenderMode.ScreenSpaceCamera, menu.TempCanvas.renderMode);
        panel.gameObject.SetActive(false);
        Assert.Equal(RenderMode.ScreenSpaceOverlay, menu.TempCanvas.renderMode);
    }

    [Fact]
    public void SkinBoardBuildsACellPerCharacterThirtyFiveHighEach()
    {
        GameObject cell = Engine.Prefab(new GameObject("SkinCell"));
        SkinBoard board = Make<SkinBoard>(b =>
        {
            b.gameObject.AddComponent<RectTransform>();
            b.Cell = cell;
        });
        // One cell per character gives 3 cells, and the height is 3 × 35 = 105.
        Assert.Equal(3, board.transform.childCount);
        Assert.Equal(105f, board.GetComponent<RectTransform>().sizeDelta.y);
    }
}
