/*
 * Plays the blade's audio source whenever the object is enabled and stops it once the game is
 * over.
 */
using UnityEngine;

/// <summary>
/// Blade.
/// </summary>
public class Blade : MonoBehaviour
{
    /// <summary>
    /// The source.
    /// </summary>
    public AudioSource source;

    private void OnEnable()
    {
        SoundManager.Instance.PlaySound(source);
    }

    private void LateUpdate()
    {
        if (GlobalData.isGameOver && source.isPlaying)
        {
            source.Stop();
        }
    }
}
