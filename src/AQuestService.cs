/*
 * Wraps Google Play Games event and quest calls behind checks that the platform instance, its
 * Events or Quests client, and the local Unity social user's authentication are all in place.
 * ViewQuests opens the platform's quest UI and routes the user's choice to either accepting a
 * quest or claiming a milestone. Each of these calls the platform and hands its result to an
 * abstract callback that a subclass must implement. When a check fails, the call is skipped
 * without any error.
 */
using GooglePlayGames.BasicApi.Quests;
using UnityEngine;

public abstract class AQuestService: MonoBehaviour {
    public static bool IsEvents() {
        return GooglePlayGames.PlayGamesPlatform.Instance != null &&
            GooglePlayGames.PlayGamesPlatform.Instance.Events != null
            && UnityEngine.Social.localUser.authenticated;
    }

    public static bool IsQuests() {
        return GooglePlayGames.PlayGamesPlatform.Instance != null &&
            GooglePlayGames.PlayGamesPlatform.Instance.Quests != null
            && UnityEngine.Social.localUser.authenticated;
    }

    /// <summary>
    /// When IsEvents is false, the increment is simply dropped and nothing reports it to the
    /// caller.
    /// </summary>
    public static void SendQuestEvent(string id, uint value) {
        if (IsEvents()) {
            GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(
                id, value);
        }
    }
    
    public void ViewQuests() {
        if(IsQuests()) {
            GooglePlayGames.PlayGamesPlatform.Instance.Quests.ShowAllQuestsUI(
                (result, quest, milestone) =>
                {
                    // Both conditions are tested on every UI result, so a result that is neither
                    // request, or one with a null quest or milestone, leads to no action.
                    if(result == QuestUiResult.UserRequestsQuestAcceptance && quest != null)
                    {
                        AcceptQuest (quest);
                    }
                    if(result == QuestUiResult.UserRequestsMilestoneClaiming && milestone != null)
                    {
                        ClaimMilestone (milestone);
                    }
                });
        }
    }

    #region ACTIONS

    private void AcceptQuest(IQuest toAccept) {
        GooglePlayGames.PlayGamesPlatform.Instance.Quests.Accept(toAccept, (status, quest) => {
            AcceptQuestCallBack (status, quest);
        });
    }

    public abstract void AcceptQuestCallBack (QuestAcceptStatus status, IQuest quest);

    void ClaimMilestone(IQuestMilestone toClaim) {
        GooglePlayGames.PlayGamesPlatform.Instance.Quests.ClaimMilestone(toClaim, (status, quest, milestone) => {
            ClaimMilestoneCallback(status, quest, milestone);
        });
    }

    public abstract void ClaimMilestoneCallback (
        QuestClaimMilestoneStatus status, IQuest quest,
        IQuestMilestone milestone
    );
    #endregion


}
