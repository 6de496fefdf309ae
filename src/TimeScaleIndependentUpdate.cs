using UnityEngine;

/// <summary>
/// Gives subclasses the real time of each frame, which Time.timeScale does not slow down.
/// </summary>
public class TimeScaleIndependentUpdate : MonoBehaviour
{
    /// <summary>
    /// When true, deltaTime is 0 while the game is paused.
    /// </summary>
    protected bool pauseWhenGameIsPaused = true;
    protected float deltaTime;

    protected virtual void Awake()
    {
    }

    protected virtual void Update()
    {
        deltaTime = pauseWhenGameIsPaused && GlobalData.isInPause ? 0f : Time.unscaledDeltaTime;
    }
}
