using UnityEngine;

public static class CrossPromotion
{
    /// <summary>
    /// Opens the maker's page in the store.
    /// </summary>
    public static void ShowMoreGames()
    {
        Application.OpenURL("market://search?q=pub:Ralvetro");
    }
}
