/// <summary>
/// The state of the current run, shared by every part of the game.
/// </summary>
public static class GlobalData
{
    public static bool isGameOver;
    public static bool isInBonusRound;
    public static bool isInGamePlay;
    public static bool isInTutorial;
    public static bool isInPause;
}
