using UnityEngine;
using com.ralvetro.services.Analytics;
using com.ralvetro.services.PushNotificationService;

/// <summary>
/// Starts, revives and resumes the runs.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    /// <summary>
    /// The stairs' platforms; each run puts them all in use.
    /// </summary>
    public Pool platformPool;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        PushNotificationHandler.Init();
    }

    /// <summary>
    /// Starts a run with the tutorial.
    /// </summary>
    public void DoPlay()
    {
        StartRun("Tutorial", true, false);
    }

    public void DoInstantPlay()
    {
        StartRun("Instant", false, false);
    }

    public void DoBonusPlay()
    {
        StartRun("Bonus", false, true);
    }

    /// <summary>
    /// Goes on with the run after game over.
    /// </summary>
    public void DoRevive()
    {
        GlobalData.isGameOver = false;
        GlobalData.isInGamePlay = true;
    }

    public void DoResume()
    {
        Time.timeScale = 1f;
        GlobalData.isInPause = false;
    }

    private void StartRun(string mode, bool isTutorial, bool isBonusRound)
    {
        GlobalData.isInTutorial = isTutorial;
        GlobalData.isInBonusRound = isBonusRound;
        GlobalData.isInGamePlay = true;
        GlobalData.isGameOver = false;
        ScoreManager.score = 0;
        UIGamePlayScore.UpdateCurrentScore(ScoreManager.score);
        foreach (GameObject platform in platformPool.objects)
        {
            platformPool.SetActiveInScope(platform, true);
        }
        AnalyticsService.ReportGameMode(mode);
        AnalyticsService.ReportPlayWithCharacter(PlayerPrefs.GetString(PurchaseManager.CHARACTER_KEY, PurchaseManager.Instance.items[0].name));
    }
}
