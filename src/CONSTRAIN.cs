/// <summary>
/// Game-wide thresholds.
/// </summary>
public static class CONSTRAIN
{
    /// <summary>
    /// Runs added to the saved rate count each time the rate pop-up is dismissed.
    /// </summary>
    public const int RATE_GAME_PLAY_COUNT = 5;
    /// <summary>
    /// Score from which the one-time WOW pop-up is offered.
    /// </summary>
    public const int SCORE_TO_SHOW_WOW = 100;
}
