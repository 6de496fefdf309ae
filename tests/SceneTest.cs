using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh, with its own saved settings, through the example's scene
/// and commands.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", System.Guid.NewGuid().ToString());
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        GlobalData.isGameOver = GlobalData.isInGamePlay = GlobalData.isInBonusRound = GlobalData.isInTutorial = GlobalData.isInPause = false;
        ScoreManager.score = 0;
        Random.InitState(1);
        Host.Start();
        Host.Screen();
    }

    /// <summary>Runs a command as the example does; returns the screen and the log after it.</summary>
    protected static List<string> Do(string command)
    {
        Assert.Null(Host.Run(command));
        return Host.Screen();
    }

    protected static string Shown(List<string> screen) => screen.Single(l => l.StartsWith("shown: "));

    protected static void Close()
    {
        Notification.Instance.ClosePopUp();
        Host.Wait(1f);
        Host.Screen();
    }
}
