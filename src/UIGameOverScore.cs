using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// User interface game over score.
/// </summary>
public class UIGameOverScore : MonoBehaviour
{
    /// <summary>
    /// The instance.
    /// </summary>
    private static UIGameOverScore Instance;

    /// <summary>
    /// The score text.
    /// </summary>
    public Text scoreText;
    /// <summary>
    /// The best score text.
    /// </summary>
    public Text bestScoreText;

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
    /// Updates the current score.
    /// </summary>
    /// <returns>The current score.</returns>
    /// <param name="score">Score.</param>
    public static Text UpdateCurrentScore(int score)
    {
        // No null check: this throws if no instance has woken yet.
        Instance.scoreText.text = score.ToString();
        return Instance.scoreText;
    }

    /// <summary>
    /// Updates the best score.
    /// </summary>
    /// <returns>The best score.</returns>
    /// <param name="score">Score.</param>
    public static Text UpdateBestScore(int score)
    {
        Instance.bestScoreText.text = score.ToString();
        return Instance.bestScoreText;
    }
}
