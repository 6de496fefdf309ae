/*
 * Checks the game's links to outside services through the same command-driven scene: billing,
 * sharing, social and native bridges, quests, store links, push gifts, analytics, background
 * tasks, sprite buttons and a child finder. Most tests first set public state on the service
 * classes, such as granted permissions, quest state, sign-in or paid items, then issue commands
 * with Do and read the returned screen lines. Close dismisses an error pop-up between attempts, so
 * the next command starts from a clear screen.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using com.ralvetro.services.PushNotificationService;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Quests;
using ralvetro.com.nativeshare;
using UnityEngine;
using Xunit;

public class ServiceTests : SceneTest
{
    [Fact]
    public void RemoveAdAndRestoreTellThePlayerWhenUnpaid()
    {
        // An unpaid removal shows the error pop-up and stores no key; once the item is marked
        // paid, the same button logs the purchase, shows no error and stores 1.
        var screen = Do("UIButton.RemoveAd");
        Assert.Contains("Billing: .removead not paid", screen);
        Assert.Contains("Description: The purchase was not completed.", screen);
        Assert.Contains("pop-up: ERROR", screen);
        Assert.False(PlayerPrefs.HasKey(".removead"));
        Close();
        Assert.Contains("pop-up: ERROR", Do("UIButton.Restore"));
        Close();
        Billing.MarkPaid(".removead");
        screen = Do("UIButton.RemoveAd");
        Assert.Contains("Analytics: Ad_Remove_Purchased", screen);
        Assert.DoesNotContain("pop-up: ERROR", screen);
        Assert.Equal(1, PlayerPrefs.GetInt(".removead"));
    }

    [Fact]
    public void ShareAsksForThePermissionAndSharesAPng()
    {
        // Granted permissions are cleared so the share must ask; both a deny and a never answer
        // block sharing and log no Share line.
        com.ralvetro.unitynative.Permission.granted.Clear();
        foreach (string answer in new[] { "deny", "never" })
        {
            Do("permission " + answer);
            var screen = Do("UIButton.Share");
            Assert.Contains("Description: Permission to save the picture was denied.", screen);
            Assert.DoesNotContain(screen, l => l.StartsWith("Share:"));
            Close();
        }
        // Once the permission is granted, a picture of 480 by 800 is shared with its title.
        Assert.Contains(Do("UIButton.Share"), l => l.StartsWith("Share:"));
        Assert.Equal((480, 800, "Look at my score!"), (NativeShare.width, NativeShare.height, NativeShare.title));
        var again = Do("UIButton.Share");
        Assert.DoesNotContain(again, l => l.StartsWith("Android:"));
        Assert.Contains(again, l => l.StartsWith("Share:"));
    }

    /// <summary>
    /// Native entry point that returns the last achievement id as an ANSI string pointer and its
    /// progress through the out parameter.
    /// </summary>
    [DllImport("iosbridge")]
    static extern IntPtr _LastAchievement(out float progress);

    [Fact]
    public void LeaderboardAchievementsAndTheIosBridge()
    {
        Assert.Contains("Social: leaderboard UI shown", Do("UIButton.Leaderboard"));
        Assert.Contains("Social: achievements UI shown", Do("UIButton.Achievement"));
        Do("AchievementAPI.UnlockAchievement first_steps 50");
        Assert.Equal("first_steps", Marshal.PtrToStringAnsi(_LastAchievement(out float progress)));
        Assert.Equal(50f, progress);
    }

    [Fact]
    public void QuestsCountOnlySignedInAndClaimThroughQuestService()
    {
        // The first quest is reset to open with an unclaimed milestone, counted events are cleared
        // and the local user is signed out.
        var quest = PlayGamesPlatform.Instance.Quests.quests[0];
        quest.State = QuestState.Open;
        ((QuestMilestone)quest.Milestone).claimed = false;
        PlayGamesPlatform.Instance.Events.counts.Clear();
        Social.localUser.authenticated = false;
        try
        {
            Do("AQuestService.SendQuestEvent e_stairs 10");
            Assert.Empty(PlayGamesPlatform.Instance.Events.counts);
            Assert.DoesNotContain("Play Games: quests UI shown", Do("UIButton.OpenQuest"));
        }
        finally { Social.localUser.authenticated = true; }
        Assert.Contains("Play Games: quests UI shown", Do("UIButton.OpenQuest"));
        Assert.Contains("Quest Stair runner: Success", Do("quests accept q_stairs"));
        Do("UIButton.OpenQuest");
        // Claiming before any counted events fails and leaves the balance at 0; after ten
        // signed-in events the claim raises it to 5.
        var screen = Do("quests claim m_stairs");
        Assert.Contains("Milestone m_stairs of Stair runner: MilestoneClaimFailed", screen);
        Assert.Contains("balance: 0", screen);
        Do("AQuestService.SendQuestEvent e_stairs 10");
        Do("UIButton.OpenQuest");
        Assert.Contains("balance: 5", Do("quests claim m_stairs"));
    }

    [Fact]
    public void RateYesAndMoreGamesOpenStorePages()
    {
        Do("Notification.OpenPopUp Rate Rate? RATE");
        // Submitting the rate pop-up opens the store page for this app and stores 1 so it is not
        // shown again.
        Assert.Contains("OpenURL: market://details?id=" + Application.identifier, Do("Notification.Submit"));
        Assert.Equal(1, PlayerPrefs.GetInt("rate_do_not_show"));
        Assert.Contains("OpenURL: market://search?q=pub:Ralvetro", Do("UIButton.MoreGames"));
    }

    [Fact]
    public void PushNotificationShowsAtTheNextStartAndGivesItsRubiesOnce()
    {
        // A push that arrives during play is not shown at the next start; it is shown at the first
        // start outside play.
        GlobalData.isInGamePlay = true;
        Do("push 30 Gift | Thirty rubies");
        Host.Start();
        Assert.DoesNotContain("PushTitle: Gift", Host.Screen());
        GlobalData.isInGamePlay = false;
        Host.Start();
        var screen = Host.Screen();
        Assert.Contains("PushTitle: Gift", screen);
        Assert.Contains("PushMessage: Thirty rubies", screen);
        Assert.Contains("balance: 30", screen);
        // Hiding the notice zeroes the pending amount, so a further start keeps the balance at 30
        // instead of adding again.
        Assert.DoesNotContain("PushTitle: Gift", Do("PushNotification.HideNotification"));
        Assert.Equal(0, PushNotificationHandler.amount);
        Host.Start();
        Assert.Contains("balance: 30", Host.Screen());
    }

    [Fact]
    public void ScoresAreReportedByRange()
    {
        // Scores are reported by range: 130 and 137 both report score_140, 1999 reports
        // score_2000, and 2000 reports the above-threshold event.
        Assert.Contains("Analytics: Score_Ranges {range: score_140}", Do("AnalyticsService.ReportScore 137"));
        Assert.Contains("Analytics: Score_Ranges {range: score_140}", Do("AnalyticsService.ReportScore 130"));
        Assert.Contains("Analytics: Score_Ranges {range: score_2000}", Do("AnalyticsService.ReportScore 1999"));
        Assert.Contains("Analytics: Score_Above_Threshold", Do("AnalyticsService.ReportScore 2000"));
    }

    [Fact]
    public void AdRemovalAndFacebookEventsAreReportedOncePerInstall()
    {
        // These two events are reported only the first time in an install, while any other name is
        // reported on every call.
        foreach (string name in new[] { "Ad_Remove_Purchased", "Facebook_Logged_In" })
        {
            Assert.Contains("Analytics: " + name, Do("AnalyticsService.Report " + name));
            Assert.DoesNotContain("Analytics: " + name, Do("AnalyticsService.Report " + name));
        }
        Assert.Contains("Analytics: Other", Do("AnalyticsService.Report Other"));
        Assert.Contains("Analytics: Other", Do("AnalyticsService.Report Other"));
    }

    /// <summary>
    /// Records which thread ran each half of the task and how often the finish callback ran.
    /// </summary>
    class Task : AsyncTask
    {
        public int worker, finisher, finished;
        protected override void BackgroundTask() { Thread.Sleep(50); worker = Environment.CurrentManagedThreadId; }
        protected override void OnFinishedTask() { finisher = Environment.CurrentManagedThreadId; finished++; }
    }

    [Fact]
    public void BackgroundTaskRunsOffTheLoopAndFinishesOnIt()
    {
        var task = new Task();
        task.Execute();
        Assert.NotNull(GameObject.Find("_asyncProgressObject"));
        // The background half finishes off the loop, but the finish callback waits for frames and
        // then runs once on the test's own thread, after which the progress object is gone.
        Assert.True(SpinWait.SpinUntil(() => task.IsDone, 5000));
        Assert.Equal(0, task.finished);
        Host.Wait(0.2f);
        Assert.Equal(1, task.finished);
        Assert.Equal(Environment.CurrentManagedThreadId, task.finisher);
        Assert.NotEqual(task.finisher, task.worker);
        Assert.Null(GameObject.Find("_asyncProgressObject"));
    }

    [Fact]
    public void SpriteButtonFadesWhilePressedAndClicksOnRelease()
    {
        var button = UnityEngine.Object.FindObjectsOfType<ButtonSprite>()[0];
        // A press at 240,160 fades the button toward its hover color without a click sound; the
        // sound comes only on a full click there, and not on a click at 100,700.
        Input.mousePosition = new Vector3(240, 160);
        Input.buttonDown = true;
        Engine.Frame(Host.Step);
        Input.buttonDown = false;
        Host.Wait(0.5f);
        Assert.Equal(button.hoverColor.r, button.targetGraphic.color.r, 2);
        Assert.DoesNotContain("Sound: ButtonSound", Host.Screen());
        Assert.Contains("Sound: ButtonSound", Do("click 240 160"));
        Assert.DoesNotContain("Sound: ButtonSound", Do("click 100 700"));
    }

    [Fact]
    public void FinderFindsOnlyDirectChildrenWithTheTag()
    {
        var parent = new GameObject("Parent");
        var tagged = new GameObject("Tagged") { tag = "Enemy" };
        var other = new GameObject("Other");
        var grandchild = new GameObject("Grandchild") { tag = "Enemy" };
        tagged.transform.SetParent(parent.transform);
        other.transform.SetParent(parent.transform);
        grandchild.transform.SetParent(other.transform);
        // Only the tagged direct child is returned; the tagged grandchild under another child is
        // left out.
        Assert.Equal(new[] { tagged }, Finder.FindGameObjectsWithTagInChild(parent, "Enemy"));
    }
}
