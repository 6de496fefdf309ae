/*
 * Drives the game from typed commands. Start loads scene 0 and runs a second of frames. Run splits
 * a line into words, handles its own verbs or calls a named method by reflection, and usually lets
 * a second pass afterwards. Screen turns scene and run state into text and drains the log. Every
 * frame goes through Engine.Frame with the fixed Step, and quit is shared with Program's reading
 * loop.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using GooglePlayGames;
using UnityEngine;

/// <summary>
/// Does the engine's part: loads the scene, runs its frames at a fixed step, and turns typed
/// commands into taps, waits, clicks and the platform's answers.
/// </summary>
public static class Host
{
    public const float Step = 1f / 30f;
    public static bool quit;

    /// <summary>Loads scene 0 and runs it for a moment, as the app's start.</summary>
    public static void Start()
    {
        // Must come before LoadScene: it puts Scene.Build in SceneManager.scenes[0], the index
        // loaded below.
        Scene.Register();
        quit = false;
        Time.timeScale = 1f;
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        Wait(1f);
    }

    /// <summary>Runs frames, as fast as they go, or paced to the clock where a background task needs the time.</summary>
    public static void Wait(float seconds, bool paced = false)
    {
        // Half a step of slack absorbs float drift in t. Wait(0.2f) runs 6 frames, since t=5/30 is
        // below 0.2-1/60 and t=6/30 is not; zero or negative seconds run none.
        for (float t = 0; t < seconds - Step / 2; t += Step)
        {
            Engine.Frame(Step);
            if (paced) System.Threading.Thread.Sleep(TimeSpan.FromSeconds(Step));
        }
    }

    /// <summary>Runs one command line; returns what went wrong, or null.</summary>
    public static string Run(string line)
    {
        // A word is either a double-quoted span, kept without its quotes, or a run of non-space
        // characters: push 3 "Hi there" gives push, 3, Hi there.
        var words = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToList();
        if (words.Count == 0) return null;
        string verb = words[0];
        var args = words.Skip(1).ToList();
        try
        {
            switch (verb)
            {
                case "quit": quit = true; return null;
                case "wait": Wait(float.Parse(args[0], CultureInfo.InvariantCulture)); return null;
                case "click": Click(float.Parse(args[0], CultureInfo.InvariantCulture), float.Parse(args[1], CultureInfo.InvariantCulture)); break;
                case "push":
                    // Everything after the number is rejoined and split at '|': push 2 Hello |
                    // Come back gives title Hello and message Come back; with no bar the message
                    // is empty.
                    string[] text = string.Join(" ", args.Skip(1)).Split('|');
                    PushService.Deliver(text[0].Trim(), text.Length > 1 ? text[1].Trim() : "", int.Parse(args[0]));
                    break;
                case "quests": PlayGamesPlatform.Instance.Quests.Choose(args[0], args[1]); break;
                case "permission": com.ralvetro.unitynative.Permission.nextAnswer = args[0]; return null;
                case "task":
                    // The paced second lets the task finish on the frame loop; a task longer than
                    // about a second may outlast this command.
                    new SleepTask { seconds = float.Parse(args[0], CultureInfo.InvariantCulture) }.Execute();
                    Wait(1f, true);
                    return null;
                default:
                    string error = Call(verb, args);
                    if (error != null) return error;
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is OverflowException)
        {
            // Missing arguments throw ArgumentOutOfRangeException, which is an ArgumentException,
            // so they land here too, as do bad numbers, unknown enum names and unknown GameObject
            // names from Parse.
            return "bad argument: " + line;
        }
        Wait(1f);
        return null;
    }

    /// <summary>
    /// Presses at (x, y) for one frame, holds for 0.2 s, then releases for one frame; each flag is
    /// cleared after its frame so the game sees each edge exactly once.
    /// </summary>
    static void Click(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.buttonDown = true;
        Engine.Frame(Step);
        Input.buttonDown = false;
        Wait(0.2f);
        Input.buttonUp = true;
        Engine.Frame(Step);
        Input.buttonUp = false;
    }

    /// <summary>
    /// "Class.Method args": a public static method, or one of the scene's component of that class
    /// (the one on the object named by a last "@name" argument, else the first found).
    /// </summary>
    static string Call(string verb, List<string> args)
    {
        int dot = verb.LastIndexOf('.');
        if (dot < 0) return "unknown command: " + verb;
        string className = verb.Substring(0, dot), methodName = verb.Substring(dot + 1);
        // A trailing @Name picks the object and is removed before the argument count is matched.
        string objectName = args.Count > 0 && args[^1].StartsWith("@") ? args[^1].Substring(1) : null;
        if (objectName != null) args.RemoveAt(args.Count - 1);
        var type = typeof(Localize).Assembly.GetTypes().FirstOrDefault(t => t.Name == className);
        // Takes the first public static or instance method of that name whose parameters accept
        // the count: at least the required ones, at most all of them.
        var method = type?.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance).FirstOrDefault(m =>
            m.Name == methodName && args.Count <= m.GetParameters().Length && args.Count >= m.GetParameters().Count(p => !p.IsOptional));
        if (method == null) return "no method " + verb + " taking " + args.Count + " argument(s)";
        object target = null;
        if (!method.IsStatic)
        {
            // Inactive objects are included, but OrderBy puts those active in the hierarchy first
            // and keeps found order among equals.
            target = UnityEngine.Object.FindObjectsOfType<Component>(true)
                .Where(c => type.IsInstanceOfType(c) && (objectName == null || c.name == objectName))
                .OrderBy(c => !c.gameObject.activeInHierarchy).FirstOrDefault();
            if (target == null) return "no " + className + " in the scene";
        }
        var parameters = method.GetParameters();
        var values = parameters.Select((p, i) => i < args.Count ? Parse(args[i], p.ParameterType) : p.DefaultValue).ToArray();
        try
        {
            object result = method.Invoke(target, values);
            if (method.ReturnType != typeof(void)) Debug.Log("returned: " + (result is IEnumerable<UnityEngine.Object> objects
                ? (objects.Any() ? string.Join(", ", objects.Select(o => o.name)) : "none") : result));
        }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        // An exception thrown inside the method is logged, not returned, so the command still gets
        // its second of frames.
        return null;
    }

    /// <summary>
    /// Strings pass as given, enums by case-insensitive name, GameObjects by Find, throwing when
    /// none matches, and the rest by Convert in invariant culture.
    /// </summary>
    static object Parse(string text, Type type) =>
        type == typeof(string) ? text
        : type.IsEnum ? Enum.Parse(type, text, true)
        : type == typeof(GameObject) ? GameObject.Find(text) ?? throw new ArgumentException(text)
        : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);

    /// <summary>What the screen shows now, then the lines logged since the last call.</summary>
    public static List<string> Screen()
    {
        var lines = new List<string>();
        if (Navigation.Instance) lines.Add("page: " + Navigation.Instance.currentPage.name);
        foreach (var text in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>())
            if (text.text != "") lines.Add(text.name + ": " + text.text);
        foreach (var text in UnityEngine.Object.FindObjectsOfType<TextMesh>())
            lines.Add(text.name + ": " + text.text.Replace("\n", "\\n"));
        lines.Add("shown: " + string.Join(", ", Scene.visuals.Where(g => g && g.activeInHierarchy).Select(g => g.name)));
        if (Notification.isOpened) lines.Add("pop-up: " + Notification.Instance.CURRENT_ACTION +
            (Notification.Instance.UICharacterImage.activeSelf ? ", character " + Notification.Instance.characterImage.sprite?.name : ""));
        lines.Add("balance: " + PlayerPrefs.GetInt("vc"));
        if (CameraView.Instance) lines.Add("camera: " + CameraView.Instance.transform.position);
        foreach (var billboard in UnityEngine.Object.FindObjectsOfType<Billboard>()) lines.Add("billboard: " + billboard.transform.forward);
        foreach (var saw in UnityEngine.Object.FindObjectsOfType<MoveX>()) lines.Add("saw: " + saw.transform.position);
        if (CharacterRotation.Instance) lines.Add("preview: " + CharacterRotation.Instance.characterTransform.rotation.eulerAngles);
        if (GlobalData.isInGamePlay)
        {
            lines.Add("run: score " + ScoreManager.score + (GlobalData.isInTutorial ? ", tutorial" : "") +
                (GlobalData.isInBonusRound ? ", bonus round" : "") + (GlobalData.isGameOver ? ", game over" : ""));
            // For each platform, the name of its first active child, or - when none is active.
            lines.Add("platforms: " + string.Join(", ", GameManager.Instance.platformPool.objects.Select(p =>
                p.transform.Cast<Transform>().FirstOrDefault(c => c.gameObject.activeSelf)?.name ?? "-")));
            foreach (var o in ObstacleController.Instance.obstacleList)
                lines.Add("obstacle " + o.type + " at " + o.mesh.transform.position);
        }
        // Locked because a background task logs from another thread; clearing makes the next call
        // show only newer lines.
        lock (Debug.lines)
        {
            lines.AddRange(Debug.lines);
            Debug.lines.Clear();
        }
        return lines;
    }
}
