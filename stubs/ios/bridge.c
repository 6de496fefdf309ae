/* Stand-in for the iOS native side of AchievementAPI (Game Center is not available here):
   records and prints the achievement that the game unlocks. */
#include <stdio.h>

static char last_id[256];
static float last_progress;

void _UnlockAchievement(const char *achievementID, float progress)
{
    snprintf(last_id, sizeof last_id, "%s", achievementID);
    last_progress = progress;
    printf("Game Center: achievement %s at %.1f%%\n", achievementID, progress);
    fflush(stdout);
}

const char *_LastAchievement(float *progress)
{
    *progress = last_progress;
    return last_id;
}
