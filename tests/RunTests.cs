/*
 * Drives the running game through text commands and simulated frames, then checks the screen lines
 * and the live singletons. Each test inherits a fresh start from SceneTest. It then issues
 * commands with Do, which returns the screen and log, or advances time with Engine.Frame and
 * Host.Wait and reads game objects directly. The local Shown helper reads which child of a
 * platform is active, while the inherited Shown overload picks a screen line.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : SceneTest
{
    /// <summary>
    /// Returns the one active child of the platform, or null when none is active; SingleOrDefault
    /// throws if two children are active, so a platform showing two items at once fails the test.
    /// </summary>
    static GameObject Shown(PlatformView platform) =>
        platform.transform.Cast<Transform>().Select(c => c.gameObject).SingleOrDefault(c => c.activeSelf);

    [Fact]
    public void PlayPlayInstantAndBonusRoundStartRuns()
    {
        // Play from the menu starts the tutorial, not a plain run, and the returned screen also
        // holds the analytics lines logged on the way.
        var screen = Do("UIButton.Play");
        Assert.True(GlobalData.isInGamePlay && GlobalData.isInTutorial);
        Assert.Contains("Score: 0", screen);
        Assert.Contains("Analytics: Game_Mode {mode: Tutorial}", screen);
        Assert.Contains("Analytics: Played_With_Character_ {name: Panda}", screen);
        var stairs = EnvironmentController.Instance.environments[EnvironmentController.Instance.index].stairMesh;
        // Every pooled platform must hold the very mesh instance of the selected environment's
        // stairs, since Assert.Same compares references.
        Assert.All(GameManager.Instance.platformPool.objects, p => Assert.Same(stairs, p.GetComponent<PlatformView>().mesh.mesh));
        Assert.Contains("TutorialRight", Shown(Do("AnimationEvents.SwitchTutorial")));
        Do("UIButton.PlayInstant");
        Assert.False(GlobalData.isInTutorial);
        // A bonus round turns every listed platform into a ruby.
        Assert.Contains("platforms: Ruby, Ruby, Ruby, Ruby, Ruby, Ruby, Ruby, Ruby", Do("UIButton.BonusRound"));
        Assert.Contains("GameOverScore: 12", Do("UIGameOverScore.UpdateCurrentScore 12"));
    }

    [Fact]
    public void PlatformsFollowTheirRules()
    {
        Do("UIButton.PlayInstant");
        // The first pooled platform is reused by every loop below; right after PlayInstant it
        // shows nothing.
        var platform = GameManager.Instance.platformPool.objects[0].GetComponent<PlatformView>();
        Assert.Null(Shown(platform));

        // Score is fixed at 3 so every draw happens under the same score; last starts at -100 so
        // the first hazard passes the spacing check, as 0 - (-100) = 100 > 5.
        ScoreManager.score = 3;
        int last = -100;
        for (int i = 0; i < 300; i++)
        {
            platform.Enable();
            var shown = Shown(platform);
            // Hazards must be more than five platforms apart: hazards at draws 10 and 16 pass,
            // while 10 and 15 fail.
            if (shown != null && new[] { "Blade", "Laser", "Spike" }.Contains(shown.name))
            {
                Assert.True(i - last > 5, "a hazard " + (i - last) + " platforms after the last");
                last = i;
            }
        }

        foreach (bool inMode in new[] { true, false })
        {
            PlayerView.Instance.isInShieldMode = inMode;
            // With shieldCount primed at 15, this redraws while a ruby comes up, so the asserts
            // only see draws that are not rubies.
            do
            {
                PlatformView.shieldCount = 15;
                platform.Enable();
            } while (Shown(platform)?.name == "Ruby");
            // In shield mode no shield may appear and the counter moves on to 16; outside it a
            // shield appears and the counter resets to 0.
            Assert.Equal(!inMode, Shown(platform)?.name == "Shield");
            Assert.Equal(inMode ? 16 : 0, PlatformView.shieldCount);
        }
    }

    [Fact]
    public void ObstaclesHopDownTheStairsAndGoBackToThePoolOffScreen()
    {
        Do("UIButton.PlayInstant");
        var controller = ObstacleController.Instance;
        Assert.Equal(3, controller.currentActiveObstacles);
        // Landings are recorded for every obstacle except the zigzag, which is tracked by its two
        // halves instead.
        var hopping = controller.obstacleList.Where(o => o.type != ObstacleType.ZIG_ZAG).ToList();
        var landings = hopping.ToDictionary(o => o, o => new List<(Vector3 at, float up)>());
        var gone = new HashSet<Obstacle>();
        var zigZag = controller.obstacleList.Single(o => o.type == ObstacleType.ZIG_ZAG);
        var line = zigZag.GetComponent<LineDraw>().lineRenderer;
        bool recycled = false;
        int leaps = 0;
        for (int frame = 0; frame < 150; frame++)
        {
            // Positions are taken before the frame so the checks below can compare them with the
            // positions after it.
            Vector3 half1 = zigZag.ob1.transform.localPosition, half2 = zigZag.ob2.transform.localPosition, world1 = zigZag.ob1.transform.position;
            bool listed = controller.obstacleList.Contains(zigZag);
            var inUse = controller.obstacleList.ToList();
            Engine.Frame(Host.Step);
            // Only while the zigzag stays listed across the frame: at most one half may move per
            // frame, leaps counts frames where one did, and the line's first point must equal
            // ob1's world position from before the frame.
            if (listed && controller.obstacleList.Contains(zigZag))
            {
                Assert.True(half1 == zigZag.ob1.transform.localPosition || half2 == zigZag.ob2.transform.localPosition);
                if (half1 != zigZag.ob1.transform.localPosition || half2 != zigZag.ob2.transform.localPosition) leaps++;
                Assert.Equal(world1, line.GetPosition(0));
            }
            foreach (var o in hopping.Where(o => !gone.Contains(o)))
            {
                Vector3 p = o.transform.position;
                var list = landings[o];
                // A landing is a position where y equals z within 1e-4, on the stair diagonal; a
                // resting obstacle is recorded once, with the y of its mesh's rotated up vector.
                if (System.Math.Abs(p.y - p.z) < 1e-4f && (list.Count == 0 || list[^1].at != p))
                    list.Add((p, (o.mesh.transform.localRotation * Vector3.up).y));
            }
            // An obstacle in use before the frame and inactive in the pool now was freed this
            // frame; it must be below the screen's bottom edge, and the controller's count and
            // list must match those still active.
            foreach (var freed in inUse.Where(o => !controller.pool.ActiveSelfInScope(o.gameObject)))
            {
                recycled = true;
                gone.Add(freed);
                Assert.True(CameraView.mainCamera.WorldToScreenPoint(freed.mesh.transform.position).y < 0);
                int left = inUse.Count(o => controller.pool.ActiveSelfInScope(o.gameObject));
                Assert.Equal(left, controller.currentActiveObstacles);
                Assert.Equal(left, controller.obstacleList.Count);
            }
        }
        Assert.True(recycled);
        // More than 60 leaps in 150 frames, and at the end the halves sit at local x -1 and 1.
        Assert.True(leaps > 60);
        Assert.Equal(new[] { -1f, 1f }, new[] { zigZag.ob1.transform.localPosition.x, zigZag.ob2.transform.localPosition.x });
        foreach (var (o, list) in landings)
        {
            Assert.True(list.Count > 3);
            for (int i = 1; i < list.Count; i++)
            {
                // Each landing is exactly 2 lower than the previous one; jumping obstacles keep
                // their x and flip their up vector on every landing, and random-rotation ones must
                // land on more than one x.
                Assert.Equal(-2f, list[i].at.y - list[i - 1].at.y, 3);
                if (o.type == ObstacleType.JUMPING)
                {
                    Assert.Equal(list[0].at.x, list[i].at.x);
                    Assert.Equal(-list[i - 1].up, list[i].up, 3);
                }
            }
            if (o.type == ObstacleType.RANDOM_ROTATION) Assert.True(list.Select(l => l.at.x).Distinct().Count() > 1);
        }
    }

    [Fact]
    public void TheWorldMoves()
    {
        var player = PlayerView.Instance.transform;
        var rig = CameraView.Instance.transform;
        player.position = new Vector3(3, -4, -4);
        Host.Wait(4f);
        // The rig takes the player's y and z but keeps x at 0, and after game over it stops
        // following.
        Assert.Equal(new Vector3(0, -4, -4), rig.position);
        GlobalData.isGameOver = true;
        player.position = new Vector3(0, -9, -9);
        Host.Wait(1f);
        Assert.Equal(new Vector3(0, -4, -4), rig.position);

        var billboard = UnityEngine.Object.FindObjectsOfType<Billboard>()[0].transform;
        Assert.Equal((CameraView.mainCamera.transform.position - billboard.position).normalized, billboard.forward);

        var saw = UnityEngine.Object.FindObjectsOfType<MoveX>()[0];
        var xs = new List<float>();
        // Over 300 frames the saw must reach both maxX and -maxX, overshooting by at most 0.02.
        for (int i = 0; i < 300; i++) { Engine.Frame(Host.Step); xs.Add(saw.transform.localPosition.x); }
        Assert.InRange(xs.Max(), saw.maxX, saw.maxX + 0.02f);
        Assert.InRange(xs.Min(), -saw.maxX - 0.02f, -saw.maxX);

        var preview = CharacterRotation.Instance.characterTransform;
        Quaternion start = preview.localRotation;
        Host.Wait(0.9f);
        // After 0.9 seconds the preview has turned a quarter turn, so its forward, taken relative
        // to the start rotation, points along +x.
        Assert.True((new Vector3(1, 0, 0) - Quaternion.Inverse(start) * preview.localRotation * Vector3.forward).magnitude < 1e-3f);
    }
}
