/*
 * Public methods here are meant to be fired by animation events. One flips which of the two
 * gameplay tutorial objects is active. The other plays the spike sound only while the game runs
 * and this object's parent platform is active in scope of the platform pool.
 */
using UnityEngine;

/// <summary>
/// Animation events.
/// </summary>
public class AnimationEvents : MonoBehaviour
{
    /// <summary>
    /// Switchs the tutorial.
    /// </summary>
    public void SwitchTutorial()
    {
        if (UIGamePlay.Instance.tutorialLeft.activeSelf) {
            UIGamePlay.Instance.tutorialLeft.SetActive(false);
            UIGamePlay.Instance.tutorialRight.SetActive(true);
        } else {
            UIGamePlay.Instance.tutorialLeft.SetActive(true);
            UIGamePlay.Instance.tutorialRight.SetActive(false);
        }
    }

    public void PlaySpikeSound()
    {
        // Spikes ONLY
        if (!GlobalData.isGameOver && GameManager.Instance.platformPool.ActiveSelfInScope(transform.parent.gameObject))
        {
            SoundManager.Instance.PlaySound(SoundManager.Instance.spike);
        }
    }
} // End of AnimationEvents Class
