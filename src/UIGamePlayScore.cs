using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// User interface game play score.
/// </summary>
public class UIGamePlayScore : MonoBehaviour
{
    /// <summary>
    /// The instance.
    /// </summary>
    private static UIGamePlayScore Instance;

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
        // Returns null when no instance exists, so callers must handle a null result.
        if (Instance != null)
        {
            Instance.scoreText.text = score.ToString();
            return Instance.scoreText;
        }
        return null;

    }

    /// <summary>
    /// Updates the best score.
    /// </summary>
    /// <returns>The best score.</returns>
    /// <param name="score">Score.</param>
    public static Text UpdateBestScore(int score)
    {
        // Unlike UpdateCurrentScore, no null check here.
        Instance.bestScoreText.text = score.ToString();
        return Instance.bestScoreText;
    }
}
