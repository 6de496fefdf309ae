/*
 * Builds the game's one scene from code. Register installs Build as scene 0 on every call, but
 * sets the native-library resolver and adds the quest only once. Build creates each object and
 * component, then sets the fields the game's components read, in an order where each reference
 * exists before it is assigned. Objects made through Visual are also kept in visuals so
 * Host.Screen can report which are shown. The two pop-ups are built by their own helpers, the push
 * one by writing private fields through reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using com.ralvetro.services.PushNotificationService;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Quests;
using Services.API;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The game's one scene, built from the project's own classes with the objects and references
/// that the scene file would hold. Art is blank placeholders.
/// </summary>
public static class Scene
{
    /// <summary>Placeholder art whose being shown the screen lists by name.</summary>
    public static readonly List<GameObject> visuals = new List<GameObject>();
    /// <summary>
    /// Guards the one-time part of Register, since Host.Start calls Register on each start.
    /// </summary>
    static bool registered;

    /// <summary>Registers the scene as scene 0, the iOS bridge as "__Internal" and the game's quests.</summary>
    public static void Register()
    {
        // Set before the guard so every Register call, not only the first, points slot 0 at Build.
        SceneManager.scenes[0] = Build;
        if (registered) return;
        registered = true;
        // A resolver can be set only once per assembly, and a second call throws, hence the guard.
        // Imports of "__Internal" in the assembly holding AchievementAPI load libiosbridge.so from
        // the app's folder; IntPtr.Zero for any other name leaves the default lookup in place.
        NativeLibrary.SetDllImportResolver(typeof(AchievementAPI).Assembly, (name, assembly, path) =>
            name == "__Internal" ? NativeLibrary.Load(Path.Combine(AppContext.BaseDirectory, "libiosbridge.so")) : IntPtr.Zero);
        // Added once so repeated starts do not list the same quest twice; its milestone completes
        // at a count of 10 and carries its reward as the UTF-8 bytes of a JSON text.
        PlayGamesPlatform.Instance.Quests.quests.Add(new Quest
        {
            Id = "q_stairs", Name = "Stair runner",
            Milestone = new QuestMilestone
            {
                Id = "m_stairs", QuestId = "q_stairs", EventId = "e_stairs", TargetCount = 10,
                CompletionRewardData = System.Text.Encoding.UTF8.GetBytes("{\"bonusStars\":5}"),
            },
        });
    }

    /// <summary>
    /// Setting the parent with worldPositionStays false keeps the new object's identity local
    /// transform; active false creates it hidden.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform, false);
        g.SetActive(active);
        return g;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() =>
        Obj(name, parent, active).AddComponent<T>();

    /// <summary>
    /// Like Obj, but records the object so Screen's shown line can list it while it is active.
    /// </summary>
    static GameObject Visual(string name, GameObject parent, bool active = true)
    {
        var g = Obj(name, parent, active);
        visuals.Add(g);
        return g;
    }

    /// <summary>
    /// Writes a non-public instance field by name; a name that does not exist makes GetField return
    /// null and SetValue throw.
    /// </summary>
    static void SetPrivate(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    static void Build()
    {
        // Cleared first so a rebuilt scene lists none of the previous build's objects.
        visuals.Clear();
        var player = Add<PlayerView>("Player");
        var rig = Add<CameraView>("CameraRig");
        // The rig follows the player and is its own camera parent.
        rig.target = player.transform;
        rig.camParent = rig.gameObject;
        var camera = Add<Camera>("Main Camera", rig.gameObject);
        // The tag lets Camera.main find this camera.
        camera.gameObject.tag = "MainCamera";
        camera.transform.localPosition = new Vector3(0, 0, -10);

        var managers = Obj("Managers");
        managers.AddComponent<Localize>();
        var sound = managers.AddComponent<SoundManager>();
        sound.button = Add<AudioSource>("ButtonSound", managers);
        sound.spike = Add<AudioSource>("SpikeSound", managers);
        sound.celebrate = Add<AudioSource>("CelebrateSound", managers);
        sound.notEnoughRuby = Add<AudioSource>("NotEnoughRubySound", managers);
        var navigation = managers.AddComponent<Navigation>();
        var ui = managers.AddComponent<UI>();
        var game = managers.AddComponent<GameManager>();
        var obstacles = managers.AddComponent<ObstacleController>();
        var environments = managers.AddComponent<EnvironmentController>();
        // EnvironmentController.index starts at 0, so the stone stairs are in use until it
        // changes.
        environments.environments = new[]
        {
            new EnvironmentData { stairMesh = new Mesh { name = "StoneStairs" } },
            new EnvironmentData { stairMesh = new Mesh { name = "WoodStairs" } },
        };
        var shop = managers.AddComponent<PurchaseManager>();
        managers.AddComponent<QuestService>();
        managers.AddComponent<Permission>();
        Add<NativeActivity>("AndroidBridge");
        var buttons = Add<UIButton>("Buttons");

        BuildNotification();
        BuildPushNotification();

        // Pages
        var menu = Add<UIPage>("Menu").gameObject;
        Add<Text>("play", menu).gameObject.AddComponent<UILocalization>();
        Add<Text>("shop", menu).gameObject.AddComponent<UILocalization>();
        var tapToPlay = Add<TextMesh>("tap_to_play", menu).gameObject;
        tapToPlay.AddComponent<MeshRenderer>();
        tapToPlay.AddComponent<TextMeshLocalization>().isNewLineInstadeOfSpace = true;
        // The menu starts as the current page with an empty history, so Navigation.Back does
        // nothing at first.
        navigation.currentPage = menu;
        // These pages start inactive and unparented.
        ui.languagePrefab = Add<UIPage>("LanguagePage", null, false).gameObject;
        ui.purchasePrefab = Add<UIPage>("PurchasePage", null, false).gameObject;
        ui.fortuneWheelPrefab = Add<UIPage>("FortunePage", null, false).gameObject;
        var fortune = ui.fortuneWheelPrefab.AddComponent<UIFortune>();
        fortune.wheel = Obj("Wheel", ui.fortuneWheelPrefab).transform;

        var currency = Add<UIPurchasePageCurrency>("RubyBar");
        currency.currencyText = Add<Text>("Rubies", currency.gameObject);
        currency.notEnoughCurrency = Add<Animator>("NotEnoughRubies", currency.gameObject);

        var preview = Add<CharacterRotation>("CharacterPreview");
        var items = new List<ItemInfo>();
        // Three characters and one other item, each under the hidden purchase page with an image,
        // a locker, a model with mesh parts and a 1x1 texture named after it.
        foreach (var (name, isCharacter) in new[] { ("Panda", true), ("Fox", true), ("Rabbit", true), ("Marble", false) })
        {
            var item = Add<ItemInfo>(name, ui.purchasePrefab);
            item.isCharacter = isCharacter;
            item.characterImage = Add<Image>("Image", item.gameObject);
            item.characterImage.sprite = new Sprite { name = name };
            item.Bg = Add<Image>("Bg", item.gameObject);
            item.locker = Visual(name + "Locker", item.gameObject);
            item.character = Obj(name + "Model", item.gameObject);
            item.characterRotationT = item.character.transform;
            item.texture = new Texture2D(1, 1) { name = name };
            item.meshFilter = item.character.AddComponent<MeshFilter>();
            item.meshRenderer = item.character.AddComponent<MeshRenderer>();
            items.Add(item);
        }
        // Order matters: GameManager reports items[0].name, Panda, as the character when none is
        // saved.
        shop.items = items.ToArray();
        preview.characterTransform = items[0].characterRotationT;

        var soundButton = Add<UISound>("SoundButton");
        soundButton.soundOnIcon = Visual("SoundOnIcon", soundButton.gameObject);
        // The on icon starts shown and the off icon hidden, as with set1 and set2 and the two
        // tutorial hints below.
        soundButton.soundOffIcon = Visual("SoundOffIcon", soundButton.gameObject, false);

        var toggler = Add<UIButtonSetToggler>("ButtonSets");
        toggler.set1 = Visual("ButtonSet1", toggler.gameObject);
        toggler.set2 = Visual("ButtonSet2", toggler.gameObject, false);

        // The run's HUD
        var hud = Add<UIGamePlay>("GamePlayUI");
        hud.tutorialLeft = Visual("TutorialLeft", hud.gameObject);
        hud.tutorialRight = Visual("TutorialRight", hud.gameObject, false);
        var score = hud.gameObject.AddComponent<UIGamePlayScore>();
        score.scoreText = Add<Text>("Score", hud.gameObject);
        score.bestScoreText = Add<Text>("BestScore", hud.gameObject);
        var gameOver = Add<UIGameOverScore>("GameOverUI");
        gameOver.scoreText = Add<Text>("GameOverScore", gameOver.gameObject);
        gameOver.bestScoreText = Add<Text>("GameOverBestScore", gameOver.gameObject);

        // The world
        game.platformPool = new Pool();
        obstacles.pool = new Pool();
        var stairs = Obj("Platforms");
        // Eight steps, each one unit down and one back from the last: Platform3 sits at (0, -3,
        // -3). Every pickup and hazard child starts inactive, so Screen lists each platform as -
        // until one is turned on.
        for (int i = 0; i < 8; i++)
        {
            var platform = Add<PlatformView>("Platform" + i, stairs);
            platform.transform.localPosition = new Vector3(0, -i, -i);
            platform.mesh = platform.gameObject.AddComponent<MeshFilter>();
            platform.rubyObject = Obj("Ruby", platform.gameObject, false);
            platform.shieldObject = Obj("Shield", platform.gameObject, false);
            platform.powerObject = Obj("Power", platform.gameObject, false);
            var blade = Add<Blade>("Blade", platform.gameObject, false);
            blade.source = blade.gameObject.AddComponent<AudioSource>();
            platform.bladeObject = blade.gameObject;
            platform.spikeObject = Add<AnimationEvents>("Spike", platform.gameObject, false).gameObject;
            platform.laserObject = Obj("Laser", platform.gameObject, false);
            // StartRun turns on every platform in this pool.
            game.platformPool.objects.Add(platform.gameObject);
        }

        var obstacleRoot = Obj("Obstacles");
        // Two of each kind. ObstacleController walks its pool in this order and brings in those
        // not active in scope until maxObstacles, 3 at first, are in play.
        foreach (var type in new[] { ObstacleType.JUMPING, ObstacleType.RANDOM_ROTATION, ObstacleType.ZIG_ZAG, ObstacleType.JUMPING, ObstacleType.RANDOM_ROTATION, ObstacleType.ZIG_ZAG })
        {
            var obstacle = Add<Obstacle>(type.ToString(), obstacleRoot);
            obstacle.type = type;
            obstacle.step = 2;
            obstacle.jumpDuration = 0.5f;
            obstacle.mesh = Obj("Mesh", obstacle.gameObject);
            // A zig-zag has two meshes joined by a line: ob1 reuses the main mesh and starts at x
            // -1, while ob2 starts at x 1, one step lower and further back.
            if (type == ObstacleType.ZIG_ZAG)
            {
                obstacle.ob1 = obstacle.mesh;
                obstacle.ob2 = Obj("Mesh2", obstacle.gameObject);
                obstacle.initObPos1 = new Vector3(-1, 0, 0);
                obstacle.initObPos2 = new Vector3(1, -1, -1);
                var line = obstacle.gameObject.AddComponent<LineDraw>();
                line.transform1 = obstacle.ob1.transform;
                line.transform2 = obstacle.ob2.transform;
                line.lineRenderer = obstacle.gameObject.AddComponent<LineRenderer>();
            }
            obstacles.pool.objects.Add(obstacle.gameObject);
        }

        Add<Billboard>("Billboard").transform.position = new Vector3(0, 2, 0);
        Add<MoveX>("MovingSaw").moveDuration = 2f;
        // Its click event plays the button sound through UIButton.PlaySound; the box collider
        // gives it a 2 by 1 area around (0, -3, 0).
        var spriteButton = Add<ButtonSprite>("SpriteButton");
        spriteButton.transform.position = new Vector3(0, -3, 0);
        spriteButton.targetGraphic = spriteButton.gameObject.AddComponent<SpriteRenderer>();
        spriteButton.boxCollider = spriteButton.gameObject.AddComponent<BoxCollider>();
        spriteButton.boxCollider.size = new Vector3(2, 1, 1);
        spriteButton.normalColor = Color.white;
        spriteButton.hoverColor = new Color(0.5f, 0.5f, 0.5f);
        spriteButton.onClick = new UnityEngine.Events.UnityEvent();
        spriteButton.onClick.AddListener(buttons.PlaySound);
    }

    /// <summary>
    /// Builds the modal pop-up. The canvas starts hidden, the pop-up panel starts at zero scale,
    /// and every image is a visual so Screen shows which one a pop-up uses. The four buttons and
    /// their texts share one index in their arrays.
    /// </summary>
    static void BuildNotification()
    {
        var note = Add<Notification>("Notification");
        var canvas = Obj("Canvas", note.gameObject, false);
        note.canvas = canvas;
        note._canvas = canvas.AddComponent<Canvas>();
        note.NotificationPanel = Add<Image>("Panel", canvas);
        var popUp = Obj("PopUp", canvas);
        popUp.transform.localScale = Vector3.zero;
        note.UIParentPopUp = popUp;
        note.UIPopUpTitle = Add<Text>("Title", popUp);
        note.UIPopUpDescription = Add<Text>("Description", popUp);
        note.UIRateImage = Visual("RateImage", popUp);
        note.UIRevivalImage = Visual("RevivalImage", popUp);
        note.UICoinRevivalImage = Visual("CoinRevivalImage", popUp);
        note.UISuccessImage = Visual("SuccessImage", popUp);
        note.UIErrorImage = Visual("ErrorImage", popUp);
        note.UIPAUSEImage = Visual("PauseImage", popUp);
        note.UIWowImage = Visual("WowImage", popUp);
        note.UICharacterImage = Visual("CharacterImage", popUp);
        note.characterImage = note.UICharacterImage.AddComponent<Image>();
        note.UIRuby = Visual("RubyImage", popUp);
        note.rubyCount = Add<Text>("RubyCount", note.UIRuby);
        note.rubyParticle = note.UIRuby.AddComponent<ParticleSystem>();
        note.buttons = new GameObject[4];
        note.buttonTexts = new Text[4];
        for (int i = 0; i < 4; i++)
        {
            note.buttons[i] = Obj("Button" + i, popUp);
            note.buttonTexts[i] = Add<Text>("Button" + i + "Text", note.buttons[i]);
        }
        // The progress bar starts hidden under the canvas.
        note.UIParentProgressBar = Visual("ProgressBar", canvas, false);
        note.UIProgressBarLoading = Obj("Loading", note.UIParentProgressBar);
        note.UIProgressBarPanel = Add<Image>("ProgressPanel", note.UIParentProgressBar);
    }

    /// <summary>
    /// The pop-up root is created with a RectTransform so the cast below succeeds; every field is
    /// private, so each is set by name.
    /// </summary>
    static void BuildPushNotification()
    {
        var push = Add<PushNotification>("PushNotification");
        var components = new GameObject("PushPopUp", typeof(RectTransform));
        components.transform.SetParent(push.transform, false);
        var background = Obj("PushBackground", push.gameObject);
        SetPrivate(push, "components", components);
        SetPrivate(push, "componentRect", (RectTransform)components.transform);
        SetPrivate(push, "UITitle", Add<Text>("PushTitle", components));
        SetPrivate(push, "UIMessage", Add<Text>("PushMessage", components));
        SetPrivate(push, "giftBox", Visual("GiftBox", components));
        SetPrivate(push, "background", background);
        SetPrivate(push, "blackLayerRend", Add<Image>("BlackLayer", background));
        SetPrivate(push, "lightRend", Add<Image>("Light", background));
    }
}
