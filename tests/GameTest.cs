using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using ZenFulcrum.Track;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from empty saved values and reset statics, then plays through the example's
/// command runner; Play returns what the game printed.
/// </summary>
public abstract class GameTest {
    protected GameTest() {
        PlayerPrefs.saved.Clear();
        LevelSelection.selectedLevel = 0;
        CoasterSlection.currentCoaster = 0;
        GameManager.gameIsActive = false;
        GameManager.gameIsPause = false;
        GameManager.levelScore = 0;
        Time.timeScale = 1;
        GoogleIAB.paysForTest = false;
        Advertisement.ready = true;
        Advertisement.result = ShowResult.Finished;
    }

    protected static string Play(params string[] lines) {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try {
            Array.ForEach(lines, Commands.Run);
        } finally {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>
    /// Loads the level and plays its 6 s intro.
    /// </summary>
    protected static void StartLevel(int level) {
        LevelSelection.selectedLevel = level;
        Play("load Level" + level, "wait 6.2");
    }

    protected static string Scene => Application.loadedLevelName;

    protected static bool Shown(string name) => GameObject.Find(name) != null;

    protected static string Text(string name) => Get<Text>(name).text;

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
