/*
 * Checks the title screen and the services it starts: music and effect sounds, which show up in
 * the output as ♪ followed by the clip name, the config tables, quitting, and how a tab-separated
 * table is parsed.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TitleTests : SceneTest
{
    [Fact]
    public void StartShowsTitlePlaysMusicAndLoadsTables()
    {
        Assert.NotNull(Ui("LoginUI"));
        Assert.Contains("♪ happy", output.ToString());
        Assert.Equal("Model/white", GameConfig.Instance.getbuildItemById("2")["Model"]);
        Assert.Equal("7-5-4-8", GameConfig.Instance.getSelectItemByLines()[1]["ModelIds"]);
    }

    [Fact]
    public void StartUnfoldsThePanelAndCloseFoldsIt()
    {
        Click("LoginUI/bg/startBtn");
        Assert.Equal(1, Ui("LoginUI/bg/content").localScale.y, 3);
        Click("LoginUI/bg/content/close");
        Assert.Equal(0, Ui("LoginUI/bg/content").localScale.y, 3);
        // Carriage returns are removed so the two sound lines match with either line ending.
        Assert.Contains("♪ misc_menu\n♪ click", output.ToString().Replace("\r", ""));
    }

    [Fact]
    public void AMissingEffectLeavesNoCarrier()
    {
        AudioManager.Instance.PlayEffect("missing");
        host.Wait(0.1);
        Assert.Null(GameObject.Find("New Game Object"));
    }

    [Fact]
    public void QuitEndsTheGame()
    {
        Click("LoginUI/bg/quitBtn");
        Assert.True(host.Quit);
    }

    [Fact]
    public void TableRowsFollowTheKeyRowAndAWrongRowEndsTheTable()
    {
        // Row 0 gives the keys and row 1 is skipped; row "3" has fewer fields than keys, so
        // reading stops there and row 4 is never found.
        GameConfigData data = new GameConfigData("Id\tName\r\ndescription\r\n1\ta\r\n2\tb\r\n3\r\n4\td\r\n", "t.txt");
        List<Dictionary<string, string>> lines = data.getLines();
        Assert.Equal(2, lines.Count);
        Assert.Equal("a", lines[0]["Name"]);
        Assert.Equal("b", data.findOne(new Dictionary<string, string> { { "Id", "2" } })["Name"]);
        Assert.Null(data.findOne(new Dictionary<string, string> { { "Id", "4" } }));
    }
}
