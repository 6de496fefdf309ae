/// <summary>
/// The score of the current run.
/// </summary>
public static class ScoreManager
{
    public static int score;
}
