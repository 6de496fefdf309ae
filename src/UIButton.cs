using UnityEngine;

/// <summary>
/// User interface button.
/// </summary>
public class UIButton : MonoBehaviour
{
    /// <summary>
    /// Opens the language page.
    /// </summary>
    public void LanguagePage()
    {
        // Each handler plays the button click before acting, so the click is heard even when the
        // action changes pages.
        SoundManager.Instance.PlaySound(SoundManager.Instance.button);
        UI.Instance.Show(UI.Instance.languagePrefab, true, true, true);
    }

    /// <summary>
    /// Navigates back.
    /// </summary>
    public void Back()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.button);
        Navigation.Instance.Back();
    }

    /// <summary>
    /// Starts the bonus round.
    /// </summary>
    public void BonusRound()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.button);
        GameManager.Instance.DoBonusPlay();
    }

    /// <summary>
    /// Toggles the sound.
    /// </summary>
    public void ToggleSound()
    {
        // The click and the icon update run in the callback, after the sound state has been
        // switched; the click therefore respects the new setting.
        SoundManager.Instance.ToggleSound((bool isSoundOn)=>{

            SoundManager.Instance.PlaySound(SoundManager.Instance.button);
            UISound.CheckSound(isSoundOn);

        });
    }
    /// <summary>
    /// Play this instance.
    /// </summary>
    public void Play()
    {
        // Play starts the game first and plays the click after, unlike most handlers here.
        GameManager.Instance.DoPlay();
        SoundManager.Instance.PlaySound(SoundManager.Instance.button);
    }

    public void PlayInstant()
    {
        GameManager.Instance.DoInstantPlay();
        SoundManager.Instance.PlaySound(SoundManager.Instance.button);
    }

    /// <summary>
    /// Replay this instance.
    /// </summary>
    public void Replay()
    {
        // Scene 0 is reloaded with no click sound, unlike ReloadScene, which does the same load
        // after a click.
        Navigation.Instance.LoadLevel(0,true);
    }

    /// <summary>
    /// Plaies the sound.
    /// </summary>
    public void PlaySound()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.button);
    }

    /// <summary>
    /// Purchase this instance.
    /// </summary>
    public void Purchase()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.button);
        // The purchase page is shown with its last flag false, where the language and wheel pages
        // pass true.
        UI.Instance.Show(UI.Instance.purchasePrefab, true, true, false);
    }

    /// <summary>
    /// Fortune this instance.
    /// </summary>
    public void Fortune()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.button);
        UI.Instance.Show(UI.Instance.fortuneWheelPrefab, true, true, true);
    }

    /// <summary>
    /// Removes the ad.
    /// </summary>
    public void RemoveAd()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.button);
        Store.Buy(".removead");
    }

    /// <summary>
    /// Restore this instance.
    /// </summary>
    public void Restore()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.button);
        Store.Restore();
    }

    /// <summary>
    /// Reloads the scene.
    /// </summary>
    public void ReloadScene()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.button);
        Navigation.Instance.LoadLevel(0,true);
    }

    /// <summary>
    /// Revive this instance.
    /// </summary>
    public void Revive()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.button);
        AdService.ShowVideoAd((bool isVideoFinished) => {
            if (isVideoFinished) GameManager.Instance.DoRevive();
        });
    }

    /// <summary>
    /// Watchs the ad.
    /// </summary>
    /// <param name="rubyCount">Ruby count.</param>
    public void WatchAd(int rubyCount)
    {
        // The reward is fixed at 25 and shown and given in the callback; the rubyCount parameter
        // is not used.
        AdService.ShowVideoAd((bool isVideoFinished) => {
            if (!isVideoFinished) return;
            Notification.Instance.rubyCount.text = 25.ToString();
            SoundManager.Instance.PlaySound(SoundManager.Instance.celebrate);
            Notification.Instance.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.congratulation)),Localize.Instance.GetTextValue("you_won"),Notification.TYPE.RUBY,false);
            Store.Give("vc", 25);
        });
    }

    /// <summary>
    /// Deactivates the given button.
    /// </summary>
    /// <param name="button">Button.</param>
    public void DeactiveButton(GameObject button)
    {
        button.SetActive(false);
    }

    /// <summary>
    /// Unlocks the random character.
    /// </summary>
    public void UnlockRandomCharacter()
    {
        // The popup sprite is taken from the unlocked item before the popup opens, so the popup
        // shows that character.
        ItemInfo itemInfo = PurchaseManager.Instance.UnlockRandomCharacter();
        Notification.Instance.characterImage.sprite = itemInfo.characterImage.sprite;
        Notification.Instance.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.congratulation)), Localize.Instance.GetTextValue("unlocked"), Notification.TYPE.CHARACTER_UNLOCK, false);
        SoundManager.Instance.PlaySound(SoundManager.Instance.celebrate);
    }

    /// <summary>
    /// Frees the gift.
    /// </summary>
    public void FreeGift()
    {
        // The time is saved and the first-time flag set before the reward is given.
        IncentiveService.SaveCurrentTime();
        IncentiveService.SetFlagToFirstTimeOffer();

        // The popup shows the same 25 that is given, set as text before the popup opens.
        Store.Give("vc", 25);
        Notification.Instance.rubyCount.text = 25.ToString();
        Notification.Instance.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.congratulation)), Localize.Instance.GetTextValue("you_won"),Notification.TYPE.RUBY,false);
        SoundManager.Instance.PlaySound(SoundManager.Instance.celebrate);
    }

    /// <summary>
    /// Share this instance.
    /// </summary>
    public void Share()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.button);
        Permission.Instance.AskWritePermission();
    }

    /// <summary>
    /// Leaderboard this instance.
    /// </summary>
    public void Leaderboard()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.button);
        SocialService.ShowLeaderBoard();
    }

    /// <summary>
    /// Achievement this instance.
    /// </summary>
    public void Achievement()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.button);
        SocialService.ShowAchievement();
    }

    /// <summary>
    /// Rotates the wheel.
    /// </summary>
    public void RotateWheel()
    {
        // The callback's int is the amount shown in the popup; no currency is given here.
        UIFortune.Instance.Rotate(delegate (int wonAmount) {

            Notification.Instance.rubyCount.text = wonAmount.ToString();
            SoundManager.Instance.PlaySound(SoundManager.Instance.celebrate);
            Notification.Instance.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.congratulation)), Localize.Instance.GetTextValue("you_won"),Notification.TYPE.RUBY,false);
        });
    }

    /// <summary>
    /// Mores the games.
    /// </summary>
    public void MoreGames()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.button);
        CrossPromotion.ShowMoreGames();
    }

    /// <summary>
    /// Opens the quest.
    /// </summary>
    public void OpenQuest()
    {
        QuestService.Instance.ShowQuestUI();
    }
} // End of UIButton Class
