using UnityEngine;

/// <summary>
/// User interface of the run.
/// </summary>
public class UIGamePlay : MonoBehaviour
{
    public static UIGamePlay Instance;

    /// <summary>
    /// The tutorial hints, shown in turn by AnimationEvents.SwitchTutorial.
    /// </summary>
    public GameObject tutorialLeft, tutorialRight;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }
}
