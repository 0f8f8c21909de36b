/*
 * Plays built-in and saved levels through UI clicks and checks where the player and other pieces
 * end up and which screens appear. The two built-in levels are list entries 0 and 1; a saved
 * layout, written as lines of space-separated cells whose stacked Ids are joined by '-' with Null
 * for an empty cell, is entry 2. Positions come from the base class's Cell as (row, column).
 */
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class PlayTests : SceneTest
{
    const string Player = "white(Clone)";

    [Fact]
    public void LevelListHasBuiltInAndSavedMapsAndStartsOne()
    {
        RoleManager.Instance.SaveData(new StringBuilder("Null 3-2"));
        Click("LoginUI/bg/startBtn");
        Click("LoginUI/bg/content/selectBtn");
        Transform grid = Ui("LevelUI/bg/scroll/bg/grid");
        // Two built-in entries plus the saved one; saved levels are labelled from 1 and marked by
        // iconTxt.
        Assert.Equal(3, grid.childCount);
        Assert.Equal("1", grid.GetChild(2).Find("Text").GetComponent<Text>().text);
        Assert.False(grid.GetChild(1).Find("iconTxt").gameObject.activeSelf);
        Assert.True(grid.GetChild(2).Find("iconTxt").gameObject.activeSelf);
        Click("LevelUI/bg/scroll/bg/grid/2");
        Assert.Null(Ui("LevelUI"));
        Assert.NotNull(Ui("MainUI"));
        // Piece 2 is the player, stacked on the second cell of row 0.
        Assert.Equal((0, 1), Cell(Player));
    }

    [Fact]
    public void PlayerEntersFloorOnlyWithinTheGrid()
    {
        RoleManager.Instance.SaveData(new StringBuilder("3-2 3\n1 Null"));
        Play(2);
        // Up and left lead off the grid and down leads onto piece 1, so none of them moves the
        // player; right onto piece 3 does.
        Move("up", "down", "left");
        Assert.Equal((0, 0), Cell(Player));
        Move("right");
        Assert.Equal((0, 1), Cell(Player));
    }

    [Fact]
    public void BarrelIsPushedOntoFreeFloorAndNotOntoTheGoal()
    {
        Play(0);
        // From the start at (1,1), down then right pushes the barrel from (2,2) to (2,3).
        Move("down", "right");
        Assert.Equal((2, 2), Cell(Player));
        Assert.Equal((2, 3), Cell("bucket(Clone)"));
        // The last down would push the barrel from (3,3) onto the goal at (4,3), so neither moves.
        Move("up", "right", "down", "down");
        Assert.Equal((2, 3), Cell(Player));
        Assert.Equal((3, 3), Cell("bucket(Clone)"));
    }

    [Fact]
    public void DoorBlocksWithoutAKeyAndOpensWithOne()
    {
        Play(1);
        // The fourth step would enter the door at (3,3) and is refused.
        Move("right", "right", "down", "down");
        Assert.Equal((2, 3), Cell(Player));
        Move("up", "right");
        Assert.Equal("1", Ui("MainUI/key/Text").GetComponent<Text>().text);
        Assert.Contains("♪ coin1", output.ToString());
        // Back at the door with the key, the first push spends the key but leaves the player in
        // place; only the next one enters.
        Move("left", "down", "down");
        Assert.Equal((2, 3), Cell(Player));
        Assert.Equal("0", Ui("MainUI/key/Text").GetComponent<Text>().text);
        Move("down");
        Assert.Equal((3, 3), Cell(Player));
    }

    [Fact]
    public void EnemyEndsInLossWithReplayAndReturn()
    {
        Play(1);
        // The enemy is directly below the start, and the loss shrinks the player to zero width.
        Move("down");
        Assert.NotNull(Ui("LossUI"));
        Assert.Equal(0, GameObject.Find("Map").transform.Find(Player).localScale.x, 3);
        Click("LossUI/bg/rePlayBtn");
        Assert.Null(Ui("LossUI"));
        Assert.Equal((1, 1), Cell(Player));
        Move("down");
        Click("LossUI/bg/returnBtn");
        Assert.NotNull(Ui("LoginUI"));
        Assert.Equal(0, GameObject.Find("Map").transform.childCount);
    }

    [Fact]
    public void GoalEndsInWinAndItsButtonGoesToLevelSelect()
    {
        Play(0);
        // The path keeps to column 3, past the barrel, into the goal at (4,3).
        Move("right", "right", "down", "down", "down");
        Assert.NotNull(Ui("WinUI"));
        Click("WinUI/bg/startBtn");
        Assert.NotNull(Ui("LevelUI"));
        Assert.Equal(0, GameObject.Find("Map").transform.childCount);
    }

    [Fact]
    public void ResetRebuildsTheLevelAndReturnGoesToTheTitle()
    {
        Play(0);
        Move("right");
        Click("MainUI/resetBtn");
        Assert.Equal((1, 1), Cell(Player));
        Click("MainUI/returnBtn");
        Assert.NotNull(Ui("LoginUI"));
        Assert.Null(Ui("MainUI"));
    }

    [Fact]
    public void ClearErasesSavedLevelsAndKeepsTheBuiltInOnes()
    {
        RoleManager.Instance.SaveData(new StringBuilder("3-2"));
        Click("LoginUI/bg/startBtn");
        Click("LoginUI/bg/content/selectBtn");
        Click("LevelUI/bg/clearBtn");
        Transform grid = Ui("LevelUI/bg/scroll/bg/grid");
        Assert.Equal(2, grid.childCount);
        Assert.False(grid.GetChild(1).Find("iconTxt").gameObject.activeSelf);
        Assert.False(PlayerPrefs.HasKey("LevelData"));
        Click("LevelUI/bg/closeBtn");
        Assert.NotNull(Ui("LoginUI"));
    }

    [Fact]
    public void EndDragHandsOnItsPointerData()
    {
        PointerEventData data = new PointerEventData();
        PointerEventData got = null;
        UIEventListener listener = UIEventListener.Get(new GameObject("piece"));
        listener.onEndDrag = (go, eventData) => got = eventData;
        listener.OnEndDrag(data);
        Assert.Same(data, got);
    }
}
