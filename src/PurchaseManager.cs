using System.Linq;
using UnityEngine;
using com.ralvetro.services.Analytics;

/// <summary>
/// The shop: selects unlocked items and buys locked ones with rubies.
/// </summary>
public class PurchaseManager : MonoBehaviour
{
    public static PurchaseManager Instance;

    public const string CHARACTER_KEY = "character";

    /// <summary>
    /// The shop's items; the first is unlocked from the start.
    /// </summary>
    public ItemInfo[] items;
    public int price = 100;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    private void Start()
    {
        foreach (ItemInfo item in items)
        {
            item.locker.SetActive(!IsUnlocked(item));
        }
        UIPurchasePageCurrency.UpdateCurrency(PlayerPrefs.GetInt("vc"));
    }

    /// <summary>
    /// Makes an unlocked item the current one; a locked one is bought first, when the rubies allow.
    /// </summary>
    public void Select(ItemInfo item)
    {
        if (!IsUnlocked(item))
        {
            if (!Store.Take("vc", price))
            {
                UIPurchasePageCurrency.NotEnoughCurrency();
                return;
            }
            Unlock(item);
            AnalyticsService.ReportCharacterPurchase(item.name);
        }
        PlayerPrefs.SetString(CHARACTER_KEY, item.name);
        CharacterRotation.Instance.characterTransform = item.characterRotationT;
    }

    public ItemInfo UnlockRandomCharacter()
    {
        ItemInfo[] locked = items.Where(item => item.isCharacter && !IsUnlocked(item)).ToArray();
        ItemInfo unlocked = locked[Random.Range(0, locked.Length)];
        Unlock(unlocked);
        return unlocked;
    }

    private bool IsUnlocked(ItemInfo item)
    {
        return item == items[0] || PlayerPrefs.GetInt("unlocked_" + item.name) == 1;
    }

    private void Unlock(ItemInfo item)
    {
        PlayerPrefs.SetInt("unlocked_" + item.name, 1);
        item.locker.SetActive(false);
    }
}
