using System;
using UnityEngine;

/// <summary>
/// Plays the game's sounds while the saved sound setting is on.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    public AudioSource button, spike, celebrate, notEnoughRuby;

    public const string SOUND_KEY = "sound";

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    public void PlaySound(AudioSource source)
    {
        if (PlayerPrefs.GetInt(SOUND_KEY, 1) == 1)
        {
            source.Play();
        }
    }

    /// <summary>
    /// Flips and saves the sound setting, then calls back with the new one.
    /// </summary>
    public void ToggleSound(Action<bool> isSoundOn)
    {
        bool isOn = PlayerPrefs.GetInt(SOUND_KEY, 1) != 1;
        PlayerPrefs.SetInt(SOUND_KEY, isOn ? 1 : 0);
        isSoundOn(isOn);
    }
}
