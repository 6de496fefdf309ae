/*
 * Keeps balances of virtual items as PlayerPrefs integers; Give and Take both write through
 * SetBalance, which also passes the new balance to the shop's currency display. Buy and Restore
 * ask Billing about products, and Grant saves a flag of 1 under the name of each product it
 * confirms.
 */
using UnityEngine;
using com.ralvetro.services.Analytics;

/// <summary>
/// Balances of the virtual items, saved in PlayerPrefs ("vc" is the ruby balance), and the app
/// store's products.
/// </summary>
public static class Store
{
    public static void Give(string item, int amount)
    {
        // A missing key reads as 0, so the first Give of 5 leaves a balance of 5.
        SetBalance(item, PlayerPrefs.GetInt(item) + amount);
    }

    /// <summary>
    /// Takes nothing and returns false when the balance is short.
    /// </summary>
    public static bool Take(string item, int amount)
    {
        int balance = PlayerPrefs.GetInt(item);
        // For example, a balance of 80 and an amount of 100 returns false and leaves the balance
        // at 80.
        if (balance < amount)
        {
            return false;
        }
        SetBalance(item, balance - amount);
        return true;
    }

    public static void Buy(string product)
    {
        if (Billing.Purchase(product))
        {
            Grant(product);
        }
        else
        {
            ShowNotPurchased();
        }
    }

    public static void Restore()
    {
        string[] products = Billing.Restore();
        // An empty restore shows the error pop-up, and the loop below then grants nothing.
        if (products.Length == 0)
        {
            ShowNotPurchased();
        }
        foreach (string product in products)
        {
            Grant(product);
        }
    }

    private static void SetBalance(string item, int balance)
    {
        PlayerPrefs.SetInt(item, balance);
        UIPurchasePageCurrency.UpdateCurrency(balance);
    }

    private static void Grant(string product)
    {
        // The flag is keyed by the product name itself, so a later purchase of the same product
        // just writes 1 again.
        PlayerPrefs.SetInt(product, 1);
        if (product == ".removead")
        {
            AnalyticsService.Report("Ad_Remove_Purchased");
        }
    }

    private static void ShowNotPurchased()
    {
        Notification.Instance.OpenPopUp(Localize.Instance.GetTextValue("error"), Localize.Instance.GetTextValue("not_purchased"), Notification.TYPE.ERROR);
    }
}
