/*
 * Shows either the sound-on or the sound-off icon. Start reads the saved setting, which counts as
 * on when unset. The static CheckSound sets the icons on the first instance to wake, and does
 * nothing when there is none.
 */
using UnityEngine;

/// <summary>
/// The sound button's icons.
/// </summary>
public class UISound : MonoBehaviour
{
    private static UISound Instance;

    public GameObject soundOnIcon;
    public GameObject soundOffIcon;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    private void Start()
    {
        CheckSound(PlayerPrefs.GetInt(SoundManager.SOUND_KEY, 1) == 1);
    }

    public static void CheckSound(bool isSoundOn)
    {
        if (Instance != null)
        {
            Instance.soundOnIcon.SetActive(isSoundOn);
            Instance.soundOffIcon.SetActive(!isSoundOn);
        }
    }
}
