using UnityEngine;

/// <summary>
/// Remembers the free gift: when it was last taken, and that the first-time offer is used.
/// </summary>
public static class IncentiveService
{
    public static void SaveCurrentTime()
    {
        PlayerPrefs.SetString("incentive_time", System.DateTime.UtcNow.ToBinary().ToString());
    }

    public static void SetFlagToFirstTimeOffer()
    {
        PlayerPrefs.SetInt("incentive_first_time_offer", 1);
    }
}
