/*
 * Opens the quests UI through the AQuestService base and handles its callbacks. Acceptance results
 * are only logged. A successful milestone claim decodes the milestone's reward bytes as UTF-8 JSON
 * into a StarReward and gives its bonusStars to the "vc" balance through Store.
 */
using System.Text;
using GooglePlayGames.BasicApi.Quests;
using UnityEngine;

/// <summary>
/// The game's quests: a claimed milestone's bonus stars go to the ruby balance.
/// </summary>
public class QuestService : AQuestService
{
    public static QuestService Instance;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    public void ShowQuestUI()
    {
        ViewQuests();
    }

    public override void AcceptQuestCallBack(QuestAcceptStatus status, IQuest quest)
    {
        Debug.Log("Quest " + quest.Name + ": " + status);
    }

    public override void ClaimMilestoneCallback(QuestClaimMilestoneStatus status, IQuest quest, IQuestMilestone milestone)
    {
        Debug.Log("Milestone " + milestone.Id + " of " + quest.Name + ": " + status);
        // A failed or already-claimed milestone gives nothing.
        if (status == QuestClaimMilestoneStatus.Success)
        {
            StarReward reward = StarReward.CreateFromJSON(Encoding.UTF8.GetString(milestone.CompletionRewardData));
            Store.Give("vc", reward.bonusStars);
        }
    }
}
