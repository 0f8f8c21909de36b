using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh through the example's host, with no saved data and no undo
/// history, and reads what it prints.
/// </summary>
public abstract class SceneTest
{
    protected readonly StringWriter output = new StringWriter();
    protected readonly Host host;

    protected SceneTest()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        CommandManager.Instance = new CommandManager();
        host = new Host();
    }

    protected Transform Ui(string path)
    {
        return GameObject.Find("Canvas").transform.Find(path);
    }

    protected void Click(string uiPath)
    {
        host.Run("click Canvas/" + uiPath);
    }

    protected void Play(int level)
    {
        Click("LoginUI/bg/startBtn");
        Click("LoginUI/bg/content/selectBtn");
        Click("LevelUI/bg/scroll/bg/grid/" + level);
    }

    protected void Move(params string[] directions)
    {
        foreach (string direction in directions)
        {
            Click("MainUI/content/" + direction + "Btn");
        }
    }

    /// <summary>
    /// The (row, column) of the first piece of that name on the map.
    /// </summary>
    protected (int, int) Cell(string piece)
    {
        Vector3 p = GameObject.Find("Map").transform.Find(piece).position;
        return ((int)Math.Round(-p.y / 0.64f), (int)Math.Round(p.x / 0.64f));
    }
}
