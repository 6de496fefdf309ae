/*
 * Drives the game's menus the way a player would and checks the result: language choice, every
 * pop-up type and its submit action, page navigation and scene reloads, sound toggling, rubies and
 * the character store. Each test sets state through the game's static flags, singletons and
 * PlayerPrefs, advances simulated time with Host.Wait, and asserts on the lines of Host.Screen or
 * on saved preferences. Calling Host.Start in the middle of a test checks what a restart keeps,
 * which the assertions tie to values saved in PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class LanguageTests : SceneTest
{
    /// <summary>
    /// The culture is set before the preferences are cleared and the game starts, so the language
    /// comes from the system culture with no saved choice in the way.
    /// </summary>
    static List<string> StartIn(string culture)
    {
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        PlayerPrefs.DeleteAll();
        Host.Start();
        return Host.Screen();
    }

    [Fact]
    public void SystemLanguageUntilOneIsChosenAndTheChoiceIsKept()
    {
        // fr-FR walks up to the neutral fr culture, whose English name "French" parses to
        // SystemLanguage.French, so the menu starts in French.
        Assert.Contains("play: Jouer", StartIn("fr-FR"));
        Do("Localize.ChangeLanguage German");
        Assert.Contains("play: Spielen", Do("UIButton.ReloadScene"));
        // The German label after a restart shows that the chosen language was saved, not just
        // applied to the running scene.
        Host.Start();
        Assert.Contains("play: Spielen", Host.Screen());
    }

    [Fact]
    public void UnlistedSystemLanguageGivesEnglishAndLabelsFollowTheirRules()
    {
        // Finnish has no SystemLanguage member, so systemLanguage gives Unknown, and the menu is
        // expected to fall back to English.
        var screen = StartIn("fi-FI");
        Assert.Contains("play: Play", screen);
        // The C# literal holds a backslash followed by n, so the label is expected to show the
        // escape as two characters, not a real line break.
        Assert.Contains("tap_to_play: Tap\\nto play", screen);
        // An unknown key gives an empty string, not the key and not null.
        Assert.Equal("", Localize.Instance.GetTextValue("no_such_key"));
        Assert.Equal("Play", Localize.Instance.GetTextWithVariableKey("play"));
    }
}

public class PopUpTests : SceneTest
{
    [Fact]
    public void EachTypeShowsItsImageAndButtons()
    {
        // Each row gives the image expected first among the shown items and the button lines in
        // screen order, joined with "|".
        var expected = new (Notification.TYPE type, string image, string buttons)[]
        {
            (Notification.TYPE.ERROR, "ErrorImage", "Button2Text: OK"),
            (Notification.TYPE.SUCCESS, "SuccessImage", "Button2Text: OK"),
            (Notification.TYPE.RATE, "RateImage", "Button0Text: Yes|Button1Text: Later"),
            (Notification.TYPE.REVIVAL, "RevivalImage", "Button0Text: Resume|Button1Text: No"),
            (Notification.TYPE.COIN_REVIVAL, "CoinRevivalImage", "Button0Text: Resume|Button1Text: No"),
            (Notification.TYPE.ERROR_REVIVAL, "ErrorImage", "Button2Text: OK"),
            (Notification.TYPE.PAUSE, "PauseImage", "Button2Text: OK"),
            (Notification.TYPE.WOW, "WowImage", "Button1Text: No"),
            (Notification.TYPE.EXIT, "ErrorImage", "Button0Text: Yes|Button1Text: No"),
            (Notification.TYPE.CHARACTER_UNLOCK, "CharacterImage", "Button2Text: OK"),
            (Notification.TYPE.RUBY, "RubyImage", "Button2Text: OK"),
        };
        foreach (var (type, image, buttons) in expected)
        {
            var screen = Do("Notification.OpenPopUp Title \"A text\" " + type);
            Assert.Contains("Description: A text", screen);
            Assert.StartsWith("shown: " + image + ", ", Shown(screen));
            Assert.Equal(buttons, string.Join("|", screen.Where(l => l.StartsWith("Button"))));
            // Closing after each row lets the next OpenPopUp start from a closed pop-up.
            Close();
        }
    }

    [Fact]
    public void SubmitDoesEachTypesAction()
    {
        GlobalData.isGameOver = true;
        Do("Notification.OpenPopUp Revive Watch REVIVAL");
        Assert.Contains("Ad: video played", Do("Notification.Submit"));
        Assert.False(GlobalData.isGameOver);

        GlobalData.isGameOver = true;
        // With 30 rubies and a balance of 5 after submitting, the coin revival costs 25.
        Store.Give("vc", 30);
        Do("Notification.OpenPopUp Revive Pay COIN_REVIVAL");
        Assert.Contains("balance: 5", Do("Notification.Submit"));
        Assert.False(GlobalData.isGameOver);

        // A pause pop-up is opened as the game would open it, with time stopped and the pause flag
        // set; submitting must restore both and close the pop-up.
        Time.timeScale = 0;
        GlobalData.isInPause = true;
        Do("Notification.OpenPopUp Pause Paused PAUSE");
        Do("Notification.Submit");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(GlobalData.isInPause || Notification.isOpened);

        Do("Notification.OpenPopUp Exit Leave? EXIT");
        Assert.Contains("Application.Quit", Do("Notification.Submit"));
    }

    [Fact]
    public void ReviveButtonWatchesAnAdAndRevives()
    {
        GlobalData.isGameOver = true;
        Assert.Contains("Ad: video played", Do("UIButton.Revive"));
        Assert.False(GlobalData.isGameOver);
    }

    [Fact]
    public void SubmitDuringTheOpeningFadeClosesAfterIt()
    {
        Notification.Instance.OpenPopUp("Title", "Text", Notification.TYPE.SUCCESS);
        // The submit comes while the opening fade is still running; the pop-up stays open until
        // the fade ends and then closes without a second submit.
        Notification.Instance.Submit();
        Assert.True(Notification.isOpened);
        Host.Wait(1f);
        Assert.False(Notification.isOpened);
    }

    [Fact]
    public void ClosingResumesReloadsAndPushesTheRateCount()
    {
        var old = Notification.Instance;
        Time.timeScale = 0;
        GlobalData.isInGamePlay = true;
        // The final true asks ClosePopUp to reload the scene, which is why a new Notification
        // instance exists after the wait.
        Notification.Instance.OpenPopUp("Rate", "Rate us?", Notification.TYPE.RATE, true);
        Notification.Instance.ClosePopUp(true);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(GlobalData.isInGamePlay);
        // After 0.2 s the progress bar is showing; after another second the reload has finished
        // and the old singleton has been replaced.
        Host.Wait(0.2f);
        Assert.Contains("ProgressBar", Shown(Host.Screen()));
        Host.Wait(1f);
        Assert.NotSame(old, Notification.Instance);
        Assert.Equal(CONSTRAIN.RATE_GAME_PLAY_COUNT, PlayerPrefs.GetInt("rate_at_gameplay_key"));
    }

    [Fact]
    public void WowIsOfferedOncePerInstallPastTheThreshold()
    {
        // One point below the threshold does not offer the Wow pop-up; exactly the threshold does.
        ScoreManager.score = CONSTRAIN.SCORE_TO_SHOW_WOW - 1;
        Notification.Instance.OneTimeWowPopUps();
        Assert.False(Notification.timeToShowWow);
        ScoreManager.score = CONSTRAIN.SCORE_TO_SHOW_WOW;
        Notification.Instance.OneTimeWowPopUps();
        Assert.True(Notification.timeToShowWow);
        // After a restart the same call no longer sets the flag, even with the score still at the
        // threshold.
        Host.Start();
        Notification.Instance.OneTimeWowPopUps();
        Assert.False(Notification.timeToShowWow);
    }
}

public class PageTests : SceneTest
{
    /// <summary>
    /// Added to the language page prefab, it records the page messages in order; it never calls the
    /// isFinished callback it receives.
    /// </summary>
    class Receiver : MonoBehaviour
    {
        public readonly List<string> messages = new List<string>();
        void OnUIEnable() => messages.Add("enable");
        void OnUIDisabling(Action<bool> isFinished) => messages.Add("disabling");
    }

    [Fact]
    public void PagesShowAndBackReturns()
    {
        var receiver = UI.Instance.languagePrefab.AddComponent<Receiver>();
        Assert.Contains("page: LanguagePage", Do("UIButton.LanguagePage"));
        Assert.Contains("Sound: ButtonSound", Do("UIButton.Back"));
        // The page gets the enable message when shown and the disabling message when Back leaves
        // it.
        Assert.Equal(new[] { "enable", "disabling" }, receiver.messages);
        Assert.Contains("page: Menu", Do("UIButton.Back"));
        Do("UIButton.Purchase");
        // Back from the fortune page returns to the purchase page it was opened from, not to the
        // menu.
        Assert.Contains("page: FortunePage", Do("UIButton.Fortune"));
        Assert.Contains("page: PurchasePage", Do("UIButton.Back"));
    }

    [Fact]
    public void ReplayReloadsThroughTheProgressBarAndTheNewSceneTakesOver()
    {
        var old = GameManager.Instance;
        UnityEngine.Object.FindObjectsOfType<UIButton>()[0].Replay();
        Assert.True(Navigation.Instance.isInLoading);
        Host.Wait(0.2f);
        Assert.Contains("ProgressBar", Shown(Host.Screen()));
        Host.Wait(1f);
        // The old GameManager was destroyed by the scene load, so it now converts to false.
        Assert.False(old);
        Assert.True(GameManager.Instance);
        Assert.False(Navigation.Instance.isInLoading);
        // The callback hides the bar as soon as it is shown; after a second the canvas must be
        // inactive and the panel fully faded.
        Notification.Instance.ShowProgressBar(_ => Notification.Instance.HideProgressBar());
        Host.Wait(1f);
        Assert.False(Notification.Instance.canvas.activeSelf);
        Assert.True(Notification.Instance.NotificationPanel.color.a <= 0);
    }

    [Fact]
    public void ToggleButtonSlidesOneSetOutAndTheOtherIn()
    {
        var toggler = UnityEngine.Object.FindObjectsOfType<UIButtonSetToggler>()[0];
        toggler.ToggleButton();
        Host.Wait(0.1f);
        Assert.True(toggler.set1.activeSelf && toggler.set2.activeSelf);
        // The second toggle comes while the first slide is still running; once both slides end,
        // set1 is hidden 200 units below and set2 is back at rest.
        toggler.ToggleButton();
        Host.Wait(0.3f);
        Assert.False(toggler.set1.activeSelf);
        Assert.Equal(new Vector3(0, -200, 0), toggler.set1.transform.localPosition);
        Assert.Equal(Vector3.zero, toggler.set2.transform.localPosition);
    }
}

public class SoundTests : SceneTest
{
    [Fact]
    public void ToggleSoundSavesShowsTheIconAndSilences()
    {
        // Turning sound off shows the off icon and also silences the click of the button that
        // turned it off.
        var screen = Do("UIButton.ToggleSound");
        Assert.Contains("SoundOffIcon", Shown(screen));
        Assert.DoesNotContain("Sound: ButtonSound", screen);
        // After a restart the setting still holds: a click is silent and the off icon is shown.
        Host.Start();
        screen = Do("UIButton.PlaySound");
        Assert.DoesNotContain("Sound: ButtonSound", screen);
        Assert.Contains("SoundOffIcon", Shown(screen));
        screen = Do("UIButton.ToggleSound");
        Assert.Contains("Sound: ButtonSound", screen);
        Assert.Contains("SoundOnIcon", Shown(screen));
    }

    [Fact]
    public void BladeAndSpikeSoundsFollowTheRun()
    {
        // The spike sound plays only once a run has started.
        Assert.DoesNotContain("Sound: SpikeSound", Do("AnimationEvents.PlaySpikeSound"));
        Do("UIButton.PlayInstant");
        Assert.Contains("Sound: SpikeSound", Do("AnimationEvents.PlaySpikeSound"));
        GameManager.Instance.platformPool.objects[0].GetComponent<PlatformView>().bladeObject.SetActive(true);
        // The blade sound is expected right after SetActive, with no frame run.
        Assert.Contains("Sound: Blade", Host.Screen());
        GlobalData.isGameOver = true;
        // Setting game over and running 0.1 s of frames must stop the blade sound.
        Host.Wait(0.1f);
        Assert.Contains("Sound stopped: Blade", Host.Screen());
        Assert.DoesNotContain("Sound: SpikeSound", Do("AnimationEvents.PlaySpikeSound"));
    }
}

public class RubyTests : SceneTest
{
    [Fact]
    public void WatchAdFreeGiftAndTheWheelGiveRubies()
    {
        var screen = Do("UIButton.WatchAd 25");
        Assert.Contains("pop-up: RUBY", screen);
        Assert.Contains("RubyCount: 25", screen);
        // The ad reward of 25 is shown both in the pop-up and in the ruby counter.
        Assert.Contains("Rubies: 25", screen);
        Close();
        // The balance goes from 25 to 50, so the free gift also gives 25, and the gift records its
        // time and its first-offer flag.
        Assert.Contains("balance: 50", Do("UIButton.FreeGift"));
        Assert.True(PlayerPrefs.HasKey("incentive_time"));
        Assert.Equal(1, PlayerPrefs.GetInt("incentive_first_time_offer"));
        Close();
        Do("UIButton.Fortune");
        UIFortune.Instance.Rotate(amount => { });
        // The second spin comes while the first is still turning; the single analytics line and
        // the final balance show that only one prize is paid.
        UIFortune.Instance.Rotate(amount => { });
        Host.Wait(3f);
        screen = Host.Screen();
        // Splitting on spaces and the closing brace leaves the amount as the fourth piece of a
        // line in the same {key: value} form as the purchase analytics line.
        int won = int.Parse(screen.Single(l => l.StartsWith("Analytics: Fortune_Wheel_Won")).Split(' ', '}')[3]);
        Assert.Contains(won, UIFortune.Instance.amounts);
        Assert.Equal(50 + won, PlayerPrefs.GetInt("vc"));
    }

    [Fact]
    public void TakeOnAShortBalanceTakesNothing()
    {
        Store.Give("vc", 10);
        // A take larger than the balance fails and leaves the balance untouched; a take equal to
        // it succeeds and leaves 0.
        Assert.False(Store.Take("vc", 25));
        Assert.Equal(10, PlayerPrefs.GetInt("vc"));
        Assert.True(Store.Take("vc", 10));
        Assert.Equal(0, PlayerPrefs.GetInt("vc"));
    }

    [Fact]
    public void ItemsAreTexturedSelectedBoughtAndUnlocked()
    {
        Do("UIButton.Purchase");
        var marble = PurchaseManager.Instance.items.Single(i => i.name == "Marble");
        Assert.Same(marble.texture, marble.meshRenderer.material.mainTexture);
        var screen = Do("ItemInfo.Select @Fox");
        // Selecting a locked character with no rubies plays the not-enough-currency animation and
        // sound.
        Assert.Contains("Animator NotEnoughRubies: TriggerNotEnoughCurrency", screen);
        Assert.Contains("Sound: NotEnoughRubySound", screen);
        // Giving exactly the price makes the purchase leave a balance of 0.
        Store.Give("vc", PurchaseManager.Instance.price);
        screen = Do("ItemInfo.Select @Fox");
        Assert.Contains("balance: 0", screen);
        Assert.DoesNotContain("FoxLocker", Shown(screen));
        Assert.Contains("Analytics: Character_Purchased_ {name: Fox}", screen);
        Do("ItemInfo.Select @Panda");
        Assert.Equal("Panda", PlayerPrefs.GetString(PurchaseManager.CHARACTER_KEY));
        Assert.Same(PurchaseManager.Instance.items[0].characterRotationT, CharacterRotation.Instance.characterTransform);
        // The no-rubies state at this point is expected to give an error pop-up for the random
        // unlock.
        Assert.Contains("pop-up: ERROR, character Rabbit", Do("UIButton.UnlockRandomCharacter"));
        Host.Start();
        // After a restart the purchase page is rebuilt from saved preferences, so the first shown
        // items are the Marble locker and the sound-on icon.
        Assert.StartsWith("shown: MarbleLocker, SoundOnIcon", Shown(Do("UIButton.Purchase")));
    }
}
