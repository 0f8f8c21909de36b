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
}
