// Stand-in for Google Play Games (not available here): counts events per id, and keeps quests
// whose milestones complete when their event's count reaches the target. The host answers the
// quests UI with Choose, as the player would.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi.Quests;
using UnityEngine;

namespace GooglePlayGames
{
    /// <summary>
    /// Nothing here needs a signed-in player before the Events and Quests clients work, unlike Play
    /// Games, whose calls need an authenticated player.
    /// </summary>
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance = new PlayGamesPlatform();
        public EventsClient Events = new EventsClient();
        public QuestsClient Quests = new QuestsClient();
    }

    public class EventsClient
    {
        public readonly Dictionary<string, ulong> counts = new Dictionary<string, ulong>();
        public void IncrementEvent(string eventId, uint stepsToIncrement)
        {
            // Counts are kept in memory for this run only, unlike Play Games, which records each
            // increment with its online service.
            counts.TryGetValue(eventId, out ulong count);
            counts[eventId] = count + stepsToIncrement;
            Debug.Log("Play Games: event " + eventId + " = " + counts[eventId]);
        }
    }
}

namespace GooglePlayGames.BasicApi.Quests
{
    public enum QuestUiResult { UserRequestsQuestAcceptance, UserRequestsMilestoneClaiming, UserCanceled }
    public enum QuestAcceptStatus { Success, QuestNoLongerAvailable }
    public enum QuestClaimMilestoneStatus { Success, MilestoneClaimFailed, MilestoneAlreadyClaimed }
    public enum QuestState { Open, Accepted }
    public enum MilestoneState { NotCompleted, CompletedNotClaimed, Claimed }

    public interface IQuest
    {
        string Id { get; }
        string Name { get; }
        QuestState State { get; }
        IQuestMilestone Milestone { get; }
    }
    public interface IQuestMilestone
    {
        string Id { get; }
        string QuestId { get; }
        MilestoneState State { get; }
        byte[] CompletionRewardData { get; }
    }

    public class Quest : IQuest
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public QuestState State { get; set; }
        public IQuestMilestone Milestone { get; set; }
    }
    public class QuestMilestone : IQuestMilestone
    {
        public string Id { get; set; }
        public string QuestId { get; set; }
        public string EventId;
        public ulong TargetCount;
        public bool claimed;
        public byte[] CompletionRewardData { get; set; }
        public MilestoneState State => claimed ? MilestoneState.Claimed
            : PlayGamesPlatform.Instance.Events.counts.GetValueOrDefault(EventId) >= TargetCount ? MilestoneState.CompletedNotClaimed
            : MilestoneState.NotCompleted;
    }

    public class QuestsClient
    {
        public readonly List<Quest> quests = new List<Quest>();
        Action<QuestUiResult, IQuest, IQuestMilestone> openUi;

        public void ShowAllQuestsUI(Action<QuestUiResult, IQuest, IQuestMilestone> callback)
        {
            openUi = callback;
            Debug.Log("Play Games: quests UI shown");
            foreach (var q in quests)
                Debug.Log("  quest " + q.Id + " (" + q.Name + "): " + q.State + ", milestone " + q.Milestone.Id + ": " + q.Milestone.State);
        }

        /// <summary>The player's choice in the open quests UI: "accept" a quest or "claim" a milestone, by id.</summary>
        public void Choose(string choice, string id)
        {
            var ui = openUi;
            openUi = null;
            if (ui == null) { Debug.Log("Play Games: no quests UI is open"); return; }
            Quest quest = quests.FirstOrDefault(q => q.Id == id || q.Milestone.Id == id);
            if (choice == "accept") ui(QuestUiResult.UserRequestsQuestAcceptance, quest, null);
            else ui(QuestUiResult.UserRequestsMilestoneClaiming, quest, quest?.Milestone);
        }

        public void Accept(IQuest quest, Action<QuestAcceptStatus, IQuest> callback)
        {
            var q = (Quest)quest;
            var status = q.State == QuestState.Open ? QuestAcceptStatus.Success : QuestAcceptStatus.QuestNoLongerAvailable;
            q.State = QuestState.Accepted;
            callback(status, q);
        }

        public void ClaimMilestone(IQuestMilestone milestone, Action<QuestClaimMilestoneStatus, IQuest, IQuestMilestone> callback)
        {
            var m = (QuestMilestone)milestone;
            var q = quests.First(x => x.Id == m.QuestId);
            var status = m.State == MilestoneState.Claimed ? QuestClaimMilestoneStatus.MilestoneAlreadyClaimed
                : m.State == MilestoneState.CompletedNotClaimed && q.State == QuestState.Accepted ? QuestClaimMilestoneStatus.Success
                : QuestClaimMilestoneStatus.MilestoneClaimFailed;
            m.claimed |= status == QuestClaimMilestoneStatus.Success;
            callback(status, q, m);
        }
    }
}
