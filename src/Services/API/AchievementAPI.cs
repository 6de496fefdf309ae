/*
 * Passes an achievement id and a progress value to a native _UnlockAchievement function linked
 * into the player build, so it only works where that symbol exists.
 */
using UnityEngine;
using System.Runtime.InteropServices;

namespace Services.API
{
    public class AchievementAPI : MonoBehaviour
    {
        [DllImport("__Internal")]
        private static extern void _UnlockAchievement(string achievementID, float progress);
        public static void UnlockAchievement(string achievementID, float progress)
        {
            _UnlockAchievement(achievementID, progress);
        }
    }
}
