using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// User interface purchase page currency.
/// </summary>
public class UIPurchasePageCurrency : MonoBehaviour
{
    /// <summary>
    /// The instance.
    /// </summary>
    private static UIPurchasePageCurrency Instance;
    /// <summary>
    /// The currency text.
    /// </summary>
    public Text currencyText;
    /// <summary>
    /// The not enough currency.
    /// </summary>
    public Animator notEnoughCurrency;

    /// <summary>
    /// Awake this instance.
    /// </summary>
    private void Awake()
    {
        // The first instance to wake is kept; later copies are ignored.
        if (Instance == null)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// Updates the currency.
    /// </summary>
    /// <param name="currency">Currency.</param>
    public static void UpdateCurrency(int currency)
    {
        // Does nothing when no purchase page is loaded.
        if (Instance != null)
        {
            Instance.currencyText.text = currency.ToString();
        }
    }

    /// <summary>
    /// Nots the enough currency.
    /// </summary>
    public static void NotEnoughCurrency()
    {
        if (Instance != null)
        {
            SoundManager.Instance.PlaySound(SoundManager.Instance.notEnoughRuby);
            // The trigger name must match a parameter in the animator.
            Instance.notEnoughCurrency.SetTrigger("TriggerNotEnoughCurrency");
        }
    }
}
