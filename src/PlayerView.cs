/*
 * Exposes the first instance to wake through a static field, with public shield and power mode
 * flags.
 */
using UnityEngine;

/// <summary>
/// Player view.
/// </summary>
public class PlayerView : MonoBehaviour
{
    public static PlayerView Instance;

    public bool isInShieldMode;
    public bool isInPowerMode;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }
}
