/*
 * Opens the platform's leaderboard and achievements screens through Unity's Social API.
 */
using UnityEngine;

public static class SocialService
{
    public static void ShowLeaderBoard()
    {
        Social.ShowLeaderboardUI();
    }

    public static void ShowAchievement()
    {
        Social.ShowAchievementsUI();
    }
}
