using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh at scene 0 as the host does, with cleared PlayerPrefs, and
/// presses buttons as the host presses them. What the game prints is kept for the test to read.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter printed = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(printed);
        PlayerPrefs.DeleteAll();
        LevelSelection.adsCounter = 0;
        Advertisement.ready = true;
        UnityPurchasing.paysForTests = false;
        Program.Start();
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Command(command);
        }
    }

    /// <summary>
    /// From the splash to the main menu (1), level selection (2) or gun selection (3).
    /// </summary>
    protected static void WalkTo(int scene)
    {
        Run("wait 3");
        if (scene >= 2)
            Run("MyMainMenu.Play", "wait 1");
        if (scene == 3)
            Run("LevelSelection.LoadTheLevel 3", "wait 1");
    }

    /// <summary>
    /// Leaves level selection for the main menu and plays again; returns what that printed.
    /// </summary>
    protected string Reenter()
    {
        printed.GetStringBuilder().Clear();
        Run("LevelSelection.LoadTheLevel 1", "wait 1", "MyMainMenu.Play", "wait 1");
        return Printed;
    }

    protected string Printed { get { return printed.ToString(); } }

    protected static int Scene { get { return SceneManager.GetActiveScene().buildIndex; } }

    /// <summary>
    /// The scene's object of that name: the host names each after the field that it fills.
    /// </summary>
    protected static GameObject Named(string name)
    {
        return PlayerLoop.objects.Find(o => o.name == name);
    }

    protected static bool Shown(string name)
    {
        return Named(name).activeSelf;
    }

    protected static string TextOf(string name)
    {
        return Named(name).GetComponent<Text>().text;
    }

    protected static bool Interactable(int mission)
    {
        return Named("Buttons[" + mission + "]").GetComponent<Button>().interactable;
    }

    protected static int Pref(string key)
    {
        return PlayerPrefs.GetInt(key);
    }
}
