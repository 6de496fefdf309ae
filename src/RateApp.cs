using UnityEngine;

public static class RateApp
{
    public static bool isNeedToShowRate;

    /// <summary>
    /// Opens this app's page in the store.
    /// </summary>
    public static void Rate()
    {
        Application.OpenURL("market://details?id=" + Application.identifier);
    }

    public static void DoNotShowRateOffer()
    {
        PlayerPrefs.SetInt("rate_do_not_show", 1);
    }
}
