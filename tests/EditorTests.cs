/*
 * Drives the level editor through the host: each test opens the build screen, chooses a piece with
 * Pick, places, deletes or moves pieces with Tap and Drag on the game view, and reads the map back
 * with Cell. Cells are children of Map numbered row by row, and a cell's children are the pieces
 * stacked on it, named by config Id.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EditorTests : SceneTest
{
    public EditorTests()
    {
        Click("LoginUI/bg/startBtn");
        Click("LoginUI/bg/content/buildBtn");
    }

    void Pick(int category, int item)
    {
        Click("BuildUI/content/bg/grid/" + category);
        Click("BuildUI/left/bg/grid/" + item);
    }

    void Tap(int row, int col)
    {
        // Cells are 64 pixels apart from a grid origin at (80, 720), with rows going down the
        // screen, so row 1, column 2 becomes "tap 208 656".
        host.Run($"tap {80 + 64 * col} {720 - 64 * row}");
    }

    void Drag(int row, int col, int row2, int col2)
    {
        host.Run($"drag {80 + 64 * col} {720 - 64 * row} {80 + 64 * col2} {720 - 64 * row2}");
    }

    void Undo()
    {
        Click("BuildUI/unDoBtn");
    }

    // The config Ids of a cell's pieces, joined by '-'.
    string Cell(int row, int col)
    {
        // Six cells per row, so row 1, column 0 is child 6; an empty cell gives "".
        Transform cell = GameObject.Find("Map").transform.GetChild(row * 6 + col);
        return string.Join("-", Enumerable.Range(0, cell.childCount).Select(i => cell.GetChild(i).name));
    }

    [Fact]
    public void EachCategoryOpensItsItems()
    {
        Transform grid = Ui("BuildUI/content/bg/grid");
        Assert.Equal(new[] { "地形", "道具", "角色" }, Enumerable.Range(1, 3).Select(i => grid.GetChild(i).Find("Text").GetComponent<Text>().text));
        Click("BuildUI/content/bg/grid/2");
        Transform items = Ui("BuildUI/left/bg/grid");
        Assert.Equal(new[] { "桶", "钥匙", "门", "终点" }, Enumerable.Range(0, 4).Select(i => items.GetChild(i).Find("Text").GetComponent<Text>().text));
        Assert.Equal(1, Ui("BuildUI/left").localScale.y, 3);
    }

    [Fact]
    public void PaintingReplacesAPieceOfTheSameOrderAndUndoTakesBothBack()
    {
        Pick(1, 0);
        Tap(0, 0);
        Assert.Equal("3", Cell(0, 0));
        Pick(1, 1);
        Tap(0, 0);
        // Piece 1 takes the place of 3 rather than stacking on it, yet one undo brings 3 back and
        // a second empties the cell.
        Assert.Equal("1", Cell(0, 0));
        Undo();
        Assert.Equal("3", Cell(0, 0));
        Undo();
        Assert.Equal("", Cell(0, 0));
    }

    [Fact]
    public void DeleteRemovesTheTopPieceAndUndoRestoresIt()
    {
        Pick(1, 0);
        Tap(0, 0);
        Pick(2, 0);
        Tap(0, 0);
        // Piece 7 stacks on 3, so the delete tool takes off only the top piece.
        Click("BuildUI/del");
        Tap(0, 0);
        Assert.Equal("3", Cell(0, 0));
        Undo();
        Assert.Equal("3-7", Cell(0, 0));
    }

    [Fact]
    public void DraggingMovesOrSwapsAPieceAndUndoPutsItBack()
    {
        Pick(2, 0);
        Tap(0, 0);
        Pick(2, 1);
        Tap(0, 1);
        Click("BuildUI/buildContent");
        // Dropping on an empty cell moves the piece; dropping on an occupied cell swaps the two
        // pieces.
        Drag(0, 0, 1, 0);
        Assert.Equal(("", "7"), (Cell(0, 0), Cell(1, 0)));
        Undo();
        Assert.Equal(("7", ""), (Cell(0, 0), Cell(1, 0)));
        Drag(0, 0, 0, 1);
        Assert.Equal(("5", "7"), (Cell(0, 0), Cell(0, 1)));
        Undo();
        Assert.Equal(("7", "5"), (Cell(0, 0), Cell(0, 1)));
        // Column 7 is off the six-column grid, so the piece goes back to local x 0 in its own
        // cell.
        Drag(0, 0, 0, 7);
        Assert.Equal("7", Cell(0, 0));
        Assert.Equal(0, GameObject.Find("Map").transform.GetChild(0).GetChild(0).localPosition.x, 3);
        Tap(0, 0);
        // One undo then empties (0,1), where 5 was painted, so neither the drag off the grid nor
        // this tap is expected to leave an undo step of its own.
        Undo();
        Assert.Equal("", Cell(0, 1));
    }

    [Fact]
    public void SavedLayoutIsListedAndPlays()
    {
        Pick(1, 0);
        Tap(0, 0);
        Tap(0, 1);
        Pick(3, 0);
        Tap(0, 0);
        Pick(2, 3);
        Tap(0, 1);
        // Piece 3 under both cells, the category 3 piece at (0,0) and item 3 of category 2 at
        // (0,1) make a level that one step right wins; it is listed as entry 2.
        Click("BuildUI/saveBtn");
        Assert.Equal("保存成功", Ui("Text(Clone)").GetComponent<Text>().text);
        Click("LoginUI/bg/startBtn");
        Click("LoginUI/bg/content/selectBtn");
        Assert.True(Ui("LevelUI/bg/scroll/bg/grid").GetChild(2).Find("iconTxt").gameObject.activeSelf);
        Click("LevelUI/bg/scroll/bg/grid/2");
        Click("MainUI/content/rightBtn");
        Assert.NotNull(Ui("WinUI"));
    }

    [Fact]
    public void ReturnLeavesWithoutSaving()
    {
        Pick(1, 0);
        Tap(0, 0);
        Click("BuildUI/returnBtn");
        Assert.NotNull(Ui("LoginUI"));
        Assert.False(PlayerPrefs.HasKey("LevelData"));
        Assert.Equal(0, GameObject.Find("Map").transform.childCount);
    }
}
